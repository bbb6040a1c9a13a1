/*
 * Shows the level index saved under mod, which LevelEnd raises on each win; 0 if nothing is saved.
 */
using UnityEngine;

public class LevelsPassed : MonoBehaviour
{
	public string mod;

	private void Start()
	{
		transform.GetComponent<tk2dTextMesh>().text = PlayerPrefs.GetInt(mod).ToString();
	}
}
