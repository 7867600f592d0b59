using UnityEngine;

/// <summary>
/// The one T in the scene, created on first use when the scene has none.
/// </summary>
public class Singleton<T> where T : MonoBehaviour {

	static T instance;

	public static T Instance {
		get {
			if (instance == null)
				instance = Object.FindObjectOfType<T> ();
			if (instance == null)
				instance = new GameObject (typeof(T).Name).AddComponent<T> ();
			return instance;
		}
	}
}
