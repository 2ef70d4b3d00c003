// Stand-in for Rewired's controllers: Controller, Keyboard, Mouse, Joystick (its vibration is kept, not felt) and ControllerType.
namespace Rewired
{
	public enum ControllerType
	{
		Keyboard,
		Mouse,
		Joystick,
		Custom
	}

	public abstract class Controller
	{
		public int id;

		public string name;

		public ControllerType type;

		protected Controller(int id, string name, ControllerType type)
		{
			this.id = id;
			this.name = name;
			this.type = type;
		}
	}

	public class Keyboard : Controller
	{
		public Keyboard() : base(0, "Keyboard", ControllerType.Keyboard)
		{
		}
	}

	public class Mouse : Controller
	{
		public Mouse() : base(0, "Mouse", ControllerType.Mouse)
		{
		}
	}

	public class Joystick : Controller
	{
		public bool supportsVibration = true;

		public float leftMotorValue;

		public float rightMotorValue;

		public Joystick(int id, string name) : base(id, name, ControllerType.Joystick)
		{
		}

		/// <summary>
		/// This stub only stores the two motor values; unlike Rewired, which drives the device's
		/// motors, nothing vibrates.
		/// </summary>
		public void SetVibration(float leftMotorValue, float rightMotorValue)
		{
			this.leftMotorValue = leftMotorValue;
			this.rightMotorValue = rightMotorValue;
		}

		public void StopVibration()
		{
			leftMotorValue = 0f;
			rightMotorValue = 0f;
		}
	}
}
