/*
 * Returns to the "Menu" scene when the attached tk2d UI item is clicked, first setting the time
 * scale back to 1 in case play was paused.
 */
using UnityEngine;

public class BackToMenuButton : MonoBehaviour {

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
        Time.timeScale = 1.0f;
        Main.Load("Menu");
    }



}
