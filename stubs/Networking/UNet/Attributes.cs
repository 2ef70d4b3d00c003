// Stand-in for UNet's attributes Command, ClientRpc, TargetRpc, SyncVar and NetworkSettings: markers that UNet's weaver reads; the weaver's output is written in the game's classes.
using System;

namespace UnityEngine.Networking
{
	[AttributeUsage(AttributeTargets.Method)]
	public class CommandAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Method)]
	public class ClientRpcAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Method)]
	public class TargetRpcAttribute : Attribute
	{
	}

	/// <summary>
	/// Has no hook field, unlike UNet's SyncVar.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class SyncVarAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class NetworkSettingsAttribute : Attribute
	{
		public int channel;
		public float sendInterval = 0.1f;
	}
}
