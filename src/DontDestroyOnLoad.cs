using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour 
{
	/// <summary>
	/// Marks the whole GameObject to persist across scene loads.
	/// </summary>
	private void Awake() 
	{
		DontDestroyOnLoad(gameObject);
	}
}
