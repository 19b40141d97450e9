/*
 * Draws a two-pixel line along the top edge or the left edge, whichever side is longer, filled
 * with a gradient from LineColor to LineColor2. Both color setters call Invalidate so a change
 * repaints at once, and the constructor keeps the control out of focus so it works as a plain
 * separator.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
namespace AddinExpress.AddIns.Templates.CustomControls {
    public class LineControl : UserControl {
        /// <summary>
        /// Shared fallback: assigning Color.Empty to either color property stores this gray
        /// instead.
        /// </summary>
        private static Color defaultLineColor=Color.FromArgb(221,221,221);
        private Color lineColor=Color.Empty;
        private Color lineColor2 = defaultLineColor;
        [Category("Custom"), Description("Line color")]
        public Color LineColor {
            set {
                if (value == Color.Empty) {
                    lineColor=defaultLineColor;
                } else {
                    lineColor=value;
                }  
                Invalidate();
            }
            get { 
                return lineColor;
            }
        }
        [Category("Custom"), Description("Line color 2")]
        public Color LineColor2 {
            set {
                if (value == Color.Empty) {
                    lineColor2=defaultLineColor;
                } else {
                    lineColor2=value;
                }  
                Invalidate();
            }
            get {
                return lineColor2;
            }
        }

        /// <summary>
        /// Turning off Selectable and TabStop keeps the line out of the tab order and away from
        /// focus.
        /// </summary>
        public LineControl() {
            SetStyle(ControlStyles.Selectable,false);
            this.TabStop=false;
        }

        protected override void OnPaint(PaintEventArgs e) {
            Pen pen = null;
            Brush brush=null;
            if (LineColor2!=Color.Empty) {
                // The gradient runs along the drawn axis. A 200×2 control spans x 0 to 200, and a
                // 2×150 control spans y 0 to 150.
                brush = new LinearGradientBrush(new Point(0,0), this.Width>this.Height ? new Point(this.Width,0) : new Point(0,this.Height), LineColor, LineColor2);
                pen = new Pen(brush, 2);
            } else {
                pen = new Pen(LineColor, 2);
            }
            if (this.Width>this.Height) {
                e.Graphics.DrawLine(pen, new Point(0, 0), new Point(this.Width, 0));
            } else {
                e.Graphics.DrawLine(pen, new Point(0,0), new Point(0, this.Height));
            }
            // Pen and brush hold GDI+ resources, so they are disposed after each paint.
            if (pen!=null) {
                pen.Dispose();
            }
            if (brush!=null) {
                brush.Dispose();
            }
        }
    }
}
