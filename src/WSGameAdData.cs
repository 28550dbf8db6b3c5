/*
 * Holds an ad's title and its download, image and callback URLs. setup assigns all four at once,
 * and the getters return them unchanged.
 */
using UnityEngine;

public class WSGameAdData : MonoBehaviour{

	public string title;
	public string downloadURL;
	public string imageURL;
	public string callbackURL;
	
	public WSGameAdData() {
	}
	
	public void setup(string title, string downloadURL, string imageURL, string callbackURL) {
		this.title = title;
		this.downloadURL = downloadURL;
		this.imageURL = imageURL;
		this.callbackURL = callbackURL;
	}
	
	public string getTitle() {
		return title;
	}

	public string getDownloadURL() {
		return downloadURL;
	}
	
	public string getImageURL() {
		return imageURL;
	}
	
	public string getCallbackURL() {
		return callbackURL;
	}
	
	
	
}
