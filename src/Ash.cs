/*
 * An inert ash object that is set up in Awake to be non-interactive, fireproof, unlit, shadowless
 * and passable by bullets and melee.
 */
using UnityEngine;

public class Ash : ObjectReal
{
	protected override void Awake()
	{
		base.Awake();
		interactable = false;
		mouseable = false;
		bulletsCanPass = true;
		meleeCanPass = true;
		noLight = true;
		damageAccumulates = false;
		fireProof = true;
		noShadow = true;
	}
}
