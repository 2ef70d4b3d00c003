/*
 * Forwards 2D collision and trigger enter, stay and exit events from a child collider to the
 * ObjectReal on its parent or, failing that, on its grandparent. The bool passed along tells
 * ObjectReal whether the event came from a trigger. Collision enter is forwarded only while the
 * ObjectReal's usingObjectColliderChild flag is off, while the other five events are always
 * forwarded.
 */
using UnityEngine;

public class ObjectColliderChild : MonoBehaviour
{
    private ObjectReal myObjectReal;

    private void Awake()
    {
        myObjectReal = transform.parent.GetComponent<ObjectReal>();
        if (myObjectReal == null && transform.parent.transform.parent != null)
        {
            myObjectReal = transform.parent.transform.parent.GetComponent<ObjectReal>();
        }
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (!myObjectReal.usingObjectColliderChild)
        {
            myObjectReal.CollisionEnter(other.collider, false);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        myObjectReal.CollisionEnter(other, true);
    }

    private void OnCollisionStay2D(Collision2D other)
    {
        myObjectReal.CollisionStay(other.collider, false);
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        myObjectReal.CollisionStay(other, true);
    }

    private void OnCollisionExit2D(Collision2D other)
    {
        myObjectReal.CollisionExit(other.collider, false);
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        myObjectReal.CollisionExit(other, true);
    }

    private void Update()
    {
    }
}
