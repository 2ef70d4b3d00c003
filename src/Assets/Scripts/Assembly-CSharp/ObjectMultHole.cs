/*
 * Network component for a hole, built on ObjectMultPlayfield. It has two SyncVar strings and the
 * inherited starting position, written through Network setters, plus plain interaction fields.
 */
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.Networking;

public class ObjectMultHole : ObjectMultPlayfield
{
	[SyncVar]
	public string objectName;

	[SyncVar]
	public string startingChunkRealDescription;

	public bool functional;

	public bool hackable;

	public bool interactable;

	public bool someoneInteracting;

	public bool noHighlighting;

	public int questNum;

	public int startingChunk;

	public int startingSector;

	public int hazardDamage;

	public string NetworkobjectName
	{
		get
		{
			return objectName;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref objectName, 1u);
		}
	}

	public string NetworkstartingChunkRealDescription
	{
		get
		{
			return startingChunkRealDescription;
		}
		[param: In]
		set
		{
			SetSyncVar(value, ref startingChunkRealDescription, 2u);
		}
	}

	public Vector2 NetworkstartingPosition
	{
		get
		{
			return startingPosition;
		}
		[param: In]
		set
		{
			// Here startingPosition uses bit 4u, whereas in ObjectMultAgent that bit belongs to
			// multPos; each class numbers its own bits.
			SetSyncVar(value, ref startingPosition, 4u);
		}
	}
}
