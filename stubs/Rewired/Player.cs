// Stand-in for Rewired's Player: answers its actions from the UnityEngine.Input commands of the Player program while it has a controller (player 0 has the keyboard and mouse).
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
	public class Player
	{
		public int id;

		public string name;

		public ControllerHelper controllers;

		public Player(int id, string name)
		{
			this.id = id;
			this.name = name;
			controllers = new ControllerHelper(this);
		}

		/// <summary>
		/// Reads the action from inputs named after it whenever the player has any controller. The
		/// player's maps and their enabled flags play no part here, whereas Rewired reads an action
		/// only through the enabled maps of the player's controllers.
		/// </summary>
		public bool GetButton(string actionName)
		{
			return controllers.hasAnyController && Input.IsHeld(actionName);
		}

		public bool GetButtonDown(string actionName)
		{
			return controllers.hasAnyController && Input.WasPressed(actionName);
		}

		public bool GetButtonUp(string actionName)
		{
			return controllers.hasAnyController && Input.WasReleased(actionName);
		}

		/// <summary>
		/// Gives only -1, 0 or 1 from held inputs, and holding both directions cancels to 0.
		/// Rewired returns the analog value of the mapped axis.
		/// </summary>
		public float GetAxis(string actionName)
		{
			if (!controllers.hasAnyController)
			{
				return 0f;
			}
			float value = 0f;
			if (Input.IsHeld(actionName))
			{
				value += 1f;
			}
			if (Input.IsHeld("-" + actionName) || Input.IsHeld(actionName + "Neg"))
			{
				value -= 1f;
			}
			return value;
		}

		public bool GetAnyButtonDown()
		{
			return controllers.hasAnyController && Input.anyKeyDown;
		}

		public class ControllerHelper
		{
			private Player player;

			private List<Joystick> joysticks = new List<Joystick>();

			public bool hasKeyboard;

			public bool hasMouse;

			public MapHelper maps;

			public ControllerHelper(Player player)
			{
				this.player = player;
				maps = new MapHelper(player);
			}

			public bool hasAnyController
			{
				get { return hasKeyboard || hasMouse || joysticks.Count > 0; }
			}

			public IList<Joystick> Joysticks
			{
				get { return joysticks.AsReadOnly(); }
			}

			public void AddController(Controller controller, bool removeFromOtherPlayers)
			{
				if (controller == null)
				{
					return;
				}
				if (removeFromOtherPlayers)
				{
					for (int i = 0; i < 4; i++)
					{
						Player other = ReInput.players.GetPlayer(i);
						if (other != player)
						{
							other.controllers.RemoveController(controller);
						}
					}
				}
				if (controller.type == ControllerType.Keyboard)
				{
					hasKeyboard = true;
				}
				else if (controller.type == ControllerType.Mouse)
				{
					hasMouse = true;
				}
				else if (controller is Joystick joystick && !joysticks.Contains(joystick))
				{
					joysticks.Add(joystick);
				}
				if (maps.GetMap(controller.type, controller.id) == null)
				{
					maps.LoadDefaultMaps(controller.type, controller.id);
				}
			}

			private void RemoveController(Controller controller)
			{
				if (controller.type == ControllerType.Keyboard)
				{
					hasKeyboard = false;
				}
				else if (controller.type == ControllerType.Mouse)
				{
					hasMouse = false;
				}
				else if (controller is Joystick joystick)
				{
					joysticks.Remove(joystick);
				}
				maps.ClearMaps(controller.type, controller.id);
			}

			public void ClearAllControllers()
			{
				ClearControllersOfType<Joystick>();
			}

			public void ClearControllersOfType<T>() where T : Controller
			{
				foreach (Joystick joystick in joysticks.ToArray())
				{
					if (joystick is T)
					{
						RemoveController(joystick);
					}
				}
			}
		}

		public class MapHelper
		{
			private Player player;

			private List<ControllerMap> maps = new List<ControllerMap>();

			public MapHelper(Player player)
			{
				this.player = player;
			}

			public void SetMapsEnabled(bool state, ControllerType controllerType, string categoryName, string layoutName)
			{
				foreach (ControllerMap map in maps)
				{
					if (map.controllerType == controllerType && map.categoryName == categoryName && map.layoutName == layoutName)
					{
						map.enabled = state;
					}
				}
			}

			public void LoadDefaultMaps(ControllerType controllerType)
			{
				if (controllerType == ControllerType.Keyboard && player.controllers.hasKeyboard)
				{
					LoadDefaultMaps(controllerType, 0);
				}
				else if (controllerType == ControllerType.Mouse && player.controllers.hasMouse)
				{
					LoadDefaultMaps(controllerType, 0);
				}
				else if (controllerType == ControllerType.Joystick)
				{
					foreach (Joystick joystick in player.controllers.Joysticks)
					{
						LoadDefaultMaps(controllerType, joystick.id);
					}
				}
			}

			internal void LoadDefaultMaps(ControllerType controllerType, int controllerId)
			{
				ClearMaps(controllerType, controllerId);
				maps.AddRange(ControllerMap.CreateDefaultMaps(controllerType, controllerId));
			}

			internal void ClearMaps(ControllerType controllerType, int controllerId)
			{
				maps.RemoveAll(map => map.controllerType == controllerType && map.controllerId == controllerId);
			}

			internal ControllerMap GetMap(ControllerType controllerType, int controllerId)
			{
				foreach (ControllerMap map in maps)
				{
					if (map.controllerType == controllerType && map.controllerId == controllerId)
					{
						return map;
					}
				}
				return null;
			}

			public ControllerMap GetFirstMapInCategory(ControllerType controllerType, int controllerId, string categoryName)
			{
				foreach (ControllerMap map in maps)
				{
					if (map.controllerType == controllerType && map.controllerId == controllerId && map.categoryName == categoryName)
					{
						return map;
					}
				}
				return null;
			}

			public ControllerMap GetFirstMapInCategory(ControllerType controllerType, int controllerId, int categoryId)
			{
				foreach (ControllerMap map in maps)
				{
					if (map.controllerType == controllerType && map.controllerId == controllerId && map.categoryId == categoryId)
					{
						return map;
					}
				}
				return null;
			}
		}
	}
}
