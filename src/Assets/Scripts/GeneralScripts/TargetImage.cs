/*
 * Caches the object's transform, the tk2dSprite on its first child and that sprite's MeshRenderer
 * in Awake, so later code can use these fields without repeated lookups.
 */
using UnityEngine;

public class TargetImage : MonoBehaviour
{
    public int alphaVal;
    public tk2dSprite spr;
    public Transform tr;
    public Agent agent;
    public MeshRenderer meshRenderer;

    void Awake()
    {
        tr = transform;
        // GetChild(0) needs at least one child transform, or Unity throws.
        spr = tr.GetChild(0).GetComponent<tk2dSprite>();
        meshRenderer = spr.GetComponent<MeshRenderer>();
    }

    void Start()
    {

    }
}
