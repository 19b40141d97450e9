using System.Drawing;
using System.Windows.Forms;

namespace AddinExpress.AddIns.ObdelixControls
{
    /// <summary>
    /// A one-pixel line along the top of the control, in the light gray of the default style or
    /// else in ForeColor.
    /// </summary>
    public class LineSeparator : Control
    {
        private static readonly Color defaultLineColor = Color.FromArgb(221, 221, 221);
        private bool useDefaultStyle = true;

        public LineSeparator()
        {
            SetStyle(ControlStyles.Selectable, false);
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            this.TabStop = false;
        }

        public bool UseDefaultStyle
        {
            get { return useDefaultStyle; }
            set
            {
                useDefaultStyle = value;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            using (Pen pen = new Pen(useDefaultStyle ? defaultLineColor : ForeColor))
            {
                e.Graphics.DrawLine(pen, 0, 0, this.Width, 0);
            }
        }
    }
}
