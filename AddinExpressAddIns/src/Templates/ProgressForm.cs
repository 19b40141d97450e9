/*
 * Shows a progress bar, a hint label and a Cancel button. Three sources can feed it: direct calls
 * from the owner, a WebClient's download events, or messages posted to the window handle by code
 * that holds no reference to the form. While open, the window publishes its handle in the static
 * CurrentHandle. WndProc turns posted commands into bar and label updates and frees the unmanaged
 * parameter block each one carries. Cancel sets the static Cancel flag that jobs poll, cancels any
 * attached download and closes the window.
 */
using System;
using System.Drawing;
using System.Net;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using AddinExpress.AddIns.Common.Windows;

namespace AddinExpress.AddIns.Templates
{
    /// <summary>
    /// Progress window: a bar, a hint line under it and a Cancel button. Its owner drives it by
    /// direct calls (SetProgressValue, HintText, a WebClient given as Client); a job without a
    /// reference to it posts MsgProgressCommand to CurrentHandle (see ProgressValueArgs), with a
    /// ProgressCommand in WParam and, for cmdParamChanged, a ProgressValueParams block in LParam.
    /// </summary>
    public class ProgressForm : Form, IProgressFormUpdate
    {
        /// <summary>
        /// A posted progress command; the window that receives it frees the parameter block.
        /// </summary>
        public class ProgressMessage
        {
            /// <summary>
            /// Sender and receiver must use this same number, which lies in the application-defined
            /// message range that begins at 0x8000.
            /// </summary>
            public const int Msg = 0x8000 + 0x10;

            public bool PostMessage(IntPtr hWnd, IntPtr wParam, IntPtr lParam)
            {
                return WinAPI.PostMessage(hWnd, Msg, wParam, lParam);
            }
        }

        public static readonly ProgressMessage MsgProgressCommand = new ProgressMessage();

        /// <summary>
        /// The handle of the open progress window, IntPtr.Zero when none is open.
        /// </summary>
        public static IntPtr CurrentHandle { get; private set; }

        /// <summary>
        /// Set when the user cancels; cleared when a new progress window opens.
        /// </summary>
        public static bool Cancel { get; private set; }

        private ProgressBar progressBar;
        internal Label lblHint;
        private Button btnCancel;
        private WebClient client;

        public ProgressForm()
        {
            InitializeComponent();
            // Cancel is static, so opening any new progress window clears a cancel left over from
            // an earlier one.
            Cancel = false;
        }

        public void SetProgressValue(int pValue, int maxValue)
        {
            this.progressBar.Maximum = Math.Max(maxValue, 0);
            // Maximum is set first so the clamp uses the new bound: (150, 100) shows 100 of 100,
            // and (-5, -3) gives a maximum of 0 and a value of 0.
            this.progressBar.Value = Math.Max(0, Math.Min(pValue, this.progressBar.Maximum));
        }

        public void CloseDialog()
        {
            this.Close();
        }

        public string HintText
        {
            get { return this.lblHint.Text; }
            set { this.lblHint.Text = value; }
        }

        /// <summary>
        /// The download to follow: its progress moves the bar, and Cancel cancels it.
        /// </summary>
        public WebClient Client
        {
            get { return this.client; }
            set
            {
                // Unhooks the previous client, so its later progress no longer moves this bar.
                if (this.client != null)
                {
                    this.client.DownloadProgressChanged -= this.onDownloadProgressChanged;
                }
                this.client = value;
                if (this.client != null)
                {
                    this.client.DownloadProgressChanged += this.onDownloadProgressChanged;
                }
            }
        }

        private void onDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            SetProgressValue(e.ProgressPercentage, 100);
        }

        private void onCancelClick(object sender, EventArgs e)
        {
            Cancel = true;
            if (this.client != null)
            {
                // Stops the download asynchronously; the window closes without waiting for the
                // download to end.
                this.client.CancelAsync();
            }
            this.Close();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // Published after the base call, once the handle exists, so other code can post to
            // this window.
            CurrentHandle = this.Handle;
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            // Cleared only if it still names this window, so the handle of a newer window that
            // took over is not erased.
            if (CurrentHandle == this.Handle)
            {
                CurrentHandle = IntPtr.Zero;
            }
            base.OnHandleDestroyed(e);
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == ProgressMessage.Msg)
            {
                // A cmdParamChanged with a zero LParam carries no data and is ignored.
                if (m.WParam == (IntPtr)(int)ProgressCommand.cmdParamChanged && m.LParam != IntPtr.Zero)
                {
                    ProgressValueParams param = (ProgressValueParams)Marshal.PtrToStructure(m.LParam, typeof(ProgressValueParams));
                    // The values are already copied into param, so the block can be released here,
                    // matching the allocation made by the sender, which never frees it.
                    Marshal.FreeHGlobal(m.LParam);
                    SetProgressValue(param.Position, param.MaxValue);
                    this.lblHint.Text = param.Text;
                }
                else if (m.WParam == (IntPtr)(int)ProgressCommand.cmdTerminateThread)
                {
                    this.Close();
                }
                // Every message with this number stops here, unknown commands included, so none
                // reach the base procedure.
                return;
            }
            base.WndProc(ref m);
        }

        private void InitializeComponent()
        {
            this.progressBar = new ProgressBar();
            this.lblHint = new Label();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            this.progressBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.progressBar.Location = new Point(12, 12);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new Size(356, 20);
            this.progressBar.TabIndex = 0;
            // 
            // lblHint
            // 
            this.lblHint.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblHint.AutoEllipsis = true;
            this.lblHint.Location = new Point(12, 38);
            this.lblHint.Name = "lblHint";
            this.lblHint.Size = new Size(356, 18);
            this.lblHint.TabIndex = 1;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.Location = new Point(293, 62);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 24);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = AddinExpress.AddIns.Templates.Localization.ui.buttonCancel;
            this.btnCancel.Click += new EventHandler(this.onCancelClick);
            // 
            // ProgressForm
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(380, 96);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.lblHint);
            this.Controls.Add(this.btnCancel);
            this.Font = new Font("Segoe UI", 9F);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgressForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
    }
}
