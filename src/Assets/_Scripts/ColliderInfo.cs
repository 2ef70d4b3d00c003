/*
 * Serializable record that bundles a game object, its 2D box collider and a 2D position so the
 * three can be stored and passed around together.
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
public class ColliderInfo
{
	public GameObject go;
	public BoxCollider2D collider;
	public Vector2 pos;
}
