using UnityEngine;

/// <summary>
/// What is set as textString is what the TextMesh beside it shows.
/// </summary>
[RequireComponent(typeof(TextMesh))]
public class TextMeshManager : MonoBehaviour
{
	public string textString
	{
		get { return GetComponent<TextMesh>().text; }
		set { GetComponent<TextMesh>().text = value; }
	}
}
