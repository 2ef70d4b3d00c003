/*
 * Makes a scene object non-physical and non-interactive: bullets and melee pass through it, it
 * casts no shadow and nothing takes interest in it. SetVars applies these flags on Awake and again
 * on pooled RecycleAwake.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using UnityEngine.Networking;
using Pathfinding;
using Random = UnityEngine.Random;

public class LightObject : ObjectReal
{
    private GameObject astar;

    public string lightColor;
    public int lightSize, lightSizeMedX, lightSizeMedY;

    public void SetVars()
    {
        this.notRealObject = true;
        this.interactable = false;
        this.mouseable = false;
        this.bulletsCanPass = true;
        this.meleeCanPass = true;
        this.noInterest = true;
        this.noShadow = true;
        this.simpleObject = true;
    }

    public override void RevertAllVars()
    {
        base.RevertAllVars();
    }

    protected override void Awake()
    {
        base.Awake();
        this.SetVars();
    }

    /// <summary>
    /// Pooled reuse also clears the light colour and size fields, which RevertAllVars leaves
    /// untouched.
    /// </summary>
    public override void RecycleAwake()
    {
        base.RecycleAwake();
        this.SetVars();
        lightColor = string.Empty;
        lightSize = 0;
        lightSizeMedX = 0;
        lightSizeMedY = 0;
    }

    protected override void Start()
    {
        base.Start();
    }
}
