/*
 * Switches the background sprite between a normal and a warning tint depending on whether it is
 * told the board is in danger. The sprite starts in the normal tint.
 */
using UnityEngine;

public class Background : MonoBehaviour {
	private float timeDelta = 1f;
	public Color warningColor = Color.grey;
	public Color normalColor = Color.white;
	
	private bool isDangerous;
	private float lastChangeTime;
	private SpriteRenderer spriteRenderer;
	private bool toggleWarning;
	
	void Awake () {
		isDangerous = false;
		lastChangeTime = 0f;
		toggleWarning = false;
		
		spriteRenderer = GetComponent<SpriteRenderer>();
		spriteRenderer.color = normalColor;
	}
	
	public void setDanger(bool danger) {
		if (danger) {
			spriteRenderer.color = warningColor;
		} else {
			spriteRenderer.color = normalColor;
		}
	}
}
