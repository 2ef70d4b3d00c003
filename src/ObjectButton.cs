/*
 * Serializable pair of a button name and an integer price.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[System.Serializable]
public class ObjectButton
{
    public string buttonName;
    public int buttonPrice;
}
