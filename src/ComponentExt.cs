using UnityEngine;

public static class ComponentExt
{
    public static T Clone<T>(this T self) where T : Component 
    {
        // `as T` returns null instead of throwing if the copy isn't a T.
        return Object.Instantiate(self) as T;
    }

    public static T Clone<T>(this T self, Vector3 position) where T : Component 
    {
        return self.Clone(position, Quaternion.identity);
    }

    public static T Clone<T>(this T self, Vector3 position, Quaternion rotation) where T : Component 
    {
        return Object.Instantiate(self, position, rotation) as T;
    }

    /// <summary>
    /// Lets code call AddComponent on any component without going through its gameObject.
    /// </summary>
    public static T AddComponent<T>(this Component self) where T : Component 
    {
        return self.gameObject.AddComponent<T>();
    }
}
