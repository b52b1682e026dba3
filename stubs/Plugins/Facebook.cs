// Stand-in for the Facebook SDK for Unity: the loader hands its IFacebook to FB; nothing talks to Facebook.
using UnityEngine;

namespace Facebook {

	public interface IFacebook {
	}

	public enum IfNotExist {
		AddNew,
		ReturnNull
	}

	public class FB {

		// the implementation the loader handed over
		public static IFacebook FacebookImpl { get; private set; }

		public abstract class CompiledFacebookLoader : MonoBehaviour {

			protected abstract IFacebook fb { get; }

			protected void Start () {
				FB.FacebookImpl = fb;
			}
		}
	}

	public class IOSFacebook : MonoBehaviour, IFacebook {
	}

	public class FBComponentFactory {

		private static GameObject facebookGameObject;

		// the T on one kept object
		public static T GetComponent<T> (IfNotExist ifNotExist = IfNotExist.AddNew) where T : MonoBehaviour {
			if (facebookGameObject == null) {
				facebookGameObject = new GameObject("UnityFacebookSDKPlugin");
				Object.DontDestroyOnLoad(facebookGameObject);
			}
			T component = facebookGameObject.GetComponent<T>();
			if (component == null && ifNotExist == IfNotExist.AddNew) {
				component = facebookGameObject.AddComponent<T>();
			}
			return component;
		}
	}
}
