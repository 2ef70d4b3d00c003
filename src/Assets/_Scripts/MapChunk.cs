/*
 * Serializable record for one map-grid chunk: its grid position, whether it is filled, and
 * per-side exits, blocks and doors. It also holds an ID, challenge, sector and two string tags
 * that default to empty rather than null.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using UnityEngine.Networking.Match;
using UnityEngine.Networking.NetworkSystem;
using Pathfinding;
using Light2D;

[System.Serializable]
public class MapChunk
{
	public int posX;
	public int posY;
	public bool filled;
	public bool exitN;
	public bool exitS;
	public bool exitE;
	public bool exitW;
	public bool blockedN;
	public bool blockedS;
	public bool blockedE;
	public bool blockedW;
	public bool doorN;
	public bool doorS;
	public bool doorE;
	public bool doorW;

	public int chunkID;
	public string challenge;
	public int sector;
	public string special = string.Empty;
	public string functionType = string.Empty;
}
