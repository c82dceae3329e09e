/*
 * Defines shared sky tints, each channel given on a 0–255 scale and divided by 255 into Unity's
 * 0–1 range, so 136f/255 is about 0.533, with alpha left at 1.
 */
using UnityEngine;

public class SkyColors {
    public static Color SkyColorBlue = new Color(136f/255, 232f/255, 224f/255);
    public static Color SkyColorBlue2 = new Color(111f/255, 171f/255, 255f/255);
    public static Color SkyColorPurple = new Color(132f/255, 132f/255, 224f/255);
    public static Color SkyColorPink = new Color(234f/255, 145f/255, 180f/255);
    public static Color SkyColorGreen = new Color(156f/255, 200f/255, 132/255.0f);
    public static Color SkyColorDarkBlue = new Color(2f/255, 16f/255, 24f/255);
    public static Color SkyColorDarkYellow = new Color(254f/255, 200f/255, 101f/255);
}
