using System.Drawing;
using System.Windows.Forms;
using AddinExpress.AddIns.Common;

namespace AddinExpress.AddIns.Templates.CustomControls {
    /// <summary>
    /// Dialog base that follows the DPI of its screen. It starts at the system DPI; when Windows
    /// moves it to a screen of another DPI (WM_DPICHANGED) OnDPIChanged is called, and an override
    /// rescales the form through ResetDPI.
    /// </summary>
    public class AdvancedForm : Form {
        private const int WM_DPICHANGED = 0x02E0;
        /// <summary>
        /// The DPI the form's layout is currently scaled for.
        /// </summary>
        private int layoutDPI;

        public AdvancedForm() {
            this.DPI = this.layoutDPI = (int)DPIUtils.DPI;
            this.DPIFactor = this.DPI / 96f;
        }

        public int DPI { get; private set; }

        public float DPIFactor { get; private set; }

        protected virtual void OnDPIChanged(int dpi, float dpiFactor) {
            this.DPI = dpi;
            this.DPIFactor = dpiFactor;
        }

        /// <summary>
        /// Scales the layout from the DPI it was made for to the given one: the whole form when
        /// scaleForm is true, otherwise only its controls.
        /// </summary>
        protected void ResetDPI(int dpi, float dpiFactor, bool scaleForm) {
            float ratio = dpiFactor * 96f / this.layoutDPI;
            this.layoutDPI = dpi;
            if (ratio == 1f) {
                return;
            }
            if (scaleForm) {
                Scale(new SizeF(ratio, ratio));
            } else {
                foreach (Control control in this.Controls) {
                    control.Scale(new SizeF(ratio, ratio));
                }
            }
        }

        /// <summary>
        /// Shows the form as a modal dialog, owned by owner when one is given.
        /// </summary>
        public DialogResult ShowDialogEx(IWin32Window owner) {
            return owner == null ? ShowDialog() : ShowDialog(owner);
        }

        protected override void WndProc(ref Message m) {
            base.WndProc(ref m);
            if (m.Msg == WM_DPICHANGED) {
                // The new DPI is in the low word of WParam.
                int dpi = (int)m.WParam & 0xFFFF;
                OnDPIChanged(dpi, dpi / 96f);
            }
        }
    }
}
