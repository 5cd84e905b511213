/*
 * Renders the layers in cullingMask to a resWidth by resHeight PNG over two frames, then hands
 * back either its file path or its bytes. TakeHiResShot stores a callback and sets a flag. The
 * next LateUpdate adds an orthographic camera. The LateUpdate after that renders into a
 * RenderTexture, reads the pixels, destroys the temporary objects, writes tempScreenShot.png to a
 * Documents folder and calls the stored callbacks, clearing them afterwards. DeleteFile removes
 * that same file.
 */
using System;
using System.IO;
using UnityEngine;

public class HiResScreenShots : MonoBehaviour {
  public int resWidth = 2550;
  public int resHeight = 3300;
  public LayerMask cullingMask;
  
  private bool takeHiResShot;
  private Action<string> onScreenShotReady;
  private Action<byte[]> onScreenShotReadyBytes;
  
  private Camera tempCamera;
  
  /// <summary>
  /// The two overloads store into separate fields. If both are called before the shot, both
  /// callbacks receive the same shot.
  /// </summary>
  public void TakeHiResShot(Action<string> onScreenShotReady)
  {
    takeHiResShot = true;
    this.onScreenShotReady = onScreenShotReady;
  }
  
  public void TakeHiResShot(Action<byte[]> onScreenShotReadyBytes)
  {
    takeHiResShot = true;
    this.onScreenShotReadyBytes = onScreenShotReadyBytes;
  }

  public void DeleteFile()
  {
    // Worked path: dataPath "/x/App/Game.app/Data" loses its last five characters to give
    // "/x/App/Game.app", is cut at the last slash to give "/x/App", and becomes
    // "/x/App/Documents".
    string archivePath = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
    // Strip "Data" from path
    archivePath = archivePath.Substring(0, archivePath.LastIndexOf('/'));
    // Go to Documents folder
    archivePath = archivePath + "/Documents";
    
    string filepath = archivePath + "/tempScreenShot.png";
    File.Delete( filepath );
    Debug.Log( "Delete: " + filepath );
  }

  void LateUpdate()
  {
    if(takeHiResShot)
    {
      tempCamera = gameObject.AddComponent<Camera>();
      tempCamera.cullingMask = cullingMask;
      tempCamera.orthographic = true;
      // orthographicSize 1 makes the view two world units tall. The near plane at -2 also takes in
      // objects just behind the camera.
      tempCamera.orthographicSize = 1;
      tempCamera.nearClipPlane = -2;
      tempCamera.farClipPlane = 2;
      tempCamera.clearFlags = CameraClearFlags.Depth;

      takeHiResShot = false;
    }
    else if(tempCamera != null)
    {
      // This branch runs one frame after the camera was added, so a shot takes two LateUpdates.
      // The 24 is the depth-buffer bit count.
      RenderTexture rt = new RenderTexture(resWidth, resHeight, 24);
      tempCamera.targetTexture = rt;
      Texture2D screenShot = new Texture2D(resWidth, resHeight, TextureFormat.RGB24, false);
      tempCamera.Render();
      RenderTexture.active = rt;
      // ReadPixels copies from RenderTexture.active, so it must come after rt is made active and
      // before active is reset to null.
      screenShot.ReadPixels(new Rect(0, 0, resWidth, resHeight), 0, 0);
      tempCamera.targetTexture = null;
      RenderTexture.active = null;
      // The render texture, camera and Texture2D are destroyed on every shot.
      Destroy(rt);
      Destroy(tempCamera);
      byte[] bytes = screenShot.EncodeToPNG();
      Destroy(screenShot);

      string archivePath = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
      // Strip "Data" from path
      archivePath = archivePath.Substring(0, archivePath.LastIndexOf('/'));
      // Go to Documents folder
      archivePath = archivePath + "/Documents";

      string filepath = archivePath + "/tempScreenShot.png";
      File.WriteAllBytes(filepath, bytes);
      Debug.Log(string.Format("Took screenshot to: {0}", filepath));
      takeHiResShot = false;
      
      if(onScreenShotReady != null) {
        onScreenShotReady(filepath);
        onScreenShotReady = null;
      }
      if(onScreenShotReadyBytes != null) {
        onScreenShotReadyBytes(bytes);
        onScreenShotReadyBytes = null;
      }
    }
  }
}
