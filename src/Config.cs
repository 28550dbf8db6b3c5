/// <summary>
/// Global switches read by other scripts at runtime.
/// </summary>
public static class Config  {
	
	//whether or not facebook controls are enabled
	public static bool facebook = false;
	
	//whether or not we're calling the live submit API 
	public static bool live = true;
}
