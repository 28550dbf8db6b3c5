// Stand-in for the Facebook SDK's loading: a platform loader picks the SDK's implementation when it
// starts, and the SDK's components live on one game object of its own that is kept across loads.
using UnityEngine;

namespace FB {
	// What a platform implementation of the SDK is; nothing is called on it yet.
	public interface IFacebook {
	}

	public class IOSFacebook : MonoBehaviour, IFacebook {
	}

	public enum IfNotExist { AddNew, ReturnNull }

	public static class FacebookSdk {
		// The implementation in use; null until a loader has started.
		public static IFacebook current;
	}

	public abstract class CompiledFacebookLoader : MonoBehaviour {
		protected abstract IFacebook fb { get; }

		void Start () {
			FacebookSdk.current = fb;
			Debug.Log("Facebook: using " + (FacebookSdk.current == null ? "nothing" : FacebookSdk.current.GetType().Name));
		}
	}

	public static class FBComponentFactory {
		static GameObject sdkObject;

		/// <summary>
		/// The T on the SDK's object; when there is none, a new one for AddNew and null for ReturnNull.
		/// </summary>
		public static T GetComponent<T> (IfNotExist ifNotExist) where T : Component {
			if (sdkObject == null) {
				sdkObject = new GameObject("Facebook SDK");
				Object.DontDestroyOnLoad(sdkObject);
			}
			T component = sdkObject.GetComponent<T>();
			if (component == null && ifNotExist == IfNotExist.AddNew) {
				component = sdkObject.AddComponent<T>();
				Debug.Log("Facebook: added " + typeof(T).Name);
			}
			return component;
		}
	}
}
