using UnityEngine;

public static class ColorExt 
{
    public static Color shaded {
        get {
            // 75 / 100f evaluates to 0.75. Alpha defaults to 1.
            return new Color(75 / 100f, 75 / 100f, 75 / 100f);
        }
    }
    
    public static Color transparent {
        get {
            // White with zero alpha, so a tint with this color fades to invisible without changing
            // hue.
            return new Color(1, 1, 1, 0f);
        }
    }

    public static Color dimmed {
        get {
            return new Color(0, 0, 0, 0.5f);
        }
    }
}
