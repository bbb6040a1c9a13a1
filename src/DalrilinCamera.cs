using System;
using System.Linq;
using UnityEngine;

public class DalrilinCamera : MonoBehaviour
{
    public static Camera main { get; private set; }
    
    private static bool isMainFound = false;
    
    private void Awake()
    {
        // A camera whose root name contains "Dalrilin" takes priority: it replaces any camera
        // registered earlier, and later Dalrilin cameras destroy themselves while it lives.
        if (main == null)
        {
            isMainFound = false;
        }
        if (transform.root.name.Contains("Dalrilin"))
        {
            if (isMainFound)
            {
                if (Debug.isDebugBuild)
                {
                    Debug.LogWarning("More than one Dalrilin Main Camera found. Using the first enabled.");
                }
                Destroy(gameObject);
            }
            else
            {
                if (main != null)
                {
                    Destroy(main.gameObject);
                }
                // Static fields persist across scene loads, so main keeps pointing at this camera
                // until it is replaced or destroyed.
                main = camera;
                isMainFound = true;
            }
        }
        else
        {
            // A scene camera is kept only when no main exists yet; otherwise it removes itself.
            if (main == null)
            {
                main = camera;
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }
}
