// Stand-in for the plugins' one-of-a-kind component holder: Singletone<T>.instance is the single T,
// made on first use on its own game object that is kept across scene loads.
using UnityEngine;

public static class Singletone<T> where T : MonoBehaviour {
	static T made;

	// Made again when the old one has been destroyed.
	public static T instance {
		get {
			if (made == null) {
				GameObject holder = new GameObject(typeof(T).Name);
				Object.DontDestroyOnLoad(holder);
				made = holder.AddComponent<T>();
			}
			return made;
		}
	}

	// The T if one is alive, without making one; null otherwise.
	internal static T existing {
		get { return made == null ? null : made; }
	}
}
