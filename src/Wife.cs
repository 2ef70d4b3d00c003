/*
 * Agent subclass that adds one public integer; its Start and Update bodies are empty.
 */
using UnityEngine;
using System.IO.Compression;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Wife : Agent
{
    public int WifeVar = 0;

    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
