/*
 * Plays the buttonPress clip on the attached AudioSource at SoundEffect.getVolume() each time
 * ActionShowPressedWithSound raises playSound while this component is enabled.
 */
using UnityEngine;

public class SoundEffectsPlayer : MonoBehaviour{

	public AudioClip buttonPress;
	
	private AudioSource soundEffectsPlayer;
	
	public SoundEffectsPlayer(){
	
	}
	
	void OnEnable(){
		ActionShowPressedWithSound.playSound += playButtonPressSound;
	}
	
	void OnDisable(){
		ActionShowPressedWithSound.playSound -= playButtonPressSound;
	}
	
	void Start () {
		soundEffectsPlayer = GetComponent<AudioSource>();
	}
	
	private void playButtonPressSound() {
		soundEffectsPlayer.PlayOneShot(buttonPress, SoundEffect.getVolume());
	}
	
	
}
