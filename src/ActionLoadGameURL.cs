/*
 * On press, sends a web request to the callback address, which a coroutine waits on, then opens
 * the main address externally.
 */
using UnityEngine;
using System.Collections;

public class ActionLoadGameURL : ButtonAction {
	public string url;
	public string callbackURL;
	
	public override void performAction () {
		WWW callbackWWW = new WWW(callbackURL);
		StartCoroutine(handleCallback(callbackWWW));
		
		Application.OpenURL(url);
	}
	
	public IEnumerator handleCallback(WWW request) {
		yield return request;
	}
}
