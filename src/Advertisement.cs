/*
 * Shows a bottom-centred banner ad on Android or iOS and pauses the game while the player
 * interacts with it. Awake prepares the platform's ad service, and on Android Start also asks for
 * a smart banner. Update then polls isAdDisplayed each frame and requests another banner for as
 * long as none is reported. The banner's opened and closed events call actionAdShow and
 * actionAdHide, which park the game state in the static resumeGameState, restore it, and pause and
 * resume music alongside.
 */
using UnityEngine;

public class Advertisement : MonoBehaviour {
	
	public static string androidAdID = "YOUR_ADMOB_BANNER_ID";

	public static string resumeGameState;
	
	bool adIsShown;

	void Awake()
	{
		adIsShown = false;
		
		if ( Application.platform == RuntimePlatform.Android )
		{
			Singletone<AndroidAdMobController>.instance.Init(androidAdID);
		}
		else if ( Application.platform == RuntimePlatform.IPhonePlayer )
		{
			iAdBanner iAD = iAdBannerController.instance.CreateAdBanner(TextAnchor.LowerCenter);
			iAD.addEventListener("ad_view_action_begin", actionAdShow);
			iAD.addEventListener("ad_view_action_finished", actionAdHide);
			
		}
	}

	void Start() 
	{
		if ( Application.platform == RuntimePlatform.Android )
		{
			GoogleMobileAdBanner banner = Singletone<AndroidAdMobController>.instance.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.SMART_BANNER);
			// A banner that has loaded but is hidden is shown at once; one still loading is left
			// for isAdDisplayed to show later.
			if ( banner.IsLoaded && !banner.IsOnScreen)
			{
				banner.Show();
			}
			
			banner.addEventListener("on_banner_ad_opened", actionAdShow);
			banner.addEventListener("on_banner_ad_closed", actionAdHide);

		}
	}
	
	
	// Update is called once per frame
	void Update () 
	{
		// Once an ad counts as displayed the flag is never cleared, so polling stops for the rest
		// of this component's life.
		if ( !adIsShown )
		{
			adIsShown = isAdDisplayed();
			if ( !adIsShown )
			{
				createAdBanner();
			}
		}

	}

	void createAdBanner()
	{
		if ( Application.platform == RuntimePlatform.Android )
		{
			GoogleMobileAdBanner banner = Singletone<AndroidAdMobController>.instance.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.SMART_BANNER);
			if ( banner.IsLoaded && !banner.IsOnScreen)
			{
				banner.Show();
			}
			
			banner.addEventListener("on_banner_ad_opened", actionAdShow);
			banner.addEventListener("on_banner_ad_closed", actionAdHide);
		}
		else if ( Application.platform == RuntimePlatform.IPhonePlayer )
		{
			iAdBanner iAD = iAdBannerController.instance.CreateAdBanner(TextAnchor.LowerCenter);
			iAD.addEventListener("ad_view_action_begin", actionAdShow);
			iAD.addEventListener("ad_view_action_finished", actionAdHide);
		}
	}

	// Called when an ad is shown.
	public void actionAdShow()
	{
		// The state is read before it is set to "paused", so closing the ad returns to whatever
		// was running, such as "play".
		resumeGameState = GameState.get();
		GameState.set("paused");
		Music.Pause();
	}

	// Called when the ad is closed.
	public void actionAdHide()
	{
		GameState.set(resumeGameState);
		Music.Play();
	}

	// Returns whether an ad is being displayed
	public bool isAdDisplayed()
	{
		// Returns false only when the current platform's banner list is empty; otherwise it shows
		// any loaded banner that is off screen and returns true. On any other platform it returns
		// true at once.
		if ( Application.platform == RuntimePlatform.Android )
		{

			System.Collections.Generic.List<GoogleMobileAdBanner> banners = Singletone<AndroidAdMobController>.instance.banners;
			
			if ( banners.Count == 0 )
			{
				return false;
			}
			
			for ( int index = 0; index < banners.Count; index ++ )
			{
				if ( banners[index].IsLoaded && !banners[index].IsOnScreen)
				{
					banners[index].Show();
				}
			}
		}
		else if ( Application.platform == RuntimePlatform.IPhonePlayer  )
		{

			System.Collections.Generic.List<iAdBanner> banners = iAdBannerController.instance.banners;
			
			if ( banners.Count == 0 )
			{
				return false;
			}
			
			for ( int index = 0; index < banners.Count; index ++ )
			{
				if ( banners[index].IsLoaded && !banners[index].IsOnScreen)
				{
					banners[index].Show();
				}
			}
		}

		return true;
	}
}
