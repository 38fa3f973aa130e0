// Stand-in for the Blend Modes asset (BlendModes.BlendModeEffect and its BlendMode list): holds the
// chosen mode; renders nothing (see README). src/GamePlay/DemoDecalesShowSteps.cs steps through the
// modes by int cast and Enum.GetNames, so the values run from 0 without gaps.
using UnityEngine;

namespace BlendModes
{
    public enum BlendMode
    {
        Normal,
        Darken,
        Multiply,
        ColorBurn,
        LinearBurn,
        DarkerColor,
        Lighten,
        Screen,
        ColorDodge,
        LinearDodge,
        LighterColor,
        Overlay,
        SoftLight,
        HardLight,
        VividLight,
        LinearLight,
        PinLight,
        HardMix,
        Difference,
        Exclusion,
        Subtract,
        Divide,
        Hue,
        Saturation,
        Color,
        Luminosity
    }

    public class BlendModeEffect : MonoBehaviour
    {
        public BlendMode BlendMode { get; set; }
    }
}
