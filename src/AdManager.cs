using UnityEngine;

/// <summary>
/// Base for platform ad managers; subclasses override Init, ShowAd and HideAd. duration and
/// interval are in seconds.
/// </summary>
public class AdManager : MonoBehaviour
{
  public static AdManager instance;
  public float duration;
  public float interval;
  
  /// <summary>
  /// The adManager passed in becomes the single shared instance and survives scene loads.
  /// </summary>
  public static void Initialize(AdManager adManager)
  {
    instance = adManager;

    // Do not allow the application to destroy this object on scene load
    DontDestroyOnLoad(instance.gameObject);
    instance.Init();
  }
  
  protected virtual void Init()
  {

  }
  
  public virtual void ShowAd()
  {
  }
  
  public virtual void HideAd()
  {
  }
}
