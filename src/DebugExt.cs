using UnityEngine;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;

internal static class DebugExt 
{
    public static void Reflect(object o) 
    {
        Debug.Log(GetReflection(o));
    }
    
    /// <summary>
    /// Builds a readable dump of o, going at most depth levels into collections, fields and
    /// properties. A null value yields null.
    /// </summary>
    private static string GetReflection(object o, int depth = 3) 
    {
        if (o == null) {
            return null;
        }
        
        var t = o.GetType();
        
        // Primitives, decimals and enums are printed directly, without going deeper.
        if (t.IsPrimitive || o is decimal || t.IsEnum) {
            return o.ToString();
        }
        
        if (o is string) {
            return "\"" + o + "\"";
        }
        
        var e = o as IEnumerable;
        if (e != null) {
            int i = 0;
            // Below the depth limit only the element count is shown. ICollection gives the count
            // directly, while other enumerables are counted by walking them.
            if (depth > 0) {
                string s = string.Empty;
                foreach (var p in e) {
                    i++;
                    s += GetReflection(p, depth - 1) + ", ";
                }
                // The format is "[count][ items ]". For example, a list of 1 and 2 prints "[2][ 1,
                // 2 ]".
                return "[" + i + "][ " + s.TrimEnd(' ', ',') + " ]";
            } else {
                var c = e as ICollection;
                if (c != null) {
                    i = c.Count;
                } else {
                    var enumerator = e.GetEnumerator();
                    while (enumerator.MoveNext()) {
                        i++;
                    }
                }
                return "[" + i + "][ ... ]";
            }
        }
        
        if (depth > 0) {
            
            // Only public fields and properties are listed. An indexed property or a getter that
            // throws makes GetValue throw.
            var fields = t.GetFields();
            var props = t.GetProperties();
            
            var s = string.Empty;
            for (int i = 0; i < fields.Length; i++) {
                s += fields[i].Name + " = " + GetReflection(fields[i].GetValue(o), depth - 1) + ", ";
            }
            for (int i = 0; i < props.Length; i++) {
                s += props[i].Name + " = " + GetReflection(props[i].GetValue(o, null), depth - 1) + ", ";
            }
            
            return t.Name + " { " + s.TrimEnd(' ', ',') + " }";
        }
        
        return t.Name + " { ... }";
    }
    
    public static void DrawArrow(Vector3 from, Vector3 to, Color color, float duration = 0f) {
        // The arrowhead size is 45 pixels converted to world units through the 2D Toolkit camera's
        // pixels per meter. At 100 px/m, each head line is 0.45 units long.
        float scale = 45 / tk2dCamera.Instance.CameraSettings.orthographicPixelsPerMeter;
        
        Debug.DrawLine(from, to, color, duration);
        float a = Mathf.Atan2(to.y - from.y, to.x - from.x);
        // The head lines are tilted 0.25 radians to either side of the shaft direction.
        float a1 = a + 0.25f; float a2 = a - 0.25f;
        Debug.DrawLine(to, to - new Vector3(Mathf.Cos(a1) * scale, Mathf.Sin(a1) * scale), color, duration);
        Debug.DrawLine(to, to - new Vector3(Mathf.Cos(a2) * scale, Mathf.Sin(a2) * scale), color, duration);
    }

    public static void DrawOutline(IList<Vector3> list, Color color, float duration = 0f) {
        // Fewer than two points can't form an edge, so nothing is drawn.
        if (list.Count < 2) {
            return;
        }
        for (int i = 0; i < list.Count - 1; i++) {
            Debug.DrawLine(list[i], list[i + 1], color, duration);
        }
        // Closes the loop back to the first point.
        Debug.DrawLine(list.Last(), list[0], color, duration);
    }

    public static void DrawCircle(Vector3 p, float r, Color color, float duration = 0f) {
        // The segment count is the radius in pixels. A radius under one pixel gives zero steps and
        // draws nothing.
        int steps = (int) (r * tk2dCamera.Instance.CameraSettings.orthographicPixelsPerMeter);
        for (int i = 0; i < steps; i++) {
            float a1 = i * Mathf.PI * 2 / steps; 
            float a2 = (i + 1) * Mathf.PI * 2 / steps;
            Debug.DrawLine(p + new Vector3(Mathf.Cos(a1) * r, Mathf.Sin(a1) * r), p + new Vector3(Mathf.Cos(a2) * r, Mathf.Sin(a2) * r), color, duration);
        }
    }
    
    public static void DrawCircles(IList<Vector3> list, float r, Color color, float duration = 0f) {
        for (int i = 0; i < list.Count; i++) {
            DrawCircle(list[i], r, color, duration);
        }
    }
}
