using UnityEngine;

/// <summary>
/// DalrilinAnimate 클래스는 게임 안의 UnityEngine.GameObject 위에서 오브젝트를
/// 시각적으로 변경시킬 수 있는 애니메이션 효과를 제공합니다
/// </summary>
public class DalrilinAnimate : MonoBehaviour {
    /// <summary>
    /// Target 위에서 Target을 from 위치에서 to 위치까지 움직이는 애니메이션을 시작합니다.
    /// </summary>
    /// <param name="target">애니메이션하는 대상 Transform</param>
    /// <param name="from">출발 위치 정보</param>
    /// <param name="to">도착 위치 정보</param>
    /// <param name="type">애니메이션 타입</param>
    /// <param name="duration">지속시간 (duration초만큼 이동함. 값이 클수록 느림, 값 자체는 속도가 아님)</param>    
    /// <param name="ignoreZ">이동할 때의 Z축 정보를 무시할 지 여부</param>
    /// <param name="timeindependent">Time.timeScale의 영향을 받지 않고 움직일 지 여부</param>
    /// <returns>반환된 Coroutine은 중간에 취소할 수 있습니다.</returns>
    public static Coroutine Move(Transform target, Vector3 from, Vector3 to, CurveType type, float duration, bool ignoreZ, bool timeindependent) {
        // The returned Coroutine belongs to the added component, so it has to be stopped through
        // that component's StopCoroutine, not through another MonoBehaviour.
        return UseComponentOn<DalrilinMove>(target.gameObject).BeginMove(target, from, to, type, duration, ignoreZ, timeindependent);
    }

    /// <summary>
    /// Target 위에서 Target을 from 회전에서 to 회전까지 회전하는 애니메이션을 시작합니다.
    /// </summary>
    /// <param name="target">애니메이션하는 대상 Transform</param>
    /// <param name="from">시작 회전 정보</param>
    /// <param name="to">도착 회전 정보</param>
    /// <param name="type">애니메이션 타입</param>
    /// <param name="duration">지속시간 (duration초만큼 회전함. 값이 클수록 느림, 값 자체는 속도가 아님)</param>
    /// <param name="timeindependent">Time.timeScale의 영향을 받지 않고 움직일 지 여부</param>
    /// <returns>반환된 Coroutine은 중간에 취소할 수 있습니다.</returns>
    public static Coroutine Rotate(Transform target, Vector3 from, Vector3 to, CurveType type, float duration, bool timeindependent) {
        return UseComponentOn<DalrilinRotate>(target.gameObject).BeginRotate(target, from, to, type, duration, timeindependent);
    }

    /// <summary>
    /// Tween hands off to DalrilinTween, which may already be on this object; the Tween overloads on
    /// one object share that single component.
    /// </summary>
    public static Coroutine Tween(Transform target, Vector3 from, Vector3 to, CurveType type, float duration, bool timeindependent) {
        return UseComponentOn<DalrilinTween>(target.gameObject).BeginTween(target, from, to, type, duration, timeindependent);
    }

    public static Coroutine Tween(tk2dBaseSprite target, Vector3 from, Vector3 to, CurveType type, float duration, bool timeindependent) {
        return UseComponentOn<DalrilinTween>(target.gameObject).BeginTween(target, from, to, type, duration, timeindependent);
    }

    public static Coroutine Tween(tk2dTextMesh target, Vector3 from, Vector3 to, CurveType type, float duration, bool timeindependent) {
        return UseComponentOn<DalrilinTween>(target.gameObject).BeginTween(target, from, to, type, duration, timeindependent);
    }

    /// <summary>
    /// Colorize and Fade attach their component to the renderer's own GameObject, so the coroutine
    /// stops if that object is destroyed or deactivated.
    /// </summary>
    public static Coroutine Colorize(tk2dBaseSprite target, Color from, Color to, CurveType type, float duration, bool timeindependent) {
        return UseComponentOn<DalrilinColorize>(target.gameObject).BeginColorize(target, from, to, type, duration, timeindependent);
    }

    public static Coroutine Colorize(tk2dTextMesh target, Color from, Color to, CurveType type, float duration, bool timeindependent) {
        return UseComponentOn<DalrilinColorize>(target.gameObject).BeginColorize(target, from, to, type, duration, timeindependent);
    }

    public static Coroutine Colorize(SpriteRenderer target, Color from, Color to, CurveType type, float duration, bool timeindependent) {
        return UseComponentOn<DalrilinColorize>(target.gameObject).BeginColorize(target, from, to, type, duration, timeindependent);
    }

    public static Coroutine Colorize(TextMesh target, Color from, Color to, CurveType type, float duration, bool timeindependent) {
        return UseComponentOn<DalrilinColorize>(target.gameObject).BeginColorize(target, from, to, type, duration, timeindependent);
    }

    public static Coroutine Fade(tk2dBaseSprite target, float from, float to, CurveType type, float duration, bool timeindependent) {
        return UseComponentOn<DalrilinFade>(target.gameObject).BeginFade(target, from, to, type, duration, timeindependent);
    }

    public static Coroutine Fade(tk2dTextMesh target, float from, float to, CurveType type, float duration, bool timeindependent) {
        return UseComponentOn<DalrilinFade>(target.gameObject).BeginFade(target, from, to, type, duration, timeindependent);
    }

    public static Coroutine Fade(SpriteRenderer target, float from, float to, CurveType type, float duration, bool timeindependent) {
        return UseComponentOn<DalrilinFade>(target.gameObject).BeginFade(target, from, to, type, duration, timeindependent);
    }

    public static Coroutine Fade(TextMesh target, float from, float to, CurveType type, float duration, bool timeindependent) {
        return UseComponentOn<DalrilinFade>(target.gameObject).BeginFade(target, from, to, type, duration, timeindependent);
    }

    /// <summary>
    /// 컴포넌트 gameobject에 등록되어 있는지 검사 후 없다면 새로 붙입니다.
    /// </summary>
    /// <param name="gameobject">컴포넌트를 붙이기 위한 타겟 오브젝트</param>
    /// <returns>검사한 T 타입 컴포넌트 반환</returns>
    private static T UseComponentOn<T>(GameObject gameobject) where T : Component {
        // Repeated calls on one object reuse the first component instead of adding duplicates, so
        // every animation of one kind on that object runs from that one component.
        T component = gameobject.GetComponent<T>();
        // Component overloads Unity's == null, so a destroyed but still referenced component
        // counts as missing here and a new one is added.
        if (component == null) {
            component = gameobject.AddComponent<T>();
        }
        return component;
    }
}
