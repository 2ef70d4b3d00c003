// Stand-in for Unity's UnityEngine.RuntimePlatform: the platform the game runs on (here a Linux player).
namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13,
		LinuxEditor = 16,
		WebGLPlayer = 17,
		PS4 = 25,
		XboxOne = 27,
		Switch = 32
	}
}
