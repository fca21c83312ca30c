/*
 * Gives each MonoBehaviour type T one shared instance, found in the scene on first access and
 * cached after that.
 */
using UnityEngine;

public class SingletonMonoBehaviour<T> : MonoBehaviour
	where T : MonoBehaviour
{
	private static T instance;
	public static T Instance {
		get {
			if( instance == null ){
				instance = (T) FindObjectOfType( typeof(T));
				if( instance == null ){
					// On a failed search, it logs an error and returns null; the search repeats on
					// the next access.
					Debug.LogError(typeof(T) + "is nothing");
				}
			}
			return instance;
		}
	}
}
