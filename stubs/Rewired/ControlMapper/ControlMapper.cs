// Stand-in for Rewired's ControlMapper: the control-remapping screen, which opens, closes (also on UICancel or Escape, saving) and names the controller elements.
using UnityEngine;

namespace Rewired.UI.ControlMapper
{
	public class ControlMapper : MonoBehaviour
	{
		private bool _isOpen;

		public bool isOpen
		{
			get { return _isOpen; }
		}

		public void Open()
		{
			_isOpen = true;
		}

		public void Close(bool save)
		{
			if (save)
			{
				ReInput.userDataStore.Save();
			}
			_isOpen = false;
		}

		private void Update()
		{
			if (_isOpen && (ReInput.players.GetPlayer(0).GetButtonDown("UICancel") || Input.GetKeyDown(KeyCode.Escape)))
			{
				Close(true);
			}
		}

		public string GetIdentifierName(string identifierName, bool shortName)
		{
			return identifierName;
		}
	}
}
