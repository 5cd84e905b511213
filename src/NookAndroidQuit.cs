using UnityEngine;

/// <summary>
/// Quits the app when the Back key, read as Escape, is pressed.
/// </summary>
public class NookAndroidQuit : MonoBehaviour {

  // Use this for initialization
  void Start () {
  }
  
  // Update is called once per frame
  void Update () {
    if (Input.GetKeyDown(KeyCode.Escape)) // key code for the Back button on the Nook Color
    {
      Application.Quit();
    }
  }
}
