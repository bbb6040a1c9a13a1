/*
 * Reloads the "Game" scene after restoring "GameoldScore" into "GamecurrentScore", lowering the
 * "Game" counter by one and setting the time scale back to 1.
 */
using UnityEngine;

public class RetryButton : MonoBehaviour {

    tk2dUIItem uiItem;

    private void Awake()
    {
        uiItem = GetComponent<tk2dUIItem>();
    }

    private void OnEnable()
    {
        uiItem.OnClick += uiItem_OnClick;
    }

    private void OnDisable()
    {
        uiItem.OnClick -= uiItem_OnClick;
    }

    private void uiItem_OnClick()
    {
        PlayerPrefs.SetInt("GamecurrentScore", PlayerPrefs.GetInt("GameoldScore"));
        PlayerPrefs.SetInt("Game", PlayerPrefs.GetInt("Game") - 1);

        Time.timeScale = 1.0f;
        Main.Load("Game");
    }


}
