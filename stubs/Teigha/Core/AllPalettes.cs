// Stand-in for the Teigha palettes (outside code not available here): 256 generated colours, 0x00BBGGRR.
using System;

namespace Teigha.Core
{
    public static class AllPalettes
    {
        /// <summary>Bright colours for a dark background: entry 0 black, entry 7 white.</summary>
        public static uint[] getDarkPalette()
        {
            return MakePalette(1.0, 0xFFFFFF);
        }

        /// <summary>Dark colours for a light background: entry 0 white, entry 7 black.</summary>
        public static uint[] getLightPalette()
        {
            return MakePalette(0.55, 0x000000);
        }

        private static uint[] MakePalette(double value, uint foreground)
        {
            uint[] palette = new uint[256];
            for (int i = 1; i < palette.Length; i++)
            {
                // Hues spread round the wheel at full saturation.
                double hue = (i * 47 % 360) / 60.0;
                double x = value * (1 - Math.Abs(hue % 2 - 1));
                double[] rgb = hue < 1 ? new[] { value, x, 0 } : hue < 2 ? new[] { x, value, 0 } : hue < 3 ? new[] { 0, value, x }
                    : hue < 4 ? new[] { 0, x, value } : hue < 5 ? new[] { x, 0, value } : new[] { value, 0, x };
                palette[i] = (uint)(rgb[0] * 255) | (uint)(rgb[1] * 255) << 8 | (uint)(rgb[2] * 255) << 16;
            }
            palette[0] = foreground ^ 0xFFFFFF;
            palette[7] = foreground;
            return palette;
        }
    }
}
