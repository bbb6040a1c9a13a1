using System.Collections.Generic;

/// <summary>
/// A list that reads out of range as default and grows on write.
/// </summary>
public class SmartList<T> : List<T> 
{
    /// <summary>
    /// `new` hides the base indexer, so the grow and default behaviour applies only through a
    /// SmartList-typed reference.
    /// </summary>
    public new T this[int ix] {
        get {
            // Only the upper bound is checked, so a negative index still throws.
            if (ix >= this.Count) {
                return default(T);
            }
            return base[ix];
        }
        set {
            // Writing index 5 to an empty list first adds five default items, then sets the value
            // at index 5.
            while (ix >= this.Count) {
                Add(default(T));
            }
            base[ix] = value;
        }
    } 
}
