/*
 * Pulses the object's x and y scale every frame, growing at one unit per second until x passes
 * 1.5, then shrinking at the same rate until it drops below 0.8.
 */
using UnityEngine;

public class Blink : MonoBehaviour {

    private bool grow = true;

    void Update()
    {
        BlinkObject();    
    }

    private void BlinkObject()
    {
        if (grow)
        {
            Vector3 newScale = transform.localScale;
            newScale.x += Time.deltaTime;
            newScale.y += Time.deltaTime;
            transform.localScale = newScale;

            // The direction flips only after a bound is crossed, so the scale overshoots 1.5 or
            // 0.8 by up to one frame's delta.
            if (transform.localScale.x > 1.5f)
            {
                grow = !grow;
            }
        }
        else
        {
            Vector3 newScale = transform.localScale;
            newScale.x -= Time.deltaTime;
            newScale.y -= Time.deltaTime;
            transform.localScale = newScale;

            if (transform.localScale.x < 0.8f)
            {
                grow = !grow;
            }
        }
    }

}
