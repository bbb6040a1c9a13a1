/*
 * Fades the whole screen through black and dims single objects by animating the colour of a tk2d
 * sprite. The singleton instance serves the full-screen FadeIn and FadeOut calls. Dim, Undim and
 * DimImmediate use per-object clones that Overlay creates and caches. FadeIn and FadeOut can also
 * activate or deactivate a given object around the fade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DalrilinOverlay : SingletonBehaviour<DalrilinOverlay>
{
    private tk2dSprite sprite;
    /// <summary>
    /// Set while a fade runs on this overlay. Other fade coroutines wait on it frame by frame, so
    /// fades on one overlay run one after another instead of fighting over the sprite colour.
    /// </summary>
    private bool busy;

    public float defaultDuration = 0.5f;

    /// <summary>
    /// Clones are keyed by the name of the object they dim, so two objects with the same name share
    /// one overlay.
    /// </summary>
    private static Dictionary<string, DalrilinOverlay> overlays = new Dictionary<string, DalrilinOverlay>();
    
    public static Coroutine Dim(GameObject behind)
    {
        return Dim(behind, Overlay(behind).defaultDuration);
    }
    
    public static Coroutine Dim(GameObject behind, float duration)
    {
        var overlay = Overlay(behind);
        // An earlier Undim may have deactivated the clone, and a coroutine can only start on an
        // active object.
        overlay.gameObject.SetActive(true);
        return overlay.StartCoroutine(overlay.DimCoroutine(duration));
    }
    
    public static void DimImmediate(GameObject behind)
    {
        var overlay = Overlay(behind);
        overlay.gameObject.SetActive(true);
        overlay.sprite.color = ColorExt.dimmed;
    }
    
    public static Coroutine Undim(GameObject behind)
    {
        return Undim(behind, Overlay(behind).defaultDuration);
    }
    
    public static Coroutine Undim(GameObject behind, float duration)
    {
        var overlay = Overlay(behind);
        overlay.gameObject.SetActive(true);
        return overlay.StartCoroutine(overlay.UndimCoroutine(duration));
    }
    
    public static Coroutine FadeIn()
    {
        return FadeIn(null, Instance.defaultDuration);
    }
    
    public static Coroutine FadeIn(float duration)
    {
        Instance.gameObject.SetActive(true);
        return Instance.StartCoroutine(Instance.FadeInCoroutine(null, duration));
    }
    
    public static Coroutine FadeOut()
    {
        return FadeOut(null, Instance.defaultDuration);
    }
    
    public static Coroutine FadeOut(float duration)
    {
        Instance.gameObject.SetActive(true);
        return Instance.StartCoroutine(Instance.FadeOutCoroutine(null, duration));
    }

    internal static Coroutine FadeIn(GameObject go)
    {
        return FadeIn(go, Instance.defaultDuration);
    }

    internal static Coroutine FadeIn(GameObject go, float duration)
    {
        Instance.gameObject.SetActive(true);
        return Instance.StartCoroutine(Instance.FadeInCoroutine(go, duration));
    }

    internal static Coroutine FadeOut(GameObject go)
    {
        return FadeOut(go, Instance.defaultDuration);
    }

    internal static Coroutine FadeOut(GameObject go, float duration)
    {
        Instance.gameObject.SetActive(true);
        return Instance.StartCoroutine(Instance.FadeOutCoroutine(go, duration));
    }

    private static DalrilinOverlay Overlay(GameObject behind)
    {
        if (overlays.ContainsKey(behind.name))
        {
            return overlays[behind.name];
        }
        // Instantiate copies the singleton's whole object, including its sprite and
        // defaultDuration.
        var overlay = Instantiate(Instance) as DalrilinOverlay;
        overlay.transform.parent = Instance.transform.parent;
        overlay.name = "Overlay" + behind.name;
        // The clone is placed at x=0, y=0 and 0.3 further along z than the dimmed object; an
        // object at z=5 gets its overlay at z=5.3.
        overlay.transform.position = new Vector3(0, 0, behind.transform.position.z + 0.3f);
        overlay.sprite = overlay.GetComponent<tk2dSprite>();
        overlays.Add(behind.name, overlay);
        return overlay;
    }
    
    private void Awake()
    {
        sprite = GetComponent<tk2dSprite>();
    }

    private void Start()
    {
        // Clones run Start too; this check limits the opening fade from black to the singleton.
        if (this == Instance)
        {
            StartCoroutine(FadeInCoroutine(Instance.gameObject, 1));
        }
    }

    private IEnumerator DimCoroutine(float duration)
    {
        yield return DalrilinAnimate.Colorize(sprite, Color.clear, ColorExt.dimmed, CurveType.Deceleration, duration, true);
    }

    private IEnumerator UndimCoroutine(float duration)
    {
        yield return DalrilinAnimate.Colorize(sprite, ColorExt.dimmed, Color.clear, CurveType.Acceleration, duration, true);
        // Deactivation waits until the colour reaches clear, so the overlay stays visible for the
        // whole animation.
        gameObject.SetActive(false);
    }

    private IEnumerator FadeInCoroutine(GameObject go, float duration)
    {
        while (busy)
        {
            yield return null;
        }
        busy = true;
        if (go != null)
        {
            // The object is shown before the black lifts, so the fade reveals it.
            go.SetActive(true);
        }
        yield return DalrilinAnimate.Colorize(sprite, Color.black, Color.clear, CurveType.Acceleration, duration, true);
        gameObject.SetActive(false);
        busy = false;
    }

    private IEnumerator FadeOutCoroutine(GameObject go, float duration)
    {
        while (busy)
        {
            yield return null;
        }
        busy = true;
        yield return DalrilinAnimate.Colorize(sprite, Color.clear, Color.black, CurveType.Deceleration, duration, true);
        // The object is hidden only once the screen is black. The overlay itself stays active and
        // black until a FadeIn.
        if (go != null)
        {
            go.SetActive(false);
        }
        busy = false;
    }
}
