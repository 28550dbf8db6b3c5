/*
 * Fetches the list of cross-promotion ads for this game and platform from a web service and shows
 * them as pages, one ad per page. WaitForAds turns each JSON entry into a GameObject carrying
 * WSGameAdData and hands the set to the pagination. When the page changes, handleAdChange points
 * the download button and the ad image at the shown ad's links, sets the title and starts the
 * image download. setAdImage keeps a single texture, and each new image replaces it.
 */
using UnityEngine;
using System.Collections;

using SimpleJSON;

public class InHouseGames : PaginationSetup {
	
	private string baseURL = "https://games.example";
	private string gameKey = "sum_gems";
	
	public GUITexture adImage;
	public GUIText adTitle;
	public Button downloadButton;

	private Texture2D downloadedTexture;

	void OnEnable()
	{
		Pagination.pageChanged += new Pagination.pageChangeNotificationHandler(handleAdChange);
	}
	
	void OnDisable()
	{
		Pagination.pageChanged -= new Pagination.pageChangeNotificationHandler(handleAdChange);
	}
		
	void Start()
	{
		// Config.live chooses between the live and the development server before any request is
		// built.
		if ( Config.live )
		{
			baseURL = "https://games.example";
		}
		else
		{
			baseURL = "https://dev.games.example";
		}
		
		getAds();
	}	
	
	public void getAds()
	{
		// Platforms other than Android and iOS request the web list.
		string platform = "web";
		if ( Application.platform == RuntimePlatform.Android)
		{
			platform = "android";
		}
		else if ( Application.platform == RuntimePlatform.IPhonePlayer )
		{
			platform = "ios";
		}
		
		WWW adRequest = new WWW(baseURL + "/api/game_ads?game_key=" + gameKey + "&platform=" + platform);
		
		StartCoroutine(WaitForAds(adRequest));
	}
	
	public IEnumerator WaitForAds(WWW www)
	{
		yield return www;
		// On error only the message is logged, and no pages are set.
		if(string.IsNullOrEmpty(www.error))
		{
			JSONNode json = JSON.Parse(www.text);
			
			GameObject[] adObjects = new GameObject[json.Count];
			
			for ( int i = 0; i < json.Count; i++ )
			{
				GameObject adObject = new GameObject();
				
				WSGameAdData gameAdData = adObject.AddComponent<WSGameAdData>();

				gameAdData.setup(json[i]["name"], json[i]["game_url"], json[i]["image_url"], json[i]["callback_url"]);
				
				adObjects[i] = adObject;
			}
			
			setThisPaginationContent(adObjects);
			
		}
		else
		{
			Debug.Log(www.error);
		}
	}

	void handleAdChange(int page, GameObject currentElement)
	{
		// populate the texture with the content
		WSGameAdData currentAdData = currentElement.GetComponent<WSGameAdData>();

		if ( currentAdData != null )
		{

			// The button and the image both carry an ActionLoadGameURL, so tapping either one
			// opens the same game link.
			ActionLoadGameURL downloadAction = downloadButton.GetComponent<ActionLoadGameURL>();
			downloadAction.url = currentAdData.getDownloadURL();
			downloadAction.callbackURL = currentAdData.getCallbackURL();

			ActionLoadGameURL imageAction = adImage.GetComponent<ActionLoadGameURL>();
			imageAction.url = currentAdData.getDownloadURL();
			imageAction.callbackURL = currentAdData.getCallbackURL();

			adTitle.text = currentAdData.getTitle();
			
			WWW www = new WWW(currentAdData.getImageURL());

			StartCoroutine(setAdImage(www));
		}
	}

	public IEnumerator setAdImage(WWW request)
	{
		yield return request;
		
		// The previous page's image is released before the next one takes its place.
		if ( downloadedTexture != null )
		{
			Destroy(downloadedTexture);
		}
		downloadedTexture = new Texture2D(512, 512, TextureFormat.ARGB32, false);
		request.LoadImageIntoTexture(downloadedTexture);
		
		adImage.texture = downloadedTexture;
	}
	
}
