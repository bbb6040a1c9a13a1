/*
 * Geometry helpers that work on the x and y components: spline interpolation, segment intersection
 * tests, angle wrapping and a point-in-triangle test.
 */
using UnityEngine;

public static class MathExt
{
    public static Vector3 CubicInterpolate(Vector3 v0, Vector3 v1, Vector3 v2, Vector3 v3, float t)
    {
        // Catmull-Rom form: t=0 returns v1 and t=1 returns v2, while v0 and v3 shape the tangents.
        // At t=1 the bracket reduces to 2·(v2−v1), so the result is v1+(v2−v1)=v2.
        return v1 + 0.5f * t * (v2 - v0 + t * (2.0f * v0 - 5.0f * v1 + 4.0f * v2 - v3 + t * (3.0f * (v1 - v2) + v3 - v0)));
    }
    
    public static Vector2 Line2LineIntersect(Vector2 s1, Vector2 e1, Vector2 s2, Vector2 e2)
    {
        // Works in slope-intercept form, and equal slopes give (NaN, NaN). Example: (0,0)-(2,2)
        // and (0,2)-(2,0) give m1=1, m2=-1, b1=0, b2=2, so x=1 and y=1.
        float m1 = (e1.y - s1.y) / (e1.x - s1.x);
        float m2 = (e2.y - s2.y) / (e2.x - s2.x);
        if (m1 == m2)
        {
            return new Vector2(float.NaN, float.NaN);
        }
        
        float b1 = s1.y - m1 * s1.x;
        float b2 = s2.y - m2 * s2.x;
        
        Vector2 intersect;
        intersect.x = (b2 - b1) / (m1 - m2);
        
        // The crossing x must lie within both segments' x ranges, endpoints included. Start and
        // end may come in either order.
        if (s1.x > e1.x)
        {
            if (intersect.x < e1.x || intersect.x > s1.x)
            {
                return new Vector2(float.NaN, float.NaN);
            }
        }
        else if (intersect.x < s1.x || intersect.x > e1.x)
        {
            return new Vector2(float.NaN, float.NaN);
        }
        
        if (s2.x > e2.x)
        {
            if (intersect.x < e2.x || intersect.x > s2.x)
            {
                return new Vector2(float.NaN, float.NaN);
            }
        }
        else if (intersect.x < s2.x || intersect.x > e2.x)
        {
            return new Vector2(float.NaN, float.NaN);
        }
        
        intersect.y = m1 * intersect.x + b1;
        return intersect;
    }

    public static bool Line2CircleIntersect(Vector2 p1, Vector2 p2, Vector2 circle, float radius)
    {
        // References: http://mathworld.wolfram.com/Circle-LineIntersection.html
        if (p1.x == p2.x)
            p2.x++;
        
        float a = (p2.y - p1.y) / (p2.x - p1.x);
        float b = p1.y - a * p1.x;
        
        // Substituting y=ax+b into the circle equation gives a2·x²+a3·x+a4=0. a5 is its
        // discriminant, and a negative value means the line misses the circle.
        float a1 = b - circle.y;
        float a2 = a * a + 1;
        float a3 = 2 * (a * a1 - circle.x);
        float a4 = a1 * a1 - radius * radius + circle.x * circle.x;
        float a5 = a3 * a3 - 4 * a2 * a4;
        
        if (a5 < 0)
        {
            return false;
        }

        float maxX, minX;
        if (p1.x > p2.x)
        {
            maxX = p1.x;
            minX = p2.x;
        }
        else
        {
            maxX = p2.x;
            minX = p1.x;
        }

        // A root counts only strictly inside the segment's x range. Example: the segment
        // (-2,0)-(2,0) and a unit circle at the origin give a5=4 and a root at x=1, so the result
        // is true.
        float solX = (-a3 + Mathf.Sqrt(a5)) / (2 * a2);
        if (solX > minX && solX < maxX)
        {
            return true;
        }

        solX = (-a3 - Mathf.Sqrt(a5)) / (2 * a2);
        if (solX > minX && solX < maxX)
        {
            return true;
        }

        return false;
    }

    public static float WrapPI(float angle)
    {
        // The result lies in [-π, π]; each loop steps by one full turn.
        while (angle > Mathf.PI)
            angle -= Mathf.PI * 2;
        while (angle < -Mathf.PI)
            angle += Mathf.PI * 2;
        return angle;
    }
    
    public static float Wrap180(float angle)
    {
        // 540 becomes 180, which is kept because only values above 180 are reduced.
        while (angle > 180)
            angle -= 360;
        while (angle < -180)
            angle += 360;
        return angle;
    }

    public static float Sign(Vector3 p1, Vector3 p2, Vector3 p3)
    {
        // The z of the cross product (p1−p3)×(p2−p3) in the xy plane. Its sign tells which side of
        // the line through p3 and p2 p1 lies on.
        return (p1.x - p3.x) * (p2.y - p3.y) - (p2.x - p3.x) * (p1.y - p3.y);
    }

    public static bool IsPointInsideTriangle(Vector3 pt, Vector3 v1, Vector3 v2, Vector3 v3)
    {
        bool b1 = Sign(pt, v1, v2) < 0.0f;
        bool b2 = Sign(pt, v2, v3) < 0.0f;
        bool b3 = Sign(pt, v3, v1) < 0.0f;

        // The point is inside when all three signs agree, so either winding works. A point on an
        // edge gives 0, which counts as not negative.
        return ((b1 == b2) && (b2 == b3));
    }
}
