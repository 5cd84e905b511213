/*
 * Shows a MoPub banner at the bottom center of the screen. The load and fail handlers are added
 * only when ShowAd finds displayed clear, and are removed in HideAd or on failure. A failed load
 * asks ShowAd again after three seconds. A loaded banner may be hidden after duration seconds and
 * shown again after interval seconds.
 */
using System.Collections;
using UnityEngine;

public class AdManagerAndroid : AdManager
{
  public bool displayed = false;
  public bool loaded = false;
  
  public string AD_UNIT_ID = "YOUR_MOPUB_AD_UNIT_ID";
  
  public override void ShowAd()
  {
    if(!displayed)
    {
      displayed = true;
      MoPubAndroidManager.onAdLoadedEvent += onAdLoadedEvent;
      MoPubAndroidManager.onAdFailedEvent += onAdFailedEvent;
      MoPubAndroid.createBanner(AD_UNIT_ID, MoPubAdPlacement.BottomCenter);
    }
  }
  
  public override void HideAd()
  {
    if(displayed)
    {
      displayed = false;
      loaded = false;
      MoPubAndroidManager.onAdLoadedEvent -= onAdLoadedEvent;
      MoPubAndroidManager.onAdFailedEvent -= onAdFailedEvent;
      MoPubAndroid.destroyBanner();
    }
  }

  private void onAdLoadedEvent()
  {
    StartCoroutine(ShowBanner());
    loaded = true;
  }

  private void onAdFailedEvent()
  {
    // On a failed load, displayed is cleared and the handlers removed so the ShowAd retry three
    // seconds later can run and add them once again.
    displayed = false;
    loaded = false;
    MoPubAndroidManager.onAdLoadedEvent -= onAdLoadedEvent;
    MoPubAndroidManager.onAdFailedEvent -= onAdFailedEvent;
    Invoke("ShowAd", 3);
  }

  IEnumerator ShowBanner()
  {
    // With duration zero or below, the banner stays until HideAd is called. For example, duration
    // 30 and interval 60 hide it 30 seconds after loading and request it again 60 seconds after
    // that.
    if(duration > 0)
    {
      yield return new WaitForSeconds(duration);
      HideAd();
      if(interval > 0)
      {
        Invoke("ShowAd", interval);
      }
    }
  }
}
