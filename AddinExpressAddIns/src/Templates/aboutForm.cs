/*
 * Builds an About dialog from a RegistratorInfo: product name, version, licence state and links to
 * the home page, help and support. The licence state is read by reflection from the info's
 * ThreadObject. It sets both the state text and whether the Buy and key buttons show. Results come
 * back through DialogResult: OK from the OK button or an accepted key, Ignore from the support
 * link.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using AddinExpress.AddIns.Common;
using AddinExpress.AddIns.Templates.CustomControls;
using AddinExpress.AddIns.Templates.Localization;

namespace AddinExpress.AddIns.Templates
{
    /// <summary>
    /// About dialog: product name, version, licence state and the home page, help and support
    /// links. Support closes it with Ignore (the caller opens the support mail), OK closes it, and
    /// so does a key the licence object accepts. Buy and Enter key are offered until the product
    /// is activated; the free version shows neither.
    /// </summary>
    public class aboutForm : CommonFormOutlook
    {
        /// <summary>
        /// Supplies every text, link and the licence object, and is kept for the link handlers and
        /// showState.
        /// </summary>
        private readonly RegistratorInfo info;
        private Label labelName;
        private Label labelVersion;
        private Label labelState;
        private LinkLabel linkHome;
        private LinkLabel linkHelp;
        private LinkLabel linkSupport;
        private CustomButton buttonBuy;
        private CustomButton buttonKey;
        private CustomButton buttonOK;

        public aboutForm(RegistratorInfo info)
        {
            this.info = info;
            InitializeComponent();
            this.Text = ui.barBtnAbout + " " + info.ProductName;
            if (info.ProductIcon != null)
            {
                this.Icon = info.ProductIcon;
            }
            this.labelName.Text = info.ProductName;
            this.labelVersion.Text = "Version " + info.ProductVersion;
            this.linkHome.Text = strings.CompanyName;
            this.linkHelp.Text = ui.barBtnHelp;
            this.linkSupport.Text = ui.barBtnSupport;
            this.buttonKey.Text = ui.barBtnReg;
            this.buttonOK.Text = ui.buttonOK;
            // Must run after InitializeComponent, since it writes to labelState and sets the
            // button visibility.
            showState();
        }

        /// <summary>
        /// Kept above the floating pane it is opened from.
        /// </summary>
        public aboutForm(RegistratorInfo info, bool floatingPane) : this(info)
        {
            // TopMost follows the flag, so false leaves the dialog as a normal window.
            this.TopMost = floatingPane;
        }

        /// <summary>
        /// Opens centred over the control.
        /// </summary>
        public aboutForm(RegistratorInfo info, Control centerInControl) : this(info)
        {
            Rectangle area = centerInControl.RectangleToScreen(centerInControl.ClientRectangle);
            this.StartPosition = FormStartPosition.Manual;
            // Centres the form in the control's screen rectangle with integer halving: a client
            // area at (100, 200) sized 800 by 600 and a form 420 wide and 240 high give (290,
            // 380).
            this.Location = new Point(area.X + (area.Width - this.Width) / 2, area.Y + (area.Height - this.Height) / 2);
        }

        /// <summary>
        /// Reads the licence state from the licence object (none counts as not activated, no days
        /// left).
        /// </summary>
        private void showState()
        {
            object thread = this.info.ThreadObject;
            // Property4 must return a bool, since the cast unboxes the reflected value and throws
            // on any other type.
            bool activated = thread != null && (bool)thread.GetType().InvokeMember("Property4", BindingFlags.GetProperty, null, thread, null);
            int trialDays = thread != null ? (int)thread.GetType().InvokeMember("Property7", BindingFlags.GetProperty, null, thread, null) : 0;
            // Checked first, so a free product shows this label whatever the licence object
            // reports.
            if (this.info.IsFree)
            {
                this.labelState.Text = "Free version";
            }
            else if (activated)
            {
                this.labelState.Text = "Activated";
            }
            else if (trialDays > 0)
            {
                // For example, 5 days left reads "Trial version, 5 day(s) left".
                this.labelState.Text = String.Format("Trial version, {0} day(s) left", trialDays);
            }
            else
            {
                this.labelState.Text = String.Format(messages.TrialExpired, this.info.ProductName);
            }
            // Both buttons share one condition: they show only for a paid product that is not
            // activated, whether its trial is running or expired.
            this.buttonBuy.Visible = this.buttonKey.Visible = !this.info.IsFree && !activated;
        }

        private void onHomeClick(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(this.info.HomePage);
        }

        private void onHelpClick(object sender, LinkLabelLinkClickedEventArgs e)
        {
            AddinExpress.AddIns.Common.obdelixHtmlHelp.ShowHelp(this.info.HelpLink);
        }

        private void onSupportClick(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Setting DialogResult closes a dialog shown with ShowDialog and returns Ignore to the
            // caller.
            this.DialogResult = DialogResult.Ignore;
        }

        private void onBuyClick(object sender, EventArgs e)
        {
            Process.Start(this.info.BuyPage);
        }

        private void onKeyClick(object sender, EventArgs e)
        {
            // When the key is rejected, the dialog stays open and its state text is not refreshed.
            if (trialForm.EnterKey(this.info))
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        private void InitializeComponent()
        {
            this.labelName = new Label();
            this.labelVersion = new Label();
            this.labelState = new Label();
            this.linkHome = new LinkLabel();
            this.linkHelp = new LinkLabel();
            this.linkSupport = new LinkLabel();
            this.buttonBuy = new CustomButton();
            this.buttonKey = new CustomButton();
            this.buttonOK = new CustomButton();
            this.SuspendLayout();
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            this.labelName.Location = new Point(20, 16);
            this.labelName.Name = "labelName";
            this.labelName.TabIndex = 0;
            // 
            // labelVersion
            // 
            this.labelVersion.AutoSize = true;
            this.labelVersion.ForeColor = Color.FromArgb(68, 68, 68);
            this.labelVersion.Location = new Point(20, 48);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.TabIndex = 1;
            // 
            // labelState
            // 
            this.labelState.ForeColor = Color.FromArgb(68, 68, 68);
            this.labelState.Location = new Point(20, 70);
            this.labelState.Name = "labelState";
            this.labelState.Size = new Size(380, 54);
            this.labelState.TabIndex = 2;
            // 
            // linkHome
            // 
            this.linkHome.AutoSize = true;
            this.linkHome.Location = new Point(20, 130);
            this.linkHome.Name = "linkHome";
            this.linkHome.TabIndex = 3;
            this.linkHome.LinkClicked += new LinkLabelLinkClickedEventHandler(this.onHomeClick);
            // 
            // linkHelp
            // 
            this.linkHelp.AutoSize = true;
            this.linkHelp.Location = new Point(150, 130);
            this.linkHelp.Name = "linkHelp";
            this.linkHelp.TabIndex = 4;
            this.linkHelp.LinkClicked += new LinkLabelLinkClickedEventHandler(this.onHelpClick);
            // 
            // linkSupport
            // 
            this.linkSupport.AutoSize = true;
            this.linkSupport.Location = new Point(280, 130);
            this.linkSupport.Name = "linkSupport";
            this.linkSupport.TabIndex = 5;
            this.linkSupport.LinkClicked += new LinkLabelLinkClickedEventHandler(this.onSupportClick);
            // 
            // buttonBuy
            // 
            this.buttonBuy.ImageAlignment = CustomButtonImageAlignment.LeftCenter;
            this.buttonBuy.Location = new Point(136, 166);
            this.buttonBuy.Name = "buttonBuy";
            this.buttonBuy.Size = new Size(84, 24);
            this.buttonBuy.TabIndex = 6;
            this.buttonBuy.Text = "Buy now";
            this.buttonBuy.Click += new EventHandler(this.onBuyClick);
            // 
            // buttonKey
            // 
            this.buttonKey.ImageAlignment = CustomButtonImageAlignment.LeftCenter;
            this.buttonKey.Location = new Point(226, 166);
            this.buttonKey.Name = "buttonKey";
            this.buttonKey.Size = new Size(84, 24);
            this.buttonKey.TabIndex = 7;
            this.buttonKey.Click += new EventHandler(this.onKeyClick);
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.ImageAlignment = CustomButtonImageAlignment.LeftCenter;
            this.buttonOK.Location = new Point(316, 166);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(84, 24);
            this.buttonOK.Style = CustomButtonStyle.OK;
            this.buttonOK.TabIndex = 8;
            // 
            // aboutForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.FromArgb(241, 241, 241);
            this.CancelButton = this.buttonOK;
            this.ClientSize = new Size(420, 206);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.labelVersion);
            this.Controls.Add(this.labelState);
            this.Controls.Add(this.linkHome);
            this.Controls.Add(this.linkHelp);
            this.Controls.Add(this.linkSupport);
            this.Controls.Add(this.buttonBuy);
            this.Controls.Add(this.buttonKey);
            this.Controls.Add(this.buttonOK);
            this.Font = new Font("Segoe UI", 9F);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "aboutForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
