/*
 * Pulses a GUITexture by growing and shrinking its pixel inset around its centre every frame.
 */
using UnityEngine;

public class OscillateGUITexture : MonoBehaviour {
	
	private GUITexture guiTexture;
	public Rect originalConfiguration;
	
	// Use this for initialization
	void Start () {
		guiTexture = GetComponent<GUITexture>();
		if(guiTexture != null)
			originalConfiguration = guiTexture.pixelInset;
	}
	
	// Update is called once per frame
	void Update () {
		// 2·sin(5t) swings between −2 and +2 pixels, completing one cycle about every 1.26
		// seconds.
		float increase = 2f * Mathf.Sin(Time.time*5f);
		
		Rect newConfiguration = new Rect();
		
		newConfiguration.width = originalConfiguration.width + increase;
		newConfiguration.height = originalConfiguration.height + increase;
		// Negative half-size offsets keep the rect centred on the transform, for example width 100
		// gives x −50.
		newConfiguration.x = -newConfiguration.width/2;
		newConfiguration.y = -newConfiguration.height/2;
		
		guiTexture.pixelInset = newConfiguration;
	}
}
