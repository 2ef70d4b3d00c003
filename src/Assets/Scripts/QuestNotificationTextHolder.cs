/*
 * Lets an animation event clear the parent QuestNotification's messageOnScreen flag; Start must
 * run first to cache that parent component.
 */
using UnityEngine;
using UnityEngine.Networking;
public class QuestNotificationTextHolder : MonoBehaviour
{
    QuestNotification questNotification;
	// Use this for initialization
	void Start ()
    {
        questNotification = transform.parent.GetComponent<QuestNotification>();
    }
	public void AnimationCompleted()
    {
        questNotification.messageOnScreen = false;
    }
}
