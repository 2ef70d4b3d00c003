/*
 * Gives an object a mouse-hit box that routes hover, exit and click to the object's sprite on
 * behalf of the first player agent. Start launches a coroutine that waits frame by frame for a
 * parent ObjectReal. It then links itself into that object's sprite, moves in front of the object
 * at z -9.5, and disables itself on console builds.
 */
using System.Collections;
using UnityEngine;

public class ObjectMouseBox : MonoBehaviour
{
    private GameController gc;

    private ObjectSprite objectSprite;

    public Transform tr;

    public BoxCollider2D mouseBoxCollider;

    public ObjectReal objectReal;

    private void Awake()
    {
        gc = GameController.gameController;
        tr = transform;
        mouseBoxCollider = GetComponent<BoxCollider2D>();
    }

    private void Start()
    {
        StartCoroutine(WaitToSetup());
    }

    private IEnumerator WaitToSetup()
    {
        do
        {
            yield return null;
            objectReal = transform.parent.GetComponent<ObjectReal>();
        }
        while (objectReal == null && !gc.loadCompleteReally);
        if (!(objectReal != null))
        {
            // Reached only when loading finished without any ObjectReal on the parent. The box
            // then stays unlinked, and every mouse handler does nothing.
            Debug.LogError("MouseBox Error (Parent): " + tr.parent);
            Debug.LogError("MouseBox Error (Parent's Parent): " + tr.parent.transform.parent);
        }
        else
        {
            objectSprite = objectReal.objectSprite;
            objectSprite.hasObjectMouseBox = true;
            objectSprite.objectMouseBox = this;
            tr.position = new Vector3(objectReal.tr.position.x, objectReal.tr.position.y, -9.5f);
            if (objectReal.gc.consoleVersion)
            {
                gameObject.SetActive(false);
            }
        }
    }

    private void OnMouseEnter()
    {
    }

    private void OnMouseOver()
    {
        if (objectSprite != null)
        {
            objectSprite.MouseOrTargetOver(gc.playerAgent);
        }
    }

    private void OnMouseExit()
    {
        if (objectSprite != null)
        {
            objectSprite.MouseOrTargetExit(gc.playerAgent);
        }
    }

    public virtual void OnMouseDown()
    {
        if (objectSprite != null)
        {
            objectSprite.OnMouseDown();
        }
    }
}
