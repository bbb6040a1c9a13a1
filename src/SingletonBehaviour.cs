using System.Diagnostics.CodeAnalysis;
using UnityEngine;

/// <summary>
/// Lazy singleton: the first access finds an existing instance or creates one, and the result is
/// cached.
/// </summary>
public class SingletonBehaviour<T> : MonoBehaviour where T : Component
{
    private static T instance;

    public static T Instance {
        get {
            if (instance == null) {
                // FindObjectsOfTypeAll also returns inactive objects and assets, so the first
                // match may not be a live scene object.
                T[] instances = Resources.FindObjectsOfTypeAll<T>();
                if (instances.Length == 0) {
					Debug.LogWarning("Instance of " + typeof(T).Name + " wasn't found, creating new one...");
					GameObject gameObject = new GameObject(typeof(T).Name);
					instance = gameObject.AddComponent<T>();
				} else {
					// When several instances exist, the first one returned is used and the rest
					// are ignored.
					instance = instances[0];
				}
            }
            return instance;
        }
    }
}
