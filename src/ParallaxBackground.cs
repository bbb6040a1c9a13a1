/*
 * Persists across scenes and moves each listed object every frame. Any object past RightEdge's x
 * jumps back to LeftEdge's x, keeping its y and z, so the objects scroll in a loop.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParallaxBackground : MonoBehaviour
{	
	public Transform LeftEdge;
	public Transform RightEdge;
	
	public List<ParallaxObject> Objects;
	
	public void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
	
	public void Update()
	{
		for (int i = 0; i < Objects.Count; i++)
		{
			Objects[i].MoveObject();
			if (Objects[i].transform.position.x > RightEdge.position.x)
			{
				ResetObjectPosition(Objects[i].transform);
			}
		}
	}
	
	private void ResetObjectPosition(Transform obj)
	{
		obj.position = new Vector3(LeftEdge.position.x, obj.position.y, obj.position.z);
	}
}
