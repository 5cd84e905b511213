/*
 * Shows a house banner on this object's renderer when no plugin ad is loaded. It cycles through
 * adsObjects every timerDelay seconds and picks the iPad or iPhone texture from
 * iPad.Instance().isiPad. Each frame it hides the renderer and collider while a linked ad manager
 * reports loaded, and shows them otherwise. OpenLink opens the link of the banner on screen.
 */
using UnityEngine;

public class AdsCustom : MonoBehaviour {

	public AdManagerAndroid adManagerAndroid;
	public AdMobPluginManager adMobPluginManager;

	public int textureCounter = 0;
	[System.Serializable] 
	public class AdsObjects
	{
		public string link;
		public Texture2D textureIPhone;
		public Texture2D texturesIPad;
	}
	public AdsObjects[] adsObjects; 
	public int avoidIndex = -1;
	public float timerDelay = 0.15f;

	void CycleTextures() {
		if(adsObjects.Length > 0)
		{
			// Wraps around to the start. With 3 entries, a counter of 2 becomes 0; if avoidIndex
			// is 0 it becomes 1 instead. The default of -1 never matches.
			textureCounter = (textureCounter + 1) % adsObjects.Length;
			if (textureCounter == avoidIndex) {
				textureCounter = (textureCounter + 1) % adsObjects.Length;
			}
			if (iPad.Instance ().isiPad) {
				renderer.material.mainTexture = adsObjects[textureCounter].texturesIPad;
			} else {
				renderer.material.mainTexture = adsObjects[textureCounter].textureIPhone;
			}
		}
	}
	
	void Start() {
		if(renderer && adsObjects.Length > 0)
		{
			if (iPad.Instance ().isiPad) {
				if (renderer.materials.Length > 0) {
					renderer.material.mainTexture = adsObjects[0].texturesIPad;
				}
			} else {
				if (renderer.materials.Length > 0) {
					renderer.material.mainTexture = adsObjects[0].textureIPhone;
				}
			}
		}
		// The width is 34 scaled by the aspect ratio, so at 1920x1080 it is 34/1080*1920 ≈ 60.4.
		float height = 34;
		float width = height / Screen.height * Screen.width;
		this.transform.localScale = new Vector3(width, 1.5f, renderer.transform.localScale.z);
		this.transform.localPosition = new Vector3(this.transform.localPosition.x, 12.5f, this.transform.localPosition.z);
		if(adsObjects.Length > 0)
		{
			// Scheduled only when there are entries, because CycleTextures indexes adsObjects.
			InvokeRepeating("CycleTextures", timerDelay, timerDelay);
		}
	}
	
	void Update() {
		if (adMobPluginManager) {
			if (adMobPluginManager.loaded) {
				transform.renderer.enabled = false; 
				transform.collider.enabled = false;
			} else {
				transform.renderer.enabled = true; 
				transform.collider.enabled = true;
			}
		}
		if (adManagerAndroid) {
			if (adManagerAndroid.loaded) {
				transform.renderer.enabled = false; 
				transform.collider.enabled = false;
			} else {
				transform.renderer.enabled = true; 
				transform.collider.enabled = true;
			}
		}
	}

	public void OpenLink()
	{
		if (adMobPluginManager) {
			if (adMobPluginManager.loaded) {
				return;
			}
		}
		if (adManagerAndroid) {
			if (adManagerAndroid.loaded) {
				return;
			}
		}
		if (adsObjects.Length == 0) {
			return;
		}
		// textureCounter is changed together with the displayed texture, so this link belongs to
		// the banner the user sees.
		string url = adsObjects[textureCounter].link;
		print("OpenLink: " + url);
		Application.OpenURL(url);
	}
}
