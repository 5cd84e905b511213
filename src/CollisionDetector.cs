/*
 * Forwards this object's trigger and collision events by SendMessage to chosen target objects,
 * with one target and one method name for each of the enter, stay and exit phases. Trigger events
 * pass the other Collider, and collision events pass other.collider, so a receiver gets a Collider
 * either way. A phase with no target or an empty method name is skipped. DontRequireReceiver means
 * a target without that method raises no error.
 */
using UnityEngine;

public class CollisionDetector : MonoBehaviour {
	public GameObject startTarget;
	public string startCallback;
	
	public GameObject stayTarget;
	public string stayCallback;
	
	public GameObject exitTarget;
	public string exitCallback;

	void OnTriggerEnter(Collider other) {
		if(startTarget != null && !string.IsNullOrEmpty(startCallback)) {
			startTarget.SendMessage(startCallback, other, SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnTriggerStay(Collider other) {
		if(stayTarget != null && !string.IsNullOrEmpty(stayCallback)) {
			stayTarget.SendMessage(stayCallback, other, SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnTriggerExit(Collider other) {
		if(exitTarget != null && !string.IsNullOrEmpty(exitCallback)) {
			exitTarget.SendMessage(exitCallback, other, SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnCollisionEnter(Collision other) {
		if(startTarget != null && !string.IsNullOrEmpty(startCallback)) {
			startTarget.SendMessage(startCallback, other.collider, SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnCollisionStay(Collision other) {
		if(stayTarget != null && !string.IsNullOrEmpty(stayCallback)) {
			stayTarget.SendMessage(stayCallback, other.collider, SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnCollisionExit(Collision other) {
		if(exitTarget != null && !string.IsNullOrEmpty(exitCallback)) {
			exitTarget.SendMessage(exitCallback, other.collider, SendMessageOptions.DontRequireReceiver);
		}
	}
}
