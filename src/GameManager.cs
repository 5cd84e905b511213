using UnityEngine;

/// <summary>
/// Holds the message that the menu's share posts.
/// </summary>
public class GameManager : MonoBehaviour {
	public string message = string.Empty;
}
