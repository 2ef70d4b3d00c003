// Stand-in for the cInput plug-in's static cInput class: no device to listen to, so a key change ends at once and keeps the key.
using System;

public static class cInput
{
	public static event Action OnKeyChanged;

	public static void ChangeKey(string action)
	{
		if (OnKeyChanged != null)
		{
			OnKeyChanged();
		}
	}

	public static string GetText(string action)
	{
		return action;
	}
}
