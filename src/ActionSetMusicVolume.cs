/*
 * Keeps music volume in step with the slider named music. At start, the stored volume, default 1,
 * sets both the slider and the music. Each slider change is saved and applied.
 */
using UnityEngine;

public class ActionSetMusicVolume : MonoBehaviour {

	void OnEnable() {
		SliderInput.notifyOfChange += setVolume;
	}
	
	void OnDisable() {
		SliderInput.notifyOfChange -= setVolume;
	}
	
	// Use this for initialization
	void Start () {
		float volume = PersistentStorage.loadData("music", 1f);
		
		SliderInput slider = GetComponent<SliderInput>();
		if (slider != null) {
			slider.setPercentage(volume);
		}
		
		Music.setVolume(volume);
	}
	
	void setVolume (string inputName, float percentage) {
		if (inputName == "music") {
			PersistentStorage.saveData("music", percentage);
			Music.setVolume(percentage);
		}
	}
}
