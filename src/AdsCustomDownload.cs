/*
 * Downloads a banner at startup and shows it on the renderer. It also saves the banner as a PNG
 * under persistentDataPath/filename; GetLocalImage reads that file back.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class AdsCustomDownload : MonoBehaviour {

	public bool adsOffWhenNotfound;
	
	public string url = "http://ads.example/apps/banner/app/ad.png";
	public string url_ipad = "http://ads.example/apps/banner/app/ad_ipad.png";
	public string url_android = "http://ads.example/apps/banner/app/ad_ipad.png";
	public string url_android_tablet = "http://ads.example/apps/banner/app/ad_ipad.png";
	public string filename = "ad.png";
	
	IEnumerator Start() {
		// Start always downloads from url_android, whatever url was set to.
		url = url_android;

		WWW www = new WWW(url);
		yield return www;
		if (www.texture) {
			renderer.material.mainTexture = www.texture;

			Texture2D text2D = www.texture;
			byte[] bytes = text2D.EncodeToPNG();
			File.WriteAllBytes(Application.persistentDataPath + "/" + filename, bytes);
		} else {
			// If the download gives no texture, the banner is hidden only when adsOffWhenNotfound
			// is set.
			if (adsOffWhenNotfound) {
				renderer.enabled = false;
			}
		}
	}
	
	public Texture GetLocalImage(string fileName){
		WWW www = new WWW("file://" + Application.persistentDataPath + "/" + fileName);
		return www.texture;
	}
}
