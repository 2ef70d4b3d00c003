/*
 * Resets all Unity input axes and buttons through one call.
 */
using UnityEngine;

public class InputHandler : MonoBehaviour
{
	public void ResetInputsAll()
	{
		Input.ResetInputAxes();
	}
}
