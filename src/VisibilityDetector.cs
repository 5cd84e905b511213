/*
 * Relays Unity's visibility callbacks for this object's renderer to a configured receiver as named
 * messages, passing this GameObject along.
 */
using UnityEngine;

/**
 * Generic utility to detect whether a renderer is visible.
 */
public class VisibilityDetector : MonoBehaviour
{
    public GameObject eventReceiver;
    public string eventCallbackVisible;
    public string eventCallbackInvisible;
	
	private void OnBecameVisible()
	{
		// Nothing is sent while the receiver or method name is unset, and DontRequireReceiver
		// avoids an error when no method on the receiver matches.
		if (eventReceiver!=null && !string.IsNullOrEmpty(eventCallbackVisible))
		{
			eventReceiver.SendMessage(eventCallbackVisible, gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	private void OnBecameInvisible()
	{
		if (eventReceiver!=null && !string.IsNullOrEmpty(eventCallbackInvisible))
		{
			eventReceiver.SendMessage(eventCallbackInvisible, gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}
}
