using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public static class ListExt
{
    public static T GetRandom<T>(this IList<T> self) 
    {
        if (self.Count <= 0) {
            throw new InvalidOperationException("List empty.");
        }
        // Random.Range with int arguments excludes the max value, so any index from 0 to Count - 1
        // can be picked.
        return self[UnityEngine.Random.Range(0, self.Count)];
    }

    public static T Last<T>(this IList<T> self) 
    {
        if (self.Count <= 0) {
            throw new InvalidOperationException("List empty.");
        }
        return self[self.Count - 1];
    }

    public static void RemoveLast<T>(this IList<T> self) 
    {
        if (self.Count <= 0) {
            throw new InvalidOperationException("List empty.");
        }
        self.RemoveAt(self.Count - 1);
    }

    /// <summary>
    /// Returns the index of the first object whose name matches exactly, or -1 if none does.
    /// </summary>
    public static int IndexOf<T>(this IList<T> self, string name) where T : UnityEngine.Object 
    {
        for (int i = 0; i < self.Count; i++) {
            if (self[i].name == name) {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Skips elements already present, including repeats inside range itself. Each check uses
    /// Contains, which is linear on a list.
    /// </summary>
    public static void AddUniqueRange<T>(this ICollection<T> self, IEnumerable<T> range) 
    {
        foreach (T element in range) {
            if (!self.Contains(element)) {
                self.Add(element);
            }
        }
    }
}
