using UnityEngine;


// Static class means it can be accessed from anywhere.
// It will be created and exist at game start
public static class SoundEffect
{
	private static float volume = 0.4f;
	/// <summary>
	/// Level restored by toggleVolume. setVolume does not change it, so toggling back gives 0.4.
	/// </summary>
	private static float onVolume = 0.4f;
	
	public static void toggleVolume()
	{
		if (volume > 0)
		{
			volume = 0;
		}
		else
		{
			volume = onVolume;
		}
	}
		
	public static float getVolume()
	{
		return volume;
	}
	
	public static void setVolume(float volume)
	{
		SoundEffect.volume = volume;
	}
}
