/*
 * Shifts the object along x by Speed on each call, per frame rather than per second.
 */
using UnityEngine;

public class ParallaxObject : MonoBehaviour
{
	public float Speed;
	
	public void MoveObject()
	{
		transform.position += new Vector3(Speed, 0f, 0f);	
	}
}
