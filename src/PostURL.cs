using UnityEngine;
using System.Collections;

public class PostURL : MonoBehaviour {
	//URL of the server script that receives the post.
	public string url = "http://example.com/script.php";
	public string text = string.Empty;
	public string imagePath = string.Empty;
	public string response = string.Empty;
	
	void Start () {


	}
	
	/// <summary>
	/// Overwrites the text field, so a later Post() resends this same message.
	/// </summary>
	public void PostMsg(string msg){
		text = msg;
		Post();
	}
	
	public void Post () {
		//Create a form to post to the server 
		WWWForm form = new WWWForm();
		
		//Fill-in the form with the specified data
		form.AddField("url", string.Empty);
		// The url and shorturl fields are always sent empty; only text and image carry data.
		form.AddField("shorturl", string.Empty);
		form.AddField("text", text);
		form.AddField("image", imagePath);
		
		//Post to the server and wait for a response
		WWW www = new WWW(url, form);
		//Wait for the result of the post.
		StartCoroutine(WaitForRequest(www));
	}
	
	//Once a response is received from the Post method, this method is called.
	//If there was an error or not, it is handled accordingly
	IEnumerator WaitForRequest(WWW www)
	{
		// The coroutine runs on this component, so disabling the object before the reply stops the
		// handling.
		yield return www;
		// check for errors
		if (www.error == null)
		{
			//Get the response from the server
			response = url +  "/" +  www.text;
			Debug.Log("WWW Ok!: " + response);
		} else {
			response = www.error;
			Debug.Log("WWW Error: "+ response);
		}    
	}
}
