/*
 * Cursor that marks the first selected fruit. Select places it in front at z = -10, and Update
 * pulses its scale while it is selected.
 */
using UnityEngine;

public class MarkSelectedFruit : MonoBehaviour
{
	private bool selected;
	private bool grow = true;
	
	private void Update()
	{
		if (selected)
			Blink();
	}
	
	private void Blink()
	{
		// Scale x and y change by deltaTime each frame, about one unit per second, and reverse
		// above 1.1 and below 0.9, so one full pulse takes about 0.4 s.
		if (grow)
		{
			Vector3 newScale = transform.localScale;
			newScale.x += Time.deltaTime;
			newScale.y += Time.deltaTime;
			transform.localScale = newScale;
			if (transform.localScale.x > 1.1f)
				grow = !grow;
		}
		else	
		{
			Vector3 newScale = transform.localScale;
			newScale.x -= Time.deltaTime;
			newScale.y -= Time.deltaTime;
			transform.localScale = newScale;
			if (transform.localScale.x < 0.9f)
				grow = !grow;
		}
	}
	
	public void Select(Vector3 pos)
	{
		pos.z = -10f;
		transform.position = pos;
		selected = true;
	}
	
	public void Deselect()
	{
		transform.position = Vector3.zero;
		selected = false;
	}
}
