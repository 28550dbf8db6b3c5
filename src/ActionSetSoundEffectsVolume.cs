/*
 * Links the sound effects slider to storage. At start, the stored level, default 1, positions the
 * slider. Each change to the slider named sound_effects is saved and passed to the sound effect
 * volume.
 */
using UnityEngine;

public class ActionSetSoundEffectsVolume : MonoBehaviour {

	void OnEnable() {
		SliderInput.notifyOfChange += setVolume;
	}
	
	void OnDisable() {
		SliderInput.notifyOfChange -= setVolume;
	}
	
	// Use this for initialization
	void Start () {
		float volume = PersistentStorage.loadData("sound_effects", 1f);
		
		SliderInput slider = GetComponent<SliderInput>();
		if (slider != null) {
			slider.setPercentage(volume);
		}
	}
	
	void setVolume (string inputName, float percentage) {
		if (inputName == "sound_effects") {
			PersistentStorage.saveData("sound_effects", percentage);
			SoundEffect.setVolume(percentage);
		}
	}
}
