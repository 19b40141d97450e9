using System.Collections.Generic;
using System.Drawing;

namespace AddinExpress.AddIns.Styles
{
    /// <summary>
    /// Fonts sized for a given DPI, created once per font and DPI and then shared.
    /// </summary>
    public static class CachedFonts
    {
        private static readonly Dictionary<string, Font> fonts = new Dictionary<string, Font>();

        /// <summary>
        /// The font with its point size turned into pixels at the given DPI, so that text keeps
        /// its size on a screen whose DPI differs from the system's. The callers must not dispose it.
        /// </summary>
        public static Font GetFont(Font font, int dpi)
        {
            string key = font.FontFamily.Name + "|" + font.SizeInPoints + "|" + (int)font.Style + "|" + dpi;
            lock (fonts)
            {
                Font result;
                if (!fonts.TryGetValue(key, out result))
                {
                    result = new Font(font.FontFamily, font.SizeInPoints * dpi / 72f, font.Style, GraphicsUnit.Pixel);
                    fonts.Add(key, result);
                }
                return result;
            }
        }
    }
}
