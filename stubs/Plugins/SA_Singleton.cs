// Stand-in for the mobile plug-ins' SA_Singleton base: the one T, on its own object kept across scene loads.
using UnityEngine;

public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour {

	private static T _instance;

	public static T instance {
		get {
			// == null is the engine's: a destroyed instance counts as gone and is made again
			if (_instance == null) {
				GameObject singletonObject = new GameObject(typeof(T).Name);
				DontDestroyOnLoad(singletonObject);
				_instance = singletonObject.AddComponent<T>();
			}
			return _instance;
		}
	}
}
