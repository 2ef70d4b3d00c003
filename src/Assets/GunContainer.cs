/*
 * Caches the Gun on the first child's first child; stopShootAnim clears its shot flags and plays
 * GunContainerNoAnim.
 */
using UnityEngine;

public class GunContainer : MonoBehaviour
{
	public Gun gun;

	private void Start()
	{
		gun = base.transform.GetChild(0).transform.GetChild(0).GetComponent<Gun>();
	}

	public void stopShootAnim()
	{
		gun.shootAnimPlaying = false;
		gun.gunContainerAnim.Play("GunContainerNoAnim");
		gun.firstShotCompleted = false;
	}
}
