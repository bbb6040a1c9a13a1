using System;

class ArrayExt 
{
    public static T[] Fill<T>(T value, int count) 
    {
        // Each slot gets the same value. For reference types, every slot points to one shared
        // object.
        T[] array = new T[count];
        for (int i = 0; i < count; i++) {
            array[i] = value;
        }
        return array;
    }
    
    public static bool ValueEquals<T>(T[] a, T[] b) 
    {
        // Both arrays must be non-null. A null element in a throws when Equals is called on it.
        if (a.Length != b.Length) {
            return false;
        }
        for (int i = 0; i < a.Length; i++) {
            if (!a[i].Equals(b[i])) {
                return false;
            }
        }
        return true;
    }
}
