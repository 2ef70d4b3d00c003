/*
 * Ties one spawned text object to the status effect or trait it shows, plus flags.
 */
using UnityEngine;
using UnityEngine.UI;
using Rewired;

[System.Serializable]
public class StatusEffectDisplayPiece
{
    public GameObject go;
    public StatusEffect statusEffect;
    public Trait trait;
    public Text myText;
    public Transform tr;
    public bool isDone;
    public bool isTrait;
}
