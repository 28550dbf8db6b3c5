using UnityEngine;

public class SetGridPosition : MonoBehaviour
{
	public float xGrid;
	public float yGrid;
	public float zPos = 0f;
	public bool screenToWorld = true;
	
	// Use this for initialization
	void Start ()
	{
		// Applied once in Start; later field changes do not move the object.
		transform.position = GridPositioner.convertGridToPosition(xGrid, yGrid, zPos, screenToWorld);
	}
}
