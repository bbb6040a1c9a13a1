// Stand-in for 2D Toolkit (tk2d) (not its code): sprites, text meshes, UI items, the toggle button,
// the sprite animator, the camera and the layout types, with the members the game's scripts call.
// Nothing is drawn; what a part shows is kept in its fields.
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
    public Color color = new Color(1, 1, 1);
    public Vector3 scale = new Vector3(1, 1, 1);
}

public class tk2dSprite : tk2dBaseSprite
{
    /// <summary>
    /// The last name given to SetSprite (host-facing).
    /// </summary>
    public string spriteName;

    public void SetSprite(string name)
    {
        spriteName = name;
    }
}

public class tk2dClippedSprite : tk2dBaseSprite
{
    public Vector2 clipTopRight = new Vector2(1, 1);
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
    public Color color = new Color(1, 1, 1);
    public Vector3 scale = new Vector3(1, 1, 1);
}

public class tk2dSpriteCollectionData : MonoBehaviour
{
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    internal int plays;

    public void Play()
    {
        plays++;
    }
}

public class tk2dUIItem : MonoBehaviour
{
    public event Action OnClick;
    public event Action OnDown;

    /// <summary>
    /// A press and release on this item (host-facing).
    /// </summary>
    public void Click()
    {
        if (OnDown != null)
        {
            OnDown();
        }
        if (OnClick != null)
        {
            OnClick();
        }
    }
}

public class tk2dUIBaseItemControl : MonoBehaviour
{
    public tk2dUIItem uiItem;
}

public class tk2dUIToggleButton : tk2dUIBaseItemControl
{
    [SerializeField]
    private bool isOn = true;

    public bool IsOn
    {
        get { return isOn; }
        set { isOn = value; }
    }

    private void OnEnable()
    {
        if (uiItem)
        {
            uiItem.OnClick += Toggle;
        }
    }

    private void OnDisable()
    {
        if (uiItem)
        {
            uiItem.OnClick -= Toggle;
        }
    }

    private void Toggle()
    {
        IsOn = !IsOn;
    }
}

public class tk2dCameraSettings
{
    public float orthographicPixelsPerMeter = 1f;
}

public class tk2dCamera : MonoBehaviour
{
    public tk2dCameraSettings CameraSettings = new tk2dCameraSettings();

    public static tk2dCamera Instance
    {
        get
        {
            tk2dCamera[] cameras = Resources.FindObjectsOfTypeAll<tk2dCamera>();
            return cameras.Length > 0 ? cameras[0] : null;
        }
    }
}

public class tk2dUILayout : MonoBehaviour
{
    public Vector3 bMin;
    public Vector3 bMax;

    public virtual void SetBounds(Vector3 min, Vector3 max)
    {
        bMin = min;
        bMax = max;
    }
}

public abstract class tk2dUILayoutContainer : tk2dUILayout
{
    public List<tk2dUILayoutItem> layoutItems = new List<tk2dUILayoutItem>();
    public Vector2 innerSize = Vector2.zero;

    /// <summary>
    /// A container lays out its items whenever its own bounds are set.
    /// </summary>
    public override void SetBounds(Vector3 min, Vector3 max)
    {
        base.SetBounds(min, max);
        DoChildLayout();
    }

    protected abstract void DoChildLayout();
}

public class tk2dUILayoutItem
{
    public bool fixedSize;
    public float fillPercentage;
    public float sizeProportion = 1f;
    public tk2dUILayout layout;
}
