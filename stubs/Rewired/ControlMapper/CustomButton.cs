// Stand-in for Rewired's ControlMapper CustomButton: the control-remapping screen's button, a plain UI Button.
using UnityEngine.UI;

namespace Rewired.UI.ControlMapper
{
	public class CustomButton : Button
	{
	}
}
