/*
 * Asset holding an Inspector-editable array of colors, with no behaviour.
 */
using UnityEngine;

public class ColorPalette : ScriptableObject
{
    public Color[] colors;
}
