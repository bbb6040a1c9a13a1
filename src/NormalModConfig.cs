/*
 * Fills the static target scores for levels 0 to 100 once: level i needs sqrt(i + 1) × 100 × (i +
 * 1), so level 0 needs 100 and level 3 needs 800.
 */
using System.Collections.Generic;
using UnityEngine;

public class NormalModConfig : MonoBehaviour
{
	
	public static Dictionary<int, int> levels = new Dictionary<int, int>();
	
	static bool initialized = false;
	
	private void Start()
	{
		if (initialized) return;
		
		for (int i = 0; i < 101; i++)
		{
			float targetScore = Mathf.Sqrt(i + 1) * (100 * (i + 1));
			levels.Add(i, (int)targetScore);
		}
		
		initialized = true;
	}
}
