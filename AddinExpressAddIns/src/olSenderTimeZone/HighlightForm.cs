/*
 * Shows a borderless, pale-yellow overlay over a parent pane; the overlay fades out and then
 * closes itself. On first show it copies the pane's screen position and size and follows the
 * pane's moves and resizes. It also starts a 50 ms timer that lowers opacity by 0.05 each tick.
 * When opacity reaches zero, it stops the timer, unhooks from the pane and closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AddinExpress.AddIns.Common;

namespace AddinExpress.AddIns.olSenderTimeZone {
    [System.Runtime.InteropServices.ComVisible(false)]
    public class HighlightForm : Form {
        public fTimeZoneInfo ParentPane;
        private int ticksCount = 0;

        /// <summary>
        /// Lets the overlay appear without taking focus away from the window underneath.
        /// </summary>
        protected override bool ShowWithoutActivation {
            get {
                return true;
            }
        }

        private bool highlighted = true;
        bool Highlighted {
            get {
                return highlighted;
            }
            set {
                // Repaints only when the value actually changes.
                if (highlighted == value) return;
                highlighted = value;
                Invalidate();
            }
        }

        public HighlightForm() {
             
            this.FormBorderStyle = FormBorderStyle.None;
            this.BackColor = Color.FromArgb(248,227,146);
            this.TransparencyKey = System.Drawing.Color.Magenta;
            // Starts invisible so nothing appears before OnShown has placed the form and raised
            // opacity.
            this.Opacity = 0;
            this.ShowInTaskbar = false;
            this.TopMost = false;
            this.ResizeRedraw = true;
        }

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            
        }

        protected override void OnShown(EventArgs e) {
            AdoptSizeAndLocation();
            base.OnShown(e);
            if (ParentPane != null){
                ParentPane.SizeChanged += onParentSizeChanged;
                ParentPane.LocationChanged += onParentLocationChanged;
            }
            this.Opacity = 0.5;
            // No field refers to this timer; the tick handler reaches and disables it through its
            // sender argument.
            Timer highlightTimer = new Timer() { Interval = 50 };
            highlightTimer.Tick += onHighlightTimerTick;
            highlightTimer.Enabled = true;
        }

        private void onHighlightTimerTick(object sender, EventArgs e) {
            ticksCount++;
            // Starting from 0.5, opacity reaches zero after about ten ticks, roughly half a
            // second.
            this.Opacity = this.Opacity - 0.05f;
            if (this.Opacity >= 0.6) {
                if (ticksCount % 4 == 0) {
                    Highlighted = false;
                } else {
                    Highlighted = true;
                }
            } else {
                Highlighted = true;
            }
            // The pane's handlers are removed before Close, so the pane keeps no references to
            // this closed form.
            if (this.Opacity <= 0.0) {
                
                (sender as Timer).Enabled = false;
                if (ParentPane != null) {
                    ParentPane.SizeChanged -= onParentSizeChanged;
                    ParentPane.LocationChanged -= onParentLocationChanged;
                }
                Close();
            }
        }

        void onParentLocationChanged(object sender, EventArgs e) {
            AdoptSizeAndLocation();
        }

        void onParentSizeChanged(object sender, EventArgs e) {
            AdoptSizeAndLocation();
        }

        public void AdoptSizeAndLocation() {
            if (ParentPane == null) return;
            // PointToScreen turns the pane's top-left corner into screen coordinates, which this
            // top-level form needs for its Location.
            this.Location = ParentPane.PointToScreen(new Point(0,0));
            this.Size = ParentPane.Size;
        }
    }
}
