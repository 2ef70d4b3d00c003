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
using UnityEngine.Video;
using Pathfinding;
using Light2D;
using UnityEngine.Rendering;

[System.Serializable]
public class ColliderInfo
{
	public GameObject go;
	public BoxCollider2D collider;
	public Vector2 pos;
}
