/*
 * Shows the trial-expired dialog for the product described by a RegistratorInfo. Buy opens its buy
 * page, Enter key runs activation through EnterKey, and Close returns Cancel (Esc does too, as it
 * is the CancelButton). EnterKey is static, so it can also be called without the form.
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
    /// Tells that the trial period has ended and offers Buy (opens the buy page), Enter key (the
    /// licence object's activation; OK when it accepts a key) and Close (Cancel).
    /// </summary>
    public class trialForm : CommonFormOutlook
    {
        private readonly RegistratorInfo info;
        private Label labelName;
        private Label labelText;
        private CustomButton buttonBuy;
        private CustomButton buttonKey;
        private CustomButton buttonClose;

        public trialForm(RegistratorInfo info)
        {
            this.info = info;
            // The controls are created here, so this must run before the labels and button are
            // assigned below.
            InitializeComponent();
            this.Text = info.ProductName;
            if (info.ProductIcon != null)
            {
                this.Icon = info.ProductIcon;
            }
            this.labelName.Text = info.ProductName;
            // The product name fills {0} of the localized message.
            this.labelText.Text = String.Format(messages.TrialExpired, info.ProductName);
            // InitializeComponent gives this button no text, so its localized caption is set only
            // here.
            this.buttonKey.Text = ui.barBtnReg;
        }

        /// <summary>
        /// Runs the licence object's activation (it asks for the key itself); true when it
        /// accepted a key. False without a licence object.
        /// </summary>
        internal static bool EnterKey(RegistratorInfo info)
        {
            object thread = info.ThreadObject;
            // Method2 is found by name at runtime; the object must accept these three arguments
            // and return a bool.
            return thread != null && (bool)thread.GetType().InvokeMember("Method2", BindingFlags.InvokeMethod, null, thread,
                new object[] { info.ProductName, info.HelpLink, "Outlook" });
        }

        private void onBuyClick(object sender, EventArgs e)
        {
            Process.Start(this.info.BuyPage);
        }

        private void onKeyClick(object sender, EventArgs e)
        {
            if (EnterKey(this.info))
            {
                // Setting DialogResult closes the modal form; a rejected key leaves it open.
                this.DialogResult = DialogResult.OK;
            }
        }

        private void InitializeComponent()
        {
            this.labelName = new Label();
            this.labelText = new Label();
            this.buttonBuy = new CustomButton();
            this.buttonKey = new CustomButton();
            this.buttonClose = new CustomButton();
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
            // labelText
            // 
            this.labelText.ForeColor = Color.FromArgb(68, 68, 68);
            this.labelText.Location = new Point(20, 52);
            this.labelText.Name = "labelText";
            this.labelText.Size = new Size(380, 60);
            this.labelText.TabIndex = 1;
            // 
            // buttonBuy
            // 
            this.buttonBuy.ImageAlignment = CustomButtonImageAlignment.LeftCenter;
            this.buttonBuy.Location = new Point(136, 128);
            this.buttonBuy.Name = "buttonBuy";
            this.buttonBuy.Size = new Size(84, 24);
            this.buttonBuy.Style = CustomButtonStyle.OK;
            this.buttonBuy.TabIndex = 2;
            this.buttonBuy.Text = "Buy now";
            this.buttonBuy.Click += new EventHandler(this.onBuyClick);
            // 
            // buttonKey
            // 
            this.buttonKey.ImageAlignment = CustomButtonImageAlignment.LeftCenter;
            this.buttonKey.Location = new Point(226, 128);
            this.buttonKey.Name = "buttonKey";
            this.buttonKey.Size = new Size(84, 24);
            this.buttonKey.TabIndex = 3;
            this.buttonKey.Click += new EventHandler(this.onKeyClick);
            // 
            // buttonClose
            // 
            this.buttonClose.DialogResult = DialogResult.Cancel;
            this.buttonClose.ImageAlignment = CustomButtonImageAlignment.LeftCenter;
            this.buttonClose.Location = new Point(316, 128);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new Size(84, 24);
            this.buttonClose.Style = CustomButtonStyle.Cancel;
            this.buttonClose.TabIndex = 4;
            this.buttonClose.Text = "Close";
            // 
            // trialForm
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.FromArgb(241, 241, 241);
            this.CancelButton = this.buttonClose;
            this.ClientSize = new Size(420, 168);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.labelText);
            this.Controls.Add(this.buttonBuy);
            this.Controls.Add(this.buttonKey);
            this.Controls.Add(this.buttonClose);
            this.Font = new Font("Segoe UI", 9F);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "trialForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
