/*
 * Holds a block's type number, which is -1 until it is set.
 */
using UnityEngine;

public class BlockIdentifier : MonoBehaviour {
	public int identifier = -1;
}
