using System;
using System.Drawing;
using System.Windows.Forms;
using AddinExpress.AddIns.Styles;

namespace AddinExpress.AddIns.ObdelixControls
{
    /// <summary>
    /// Context menu of the panes. Its DPI (the pane's, set before it opens) sizes the rows and
    /// picks the items' sprite images; the default style is a white menu with the light blue
    /// highlight of the pane buttons.
    /// </summary>
    public class ContextMenu : ContextMenuStrip
    {
        private int dpi = 96;
        private bool useDefaultStyle;

        public float DPIFactor { get; set; } = 1f;

        public int DPI
        {
            get { return dpi; }
            set
            {
                dpi = value;
                foreach (ToolStripItem item in this.Items)
                {
                    ContextMenuItem menuItem = item as ContextMenuItem;
                    if (menuItem != null && menuItem.ImageSprite != null)
                    {
                        menuItem.Image = menuItem.ImageSprite.GetImage(dpi);
                    }
                }
            }
        }

        public bool UseDefaultStyle
        {
            get { return useDefaultStyle; }
            set
            {
                useDefaultStyle = value;
                if (value)
                {
                    this.Renderer = new ToolStripProfessionalRenderer(new DefaultStyleColors());
                }
                else
                {
                    this.RenderMode = ToolStripRenderMode.ManagerRenderMode;
                }
            }
        }

        private class DefaultStyleColors : ProfessionalColorTable
        {
            public override Color ToolStripDropDownBackground { get { return Color.White; } }
            public override Color ImageMarginGradientBegin { get { return Color.White; } }
            public override Color ImageMarginGradientMiddle { get { return Color.White; } }
            public override Color ImageMarginGradientEnd { get { return Color.White; } }
            public override Color MenuBorder { get { return Color.FromArgb(198, 198, 198); } }
            public override Color MenuItemBorder { get { return Color.FromArgb(205, 230, 247); } }
            public override Color MenuItemSelected { get { return Color.FromArgb(205, 230, 247); } }
            public override Color SeparatorDark { get { return Color.FromArgb(221, 221, 221); } }
            public override Color SeparatorLight { get { return Color.White; } }
        }
    }

    /// <summary>
    /// Menu row of at least 30 pixels at 96 DPI, scaled to the menu's DPI; ImageSprite, when set,
    /// gives its image for that DPI.
    /// </summary>
    public class ContextMenuItem : ToolStripMenuItem
    {
        public SpriteSet ImageSprite { get; set; }

        /// <summary>
        /// The look comes from the menu (ContextMenu.UseDefaultStyle).
        /// </summary>
        public bool UseDefaultStyle { get; set; }

        public override Size GetPreferredSize(Size constrainingSize)
        {
            ContextMenu menu = this.Owner as ContextMenu;
            Size size = base.GetPreferredSize(constrainingSize);
            return new Size(size.Width, Math.Max(size.Height, 30.GetDPISize(menu != null ? menu.DPI : 96)));
        }
    }

    public class ContextMenuSeparator : ToolStripSeparator
    {
        /// <summary>
        /// The look comes from the menu (ContextMenu.UseDefaultStyle).
        /// </summary>
        public bool UseDefaultStyle { get; set; }
    }
}
