/*
 * Parses a hex colour string, given without the leading #, into a Color.
 */
using UnityEngine;

public class UsefulStuff {
    public static Color GetColorFromHex(string hex)
    {
        Color color = new Color();
        ColorUtility.TryParseHtmlString("#" + hex, out color);
        return color;
    }
}
