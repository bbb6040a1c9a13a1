/*
 * Empty component: Start and Update do nothing.
 */
using UnityEngine;

public class GameEscapeButton : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
    }
}
