using UnityEngine;


/// <summary>
/// Only ShowOnLoad is settable through this interface. Listeners register by event name, with or
/// without data.
/// </summary>
public interface GoogleMobileAdBanner
{
	void Hide();
	
	void Show();
	
	void Refresh();
	
	int id { get; }
	
	bool IsLoaded { get; }
	
	bool IsOnScreen { get; }
	
	bool ShowOnLoad { get; set; }
	
	GADBannerSize size { get; }
	
	TextAnchor anchor { get; }
	
	void addEventListener(string eventName, EventHandlerFunction handler);
	
	void addEventListener(string eventName, DataEventHandlerFunction handler);
}
