using UnityEngine;
using UnityEngine.SceneManagement;

// Used as the parent Scene of all Scenes PRIOR to the
// Game Scene. Manages the Playing of background
// music for these Scenes.
public class Music : MonoBehaviour
{
	/// <summary>
	/// The static accessors use this and throw NullReferenceException until an Awake has run.
	/// </summary>
	private static Music instance = null;

    public static float getVolume ()
	{
		AudioSource audioSource = instance.GetComponent<AudioSource> ();
		return audioSource.volume;
	}

	public static void setVolume (float volume)
	{
		AudioSource audioSource = instance.GetComponent<AudioSource> ();
		audioSource.volume = volume;
	}

	// Music is a singleton.

	public static Music Instance
	{
		get { return instance; }
	}
	
	void Awake()
	{
		// A copy that arrives with a reloaded scene removes itself, so only the first instance
		// remains.
		if (instance != null && instance != this)
		{
			Destroy(this.gameObject);
			return;
		}
		
		instance = this;
		
		// Load data so we can wake up into the scene with those values set.
		// This allows the audio to be set prior to starting to play.
		
		float volume = PersistentStorage.loadData("music", 1.0f);
		setVolume(volume);
		
		// SoundEffect is static and has no scene object, so its saved volume is restored here. The
		// default is 1.0, not its own 0.4.
		volume = PersistentStorage.loadData("sound_effects", 1.0f);
		SoundEffect.setVolume(volume);
		
		DontDestroyOnLoad(this.gameObject);
	}

    public static void toggleVolume()
    {
        AudioSource audioSource = instance.GetComponent<AudioSource>();

        if (audioSource.volume > 0)
        {
            audioSource.volume = 0;
        }
        else
        {
            audioSource.volume = 1;
        }
    }
    
    /// <summary>
    /// Volume doubles as the play flag: at 0 this resumes playback at full volume, not at the
    /// stored level.
    /// </summary>
    public static void togglePlay()
    {
        AudioSource audioSource = instance.GetComponent<AudioSource>();

        if (audioSource.volume > 0)
        {
            audioSource.volume = 0;
            audioSource.Pause();
        }
        else
        {
            audioSource.volume = 1;
            audioSource.Play();
        }
    }

    public static void Play()
	{
		AudioSource audioSource = instance.GetComponent<AudioSource> ();
		audioSource.Play ();
	}
	
	public static void Stop()
	{
		AudioSource audioSource = instance.GetComponent<AudioSource> ();
		audioSource.Stop ();
	}

    public static void Pause()
    {
        AudioSource audioSource = instance.GetComponent<AudioSource> ();
        audioSource.Pause ();
    }
}
