/*
 * Casts a ray from Camera.main through the mouse cursor and returns the first hit's object or
 * point, or null when nothing is hit.
 */
using UnityEngine;

public static class PhysicsExt
{
    public static GameObject Raycast()
    {
        var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit))
        {
            return hit.collider.gameObject;
        }
        return null;
    }
    
    public static Vector3? RaycastPoint()
    {
        var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit))
        {
            return hit.point;
        }
        return null;
    }
}
