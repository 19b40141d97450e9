/*
 * Defines a fixed-size, centred dialog with an OK button, a Cancel button, an HTML-enabled message
 * label and a fixed italic footnote over a stretched background image. The two buttons close it
 * through their DialogResult values, and the three properties let callers replace the captions and
 * message after construction.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AddinExpress.MSO;
using DevExpress.XtraEditors;

namespace AddinExpress.AddIns.Templates {
    public class MessageBoxForm : System.Windows.Forms.Form {
        /// <summary>
        /// The property setters write these fields, but the getters read the controls, so the
        /// controls' text is what callers see.
        /// </summary>
        private string captionOk = "Ok";
        private string captionCancel = "Cancel";
        private string messageText = "";

        public MessageBoxForm() {
            InitializeComponent();
        }

        public string CaptionOk {
            get { return btnOk.Text; }
            set {
                captionOk = value;
                btnOk.Text = captionOk;
            }
        }

        public string CaptionCancel {
            get { return btnCancel.Text; }
            set {
                captionCancel = value;
                btnCancel.Text = captionCancel;
            }
        }

        public string MessageText {
            get { return lblText.Text; }
            set {
                messageText = value;
                lblText.Text = messageText;
            }
        }

        private System.ComponentModel.IContainer components = null;
        private LabelControl labelControl1;
        private SimpleButton btnCancel;
        private SimpleButton btnOk;
        private LabelControl lblText;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessageBoxForm));
            this.labelControl1 = new LabelControl();
            this.btnCancel = new SimpleButton();
            this.btnOk = new SimpleButton();
            this.lblText = new LabelControl();
            this.SuspendLayout();
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Font = new Font("Tahoma", 8.25F, FontStyle.Italic);
            this.labelControl1.Appearance.ForeColor = Color.FromArgb(240, 244, 248);
            this.labelControl1.Appearance.Options.UseFont = true;
            this.labelControl1.Appearance.Options.UseForeColor = true;
            this.labelControl1.Location = new Point(82, 103);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new Size(178, 13);
            this.labelControl1.TabIndex = 7;
            this.labelControl1.Text = "* You will not see this message again";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(377, 98);
            this.btnCancel.LookAndFeel.SkinName = "Blue";
            this.btnCancel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 24);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Join later";
            // 
            // btnOk
            // 
            this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new Point(284, 98);
            this.btnOk.LookAndFeel.SkinName = "Blue";
            this.btnOk.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 24);
            this.btnOk.TabIndex = 5;
            this.btnOk.Text = "Join now";
            // 
            // lblText
            // 
            this.lblText.AllowHtmlString = true;
            this.lblText.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblText.Appearance.ForeColor = Color.FromArgb(240, 244, 248);
            this.lblText.Appearance.Options.UseForeColor = true;
            this.lblText.AutoSizeMode = LabelAutoSizeMode.Horizontal;
            this.lblText.Location = new Point(82, 12);
            this.lblText.LookAndFeel.SkinName = "Blue";
            this.lblText.Name = "lblText";
            this.lblText.Size = new Size(375, 48);
            this.lblText.TabIndex = 4;
            this.lblText.Text = "We'll be glad to welcome you in our community with Microsoft Office news, \r\ntips and raffles. \r\nClick like to get a special fan-only discount!\r\n";
            // 
            // MessageBoxForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = (Image)resources.GetObject("$this.BackgroundImage");
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(462, 132);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lblText);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MessageBoxForm";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Redirecting to Ixnenex official Facebook page";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
