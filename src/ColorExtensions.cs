/*
 * Holds three fixed colors: a dark red, a light red and a half-transparent light gray.
 */
using UnityEngine;
using UnityEngine.UI;

static class ColorExtensions
{
    public readonly static Color darkRed = new Color(0.7f, 0f, 0f);
    public readonly static Color lightRed = new Color(1.0f, 0.4f, 0.4f);
    public readonly static Color disable = new Color(0.8f, 0.8f, 0.8f, 0.5f);
}
