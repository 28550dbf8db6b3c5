using UnityEngine;

public class DisplayBestGemMade : MonoBehaviour {
	public Texture2D[] blockImages;
	
	// Use this for initialization
	void Start () {
		int bestPowerSoFar = BestGemMade.get();
		
		// A best power of 0 or 1 hides the display entirely.
		if (bestPowerSoFar <= 1) {
			//disable if there's no gems at all
			gameObject.SetActive(false);
		} else {
			GUITexture texture = GetComponent <GUITexture>();
			if (texture != null) {
				// Powers beyond the image array leave the existing texture as it is.
				if (bestPowerSoFar < blockImages.Length) {
					texture.texture = blockImages[bestPowerSoFar];
				}
			}
		}
	}
}
