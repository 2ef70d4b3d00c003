/*
 * Item subclass whose Start, UseItem and Update all do nothing.
 */
using UnityEngine;

public class Key : Item
{
    public Key()
    {
    }

    private void Start()
    {
    }

    public override void UseItem()
    {
    }

    private void Update()
    {
    }
}
