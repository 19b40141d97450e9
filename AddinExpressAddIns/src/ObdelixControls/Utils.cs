using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using AddinExpress.AddIns.Styles;

namespace AddinExpress.AddIns.ObdelixControls
{
    public static class Utils
    {
        private static readonly ToolTip toolTip = new ToolTip();
        private static readonly Font badgeFont = new Font("Segoe UI", 6.75f, FontStyle.Bold);
        private static readonly Color badgeColor = Color.FromArgb(214, 57, 57);

        /// <summary>
        /// Sets the button's tooltip: the title, with the hint on the line below when one is given.
        /// An empty title and no hint remove the tooltip.
        /// </summary>
        public static void SetTooltip(this System.Windows.Forms.Button button, string title, string hint = null)
        {
            toolTip.SetToolTip(button, String.IsNullOrEmpty(hint) ? title : title + Environment.NewLine + hint);
        }

        /// <summary>
        /// Draws the number on the top right corner of bounds, on badgeImage when one is given and
        /// on a red disc otherwise.
        /// </summary>
        internal static void DrawBadge(Graphics g, Rectangle bounds, int badge, Image badgeImage, int dpi)
        {
            string text = badge.ToString();
            Font font = CachedFonts.GetFont(badgeFont, dpi);
            Size size = TextRenderer.MeasureText(text, font, Size.Empty, TextFormatFlags.NoPadding);
            int side = Math.Max(size.Width + 4, size.Height);
            Rectangle rect = new Rectangle(bounds.Right - side, bounds.Top, side, size.Height);
            if (badgeImage != null)
            {
                g.DrawImage(badgeImage, rect);
            }
            else
            {
                SmoothingMode mode = g.SmoothingMode;
                g.SmoothingMode = SmoothingMode.AntiAlias;
                using (Brush brush = new SolidBrush(badgeColor))
                {
                    g.FillEllipse(brush, rect);
                }
                g.SmoothingMode = mode;
            }
            TextRenderer.DrawText(g, text, font, rect, Color.White,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding);
        }
    }
}
