/*
 * Gives global access to one component of type T. The first lookup finds it in the scene, or
 * creates a GameObject holding it when there is none, and keeps it across scene loads. If several
 * exist, it logs an error and returns null. Once a component deriving from this class is destroyed,
 * Instance returns null from then on.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
	

	public static T Instance {
		get {
		
			if (_isDestroying) {
				return null;
			}
			
			lock (_lock) {
				if (_instance == null) {
				
					_instance = (T)FindObjectOfType(typeof(T));
		
				
					if (FindObjectsOfType(typeof(T)).Length > 1) {
						Debug.LogError("싱글턴 객체는 1개이어야 한다.");
						_instance = null;
						return null;
					}
		
					if (_instance == null) {
						GameObject singleton = new GameObject();
						_instance = singleton.AddComponent<T>();
						singleton.name = "(Singleton) " + typeof(T).ToString();
					}
		
					DontDestroyOnLoad(_instance.gameObject);
				}

				return _instance;
			}
		}
	}



	private void OnDestroy() {	
		_isDestroying = true;	
	}
	
	
	private static T _instance;
	
	private static object _lock = new object();
	
	private static bool _isDestroying = false;
}
