/*
 * Text box built from a paper texture and an ink text, both cloned at this object's position with
 * the ink 2 units further in z. setText passes the text and lineCharacterLength to
 * StringFormatter.formatString, and moveToPosition keeps the same 2-unit gap.
 */
using UnityEngine;

/// <summary>
/// A class representing an info text box.
/// </summary>
public class InfoText : GUIElement {
	
	public int lineCharacterLength;
	
	public GUITexture paperPrefab;
	public GUIText inkPrefab;
	
	protected GUITexture paper;
	protected GUIText ink;
	
	/// <summary>
	/// Subclasses that override this should call it, since setText and moveToPosition need paper
	/// and ink to exist.
	/// </summary>
	public virtual void Awake () {
		Vector3 position = gameObject.transform.position;
		paper = (GUITexture) Instantiate(paperPrefab, position, gameObject.transform.rotation);
		position.z += 2f;
		ink = (GUIText) Instantiate(inkPrefab, position, gameObject.transform.rotation);
	}
	
	protected void setText(string text) {
		ink.text = StringFormatter.formatString(text, lineCharacterLength);
	}
	
	protected void moveToPosition(Vector3 newPosition) {
		paper.transform.position = newPosition;
		newPosition.z += 2f;
		ink.transform.position = newPosition;
	}
}
