// Stand-in for the NGUI widget kit: the label, checkbox, grid and draggable panel that the scripts
// use, and NGUITools. Small working replacements written from their callers.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

/// <summary>
/// Sets its state from startsChecked at Start, and toggles it on each click; each time the state is
/// set, functionName is sent to eventReceiver.
/// </summary>
public class UICheckbox : MonoBehaviour
{
	public bool startsChecked = true;
	public GameObject eventReceiver;
	public string functionName = "OnActivate";
	bool mChecked;

	public bool isChecked
	{
		get { return mChecked; }
		set
		{
			mChecked = value;
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
				eventReceiver.SendMessage(functionName, value, SendMessageOptions.DontRequireReceiver);
		}
	}

	void Start () { isChecked = startsChecked; }
	void OnClick () { isChecked = !isChecked; }
}

public class UIGrid : MonoBehaviour
{
}

/// <summary>
/// Keeps the drag amount it is given as the panel's scroll.
/// </summary>
public class UIDraggablePanel : MonoBehaviour
{
	public Vector3 dragAmount;
	public void SetDragAmount (float x, float y, bool updateScrollbars) { dragAmount = new Vector3(x, y, 0f); }
}

static public class NGUITools
{
	/// <summary>
	/// Both ends are included.
	/// </summary>
	static public int RandomRange (int min, int max) { return Random.Range(min, max + 1); }

	/// <summary>
	/// The object's own component, or that of its nearest parent that has one.
	/// </summary>
	static public T FindInParents<T> (GameObject go) where T : Component
	{
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T c = t.GetComponent<T>();
			if (c != null) return c;
		}
		return null;
	}
}
