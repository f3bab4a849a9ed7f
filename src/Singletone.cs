using UnityEngine;

public class Singletone<T> : MonoBehaviour where T : MonoBehaviour {
	// The scene's one T, made on a new GameObject when there is none.
	public static T Instance {
		get {
			T instance = FindObjectOfType<T>();
			if(instance == null) {
				instance = new GameObject(typeof(T).Name).AddComponent<T>();
			}
			return instance;
		}
	}
}
