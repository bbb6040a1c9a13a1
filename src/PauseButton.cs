/*
 * Pauses play by moving the pause menu to the origin, fading in its sprites and text, and setting
 * Time.timeScale to 0. Escape pauses when the time scale is exactly 1. At any other time scale it
 * moves the menu to x 1400 and restores a time scale of 1.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour
{
    tk2dUIItem uiItem;
    public Transform PauseMenu;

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

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Any time scale other than exactly 1 is treated as paused here.
            if (Time.timeScale == 1.0f)
                uiItem_OnClick();
            else
            {
                PauseMenu.transform.position = new Vector3(1400f, 0f, PauseMenu.transform.position.z);
                Time.timeScale = 1.0f;
            }

        }
    }

    private void uiItem_OnClick()
    {

        MovePauseMenuIn();

        Time.timeScale = 0.0f;
    }

    private void MovePauseMenuIn()
    {
        // The menu keeps its own z while x and y are set to 0.
        PauseMenu.position = new Vector3(0f, 0f, PauseMenu.position.z);

        for (int i = 0; i < PauseMenu.childCount; i++)
        {
            Transform child = PauseMenu.GetChild(i);
            if (child.GetComponent<tk2dSprite>() != null)
            {
                // Sprites named Background fade only to 0.7 alpha and stay partly transparent;
                // other sprites fade to 1.
                if (child.name != "Background")
                {
                    DalrilinAnimate.Fade(child.GetComponent<tk2dSprite>(), 0.0f, 1.0f, CurveType.Smooth, 0.5f, true);
                }
                if (child.name == "Background")
                {
                    DalrilinAnimate.Fade(child.GetComponent<tk2dSprite>(), 0.0f, 0.7f, CurveType.Smooth, 0.5f, true);
                }
            }
        }

        // Text meshes fade to full opacity in a second pass over the children.
        for (int i = 0; i < PauseMenu.childCount; i++)
        {
            Transform child = PauseMenu.GetChild(i);
            if (child.GetComponent<tk2dTextMesh>() != null)
            {
                DalrilinAnimate.Fade(child.GetComponent<tk2dTextMesh>(), 0.0f, 1.0f, CurveType.Smooth, 0.5f, true);
            }
        }
    }
}
