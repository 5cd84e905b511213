using UnityEngine;

public class AddText : MonoBehaviour {

	public string text = "Test";

	// Use this for initialization
	void Start () {
		// Needs a UILabel on this same object; the text is set once, at Start only.
		UILabel label = this.transform.GetComponent<UILabel> ();
		label.text = text;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
