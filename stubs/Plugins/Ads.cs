// Stand-in for the banner ad plugins (AdMob on Android, iAd on iOS): banners are loaded as soon as
// they are made, Show puts them on screen, and the host reports taps and closes through BannerAds.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// What both kinds of banner share: screen state, logging and the listeners told when the ad is
/// opened or closed.
/// </summary>
public abstract class AdBanner {
	readonly string kind;
	readonly string openedEvent;
	readonly string closedEvent;
	readonly EventDispatcher listeners = new EventDispatcher();

	public int id { get; private set; }
	public TextAnchor anchor { get; private set; }
	public bool IsLoaded { get; private set; }
	public bool IsOnScreen { get; private set; }

	protected AdBanner (string kind, int id, TextAnchor anchor, string openedEvent, string closedEvent) {
		this.kind = kind;
		this.id = id;
		this.anchor = anchor;
		this.openedEvent = openedEvent;
		this.closedEvent = closedEvent;
		IsLoaded = true;
	}

	string describe () {
		return "ad: " + kind + " banner " + id;
	}

	public void Show () {
		IsOnScreen = true;
		Debug.Log(describe() + " shown at " + anchor);
	}

	public void Hide () {
		IsOnScreen = false;
		Debug.Log(describe() + " hidden");
	}

	public void addEventListener (string eventName, EventHandlerFunction handler) {
		listeners.addEventListener(eventName, handler);
	}

	public void addEventListener (string eventName, DataEventHandlerFunction handler) {
		listeners.addEventListener(eventName, handler);
	}

	internal void report (bool opened) {
		Debug.Log(describe() + (opened ? " opened" : " closed"));
		listeners.dispatch(opened ? openedEvent : closedEvent, this);
	}
}

public class AdMobBanner : AdBanner, GoogleMobileAdBanner {
	public GADBannerSize size { get; private set; }

	// Kept only: the banner is loaded when made, so there is no later load to act on.
	public bool ShowOnLoad { get; set; }

	public AdMobBanner (int id, TextAnchor anchor, GADBannerSize size)
		: base("AdMob", id, anchor, "on_banner_ad_opened", "on_banner_ad_closed") {
		this.size = size;
	}

	public void Refresh () {
		Debug.Log("ad: AdMob banner " + id + " refreshed");
	}
}

public class iAdBanner : AdBanner {
	public iAdBanner (int id, TextAnchor anchor)
		: base("iAd", id, anchor, "ad_view_action_begin", "ad_view_action_finished") {
	}
}

public class AndroidAdMobController : MonoBehaviour {
	public List<GoogleMobileAdBanner> banners = new List<GoogleMobileAdBanner>();

	public void Init (string adUnitId) {
		Debug.Log("ad: AdMob set up with unit " + adUnitId);
	}

	public GoogleMobileAdBanner CreateAdBanner (TextAnchor anchor, GADBannerSize size) {
		AdMobBanner banner = new AdMobBanner(banners.Count + 1, anchor, size);
		banners.Add(banner);
		return banner;
	}
}

public class iAdBannerController : MonoBehaviour {
	public List<iAdBanner> banners = new List<iAdBanner>();

	public static iAdBannerController instance {
		get { return Singletone<iAdBannerController>.instance; }
	}

	public iAdBanner CreateAdBanner (TextAnchor anchor) {
		iAdBanner banner = new iAdBanner(banners.Count + 1, anchor);
		banners.Add(banner);
		return banner;
	}
}

/// <summary>
/// The host's way in: the user tapped the ad (opened) or dismissed it (closed). The newest
/// on-screen banner of either controller is told.
/// </summary>
public static class BannerAds {
	public static void reportOpened () {
		report(true);
	}

	public static void reportClosed () {
		report(false);
	}

	static void report (bool opened) {
		List<AdBanner> onScreen = new List<AdBanner>();
		AndroidAdMobController adMob = Singletone<AndroidAdMobController>.existing;
		if (adMob != null) {
			onScreen.AddRange(adMob.banners.OfType<AdBanner>().Where(banner => banner.IsOnScreen));
		}
		iAdBannerController iAd = Singletone<iAdBannerController>.existing;
		if (iAd != null) {
			onScreen.AddRange(iAd.banners.Where(banner => banner.IsOnScreen));
		}
		// The user taps the newest banner, the one drawn on top.
		if (onScreen.Count == 0) {
			Debug.Log("ad: no banner on screen to be " + (opened ? "opened" : "closed"));
		} else {
			onScreen[onScreen.Count - 1].report(opened);
		}
	}
}
