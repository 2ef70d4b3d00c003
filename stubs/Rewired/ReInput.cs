// Stand-in for Rewired's ReInput: the players, the controllers (keyboard and mouse, and four gamepads attached), the actions and the user data store.
using System.Collections.Generic;

namespace Rewired
{
	public static class ReInput
	{
		private static Keyboard keyboard = new Keyboard();
		private static Mouse mouse = new Mouse();

		public static PlayerHelper players = new PlayerHelper();
		public static ControllerHelper controllers = new ControllerHelper();
		public static MappingHelper mapping = new MappingHelper();
		public static UserDataStore userDataStore = new UserDataStore();

		public class PlayerHelper
		{
			public const int systemPlayerId = 9999999;

			private List<Player> allPlayers;

			private Player systemPlayer;

			public PlayerHelper()
			{
				allPlayers = new List<Player>();
				for (int i = 0; i < 4; i++)
				{
					allPlayers.Add(new Player(i, "Player" + i));
				}
				allPlayers[0].controllers.AddController(keyboard, false);
				allPlayers[0].controllers.AddController(mouse, false);
				systemPlayer = new Player(systemPlayerId, "SYSTEM");
			}

			public Player SystemPlayer
			{
				get { return systemPlayer; }
			}

			public Player GetPlayer(int playerId)
			{
				if (playerId == systemPlayerId)
				{
					return systemPlayer;
				}
				if (playerId < 0 || playerId >= allPlayers.Count)
				{
					return null;
				}
				return allPlayers[playerId];
			}
		}

		public class ControllerHelper
		{
			private List<Joystick> joysticks = new List<Joystick>();

			public ControllerHelper()
			{
				// Four gamepads always exist here, whether or not any is plugged in. Rewired lists
				// only the joysticks that are currently connected.
				for (int i = 0; i < 4; i++)
				{
					joysticks.Add(new Joystick(i, "Gamepad" + i));
				}
			}

			public IList<Joystick> Joysticks
			{
				get { return joysticks.AsReadOnly(); }
			}

			public int joystickCount
			{
				get { return joysticks.Count; }
			}
		}

		public class MappingHelper
		{
			private List<InputAction> actions;

			public MappingHelper()
			{
				actions = new List<InputAction>();
				foreach (string actionName in ControllerMap.DefaultActionNames())
				{
					actions.Add(new InputAction(actions.Count, actionName, 0));
				}
			}

			public IList<InputAction> Actions
			{
				get { return actions.AsReadOnly(); }
			}

			public IEnumerable<InputAction> ActionsInCategory(int categoryId)
			{
				foreach (InputAction action in actions)
				{
					if (action.categoryId == categoryId)
					{
						yield return action;
					}
				}
			}
		}
	}
}
