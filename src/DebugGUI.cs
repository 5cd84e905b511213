/*
 * Collects lines through Add and draws them each GUI pass at the top left; Clear empties them.
 */
using UnityEngine;

public class DebugGUI : MonoBehaviour {

	string errorMsg;
	
	// Use this for initialization
	void Start () {
	
	}

	public void Add(string text){
		errorMsg += text + "\n";
	}

	public void Clear(){
		errorMsg = string.Empty;
	}

	void OnGUI () {
		GUI.Label(new Rect(10, 10, 500, 500), errorMsg);
	}
}
