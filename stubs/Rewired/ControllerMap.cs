// Stand-in for Rewired's controller maps (ControllerMap, JoystickMap, ActionElementMap) with the default keyboard, mouse and gamepad maps of the game's actions.
using System.Collections.Generic;

namespace Rewired
{
	public class ControllerMap
	{
		public static readonly string[] categoryNames = new string[] { "Default", "Keyboard", "Gamepad" };

		private static readonly string[,] defaultKeyboardMap = new string[,]
		{
			{ "MoveLeftK", "A" },
			{ "MoveRightK", "D" },
			{ "MoveDownK", "S" },
			{ "MoveUpK", "W" },
			{ "Item1K", "Alpha1" },
			{ "Item2K", "Alpha2" },
			{ "Item3K", "Alpha3" },
			{ "Item4K", "Alpha4" },
			{ "Item5K", "Alpha5" },
			{ "UseHealthK", "H" },
			{ "InteractK", "E" },
			{ "InventoryK", "Tab" },
			{ "QuestsK", "Q" },
			{ "StatsK", "C" },
			{ "ExtraInfo", "LeftShift" },
			{ "TeleportToObjective", "T" }
		};

		private static readonly string[,] defaultMouseMap = new string[,]
		{
			{ "AttackK", "Mouse0" },
			{ "CancelK", "Mouse1" },
			{ "SelectPrevK", "Mouse Wheel Up" },
			{ "SelectNextK", "Mouse Wheel Down" }
		};

		private static readonly string[,] defaultJoystickMap = new string[,]
		{
			{ "SelectUpJ", "D-Pad Up" },
			{ "SelectDownJ", "D-Pad Down" },
			{ "SelectLeftJ", "D-Pad Left" },
			{ "SelectRightJ", "D-Pad Right" },
			{ "SelectPrevJ", "Left Shoulder" },
			{ "SelectNextJ", "Right Shoulder" },
			{ "InteractJ", "A" },
			{ "CancelJ", "B" },
			{ "InventoryJ", "X" },
			{ "QuestsJ", "Y" },
			{ "StatsJ", "Back" },
			{ "MenuJ", "Start" },
			{ "MoveXJ", "Left Stick X" },
			{ "MoveYJ", "Left Stick Y" },
			{ "AimXJ", "Right Stick X" },
			{ "AimYJ", "Right Stick Y" },
			{ "SpecialAbilityJ", "Left Trigger" },
			{ "UseHealthJ", "Left Stick Button" },
			{ "AttackJ", "Right Trigger" }
		};

		public ControllerType controllerType;

		public int controllerId;

		public int categoryId;

		public string layoutName = "Default";

		public bool enabled = true;

		private List<ActionElementMap> elementMaps = new List<ActionElementMap>();

		public ControllerMap(ControllerType controllerType, int controllerId, int categoryId)
		{
			this.controllerType = controllerType;
			this.controllerId = controllerId;
			this.categoryId = categoryId;
		}

		public string categoryName
		{
			get { return categoryNames[categoryId]; }
		}

		public IEnumerable<ActionElementMap> AllMaps
		{
			get { return elementMaps; }
		}

		/// <summary>
		/// Returns the first element map that has this action, whatever its element type. Rewired's
		/// method returns only maps to button elements.
		/// </summary>
		public ActionElementMap GetFirstButtonMapWithAction(string actionName)
		{
			foreach (ActionElementMap elementMap in elementMaps)
			{
				if (elementMap.actionName == actionName)
				{
					return elementMap;
				}
			}
			return null;
		}

		internal static IEnumerable<string> DefaultActionNames()
		{
			for (int i = 0; i < defaultKeyboardMap.GetLength(0); i++)
			{
				yield return defaultKeyboardMap[i, 0];
			}
			for (int i = 0; i < defaultMouseMap.GetLength(0); i++)
			{
				yield return defaultMouseMap[i, 0];
			}
		}

		internal static List<ControllerMap> CreateDefaultMaps(ControllerType controllerType, int controllerId)
		{
			List<ControllerMap> maps = new List<ControllerMap>();
			if (controllerType == ControllerType.Keyboard)
			{
				maps.Add(Create(controllerType, controllerId, 1, defaultKeyboardMap));
			}
			else if (controllerType == ControllerType.Mouse)
			{
				maps.Add(Create(controllerType, controllerId, 0, defaultMouseMap));
			}
			else if (controllerType == ControllerType.Joystick)
			{
				maps.Add(Create(controllerType, controllerId, 0, defaultJoystickMap));
			}
			return maps;
		}

		private static ControllerMap Create(ControllerType controllerType, int controllerId, int categoryId, string[,] elements)
		{
			ControllerMap map = controllerType == ControllerType.Joystick ? new JoystickMap(controllerId, categoryId) : new ControllerMap(controllerType, controllerId, categoryId);
			for (int i = 0; i < elements.GetLength(0); i++)
			{
				map.elementMaps.Add(new ActionElementMap(elements[i, 0], elements[i, 1]));
			}
			return map;
		}
	}

	public class JoystickMap : ControllerMap
	{
		public JoystickMap(int controllerId, int categoryId) : base(ControllerType.Joystick, controllerId, categoryId)
		{
		}
	}

	public class ActionElementMap
	{
		public string actionName;

		public string elementIdentifierName;

		public ActionElementMap(string actionName, string elementIdentifierName)
		{
			this.actionName = actionName;
			this.elementIdentifierName = elementIdentifierName;
		}
	}
}
