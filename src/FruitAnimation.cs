/*
 * Plays the sprite animation again and again, first after a random delay between 2 s and
 * animationTimer, then every animationTimer seconds, which staggers the first play across objects.
 */
using UnityEngine;

public class FruitAnimation : MonoBehaviour {

    public float animationTimer;

    private float currTimer;
	
    void Start()
    {
        currTimer = Random.Range(2.0f, animationTimer);
    }


	// Update is called once per frame
	void Update () {
        if (currTimer > 0)
            currTimer -= Time.deltaTime;
        else
        {
            transform.GetComponent<tk2dSpriteAnimator>().Play();
            currTimer = animationTimer;
        }
    }
}
