using System.Drawing;

namespace AddinExpress.AddIns.Styles
{
    /// <summary>
    /// One image drawn for each display scale (100% = 96 DPI up to 200% = 192 DPI).
    /// </summary>
    public class SpriteSet
    {
        public Image Sprite100 { get; set; }
        public Image Sprite125 { get; set; }
        public Image Sprite150 { get; set; }
        public Image Sprite175 { get; set; }
        public Image Sprite200 { get; set; }

        /// <summary>
        /// The image of the scale tier the DPI falls in (a DPI between two tiers takes the lower
        /// one). A tier without an image falls back to the next lower tier that has one.
        /// </summary>
        public Image GetImage(int dpi)
        {
            Image[] tiers = { Sprite100, Sprite125, Sprite150, Sprite175, Sprite200 };
            int tier = dpi >= 192 ? 4 : dpi >= 168 ? 3 : dpi >= 144 ? 2 : dpi >= 120 ? 1 : 0;
            while (tier > 0 && tiers[tier] == null)
            {
                tier--;
            }
            return tiers[tier];
        }
    }
}
