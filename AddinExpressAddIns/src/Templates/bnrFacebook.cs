/*
 * Shows a clickable banner that counts add-in starts in the current user's registry and prompts
 * once, on the tenth recorded start, to open the address in GotoFacebook. The constructor hides
 * the banner if the click flag is already stored; otherwise it bumps StartsCount, whose setter
 * writes the value and may show the prompt. A click on the banner or an accepted prompt goes
 * through OnClickBanner, which stores the flag, opens the address, hides the control and raises
 * ObdelixBannerClick. Both values are DWORDs under one HKCU key.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Diagnostics;
using AddinExpress.AddIns.Templates.Localization;

namespace AddinExpress.AddIns.Templates
{
    public class bnrFacebook : UserControl
    {
        private const string registryPath = "Software\\Add-in Express\\User Settings\\Add-ins";
        private const int startsCountBeforeShowFacebookPage = 10;

        private Image bannerPicture=null;
        private string gotoFacebook = "http://www.vendor.example/go.php?to=addins2fb";
        private const string gotoFacebookDeafult = "http://www.vendor.example/go.php?to=addins2fb";
        private IContainer components;
        private PictureBox pictureBox;
        private ToolTip toolTip1;

        /// <summary>
        /// Matches the field's initial value, so the designer skips serializing an unchanged
        /// address.
        /// </summary>
        [DefaultValue(gotoFacebookDeafult)]
        public string GotoFacebook
        {
            set
            {
                gotoFacebook = value;
            }
            get
            {
                return gotoFacebook;
            }
        }

        public bnrFacebook()
        {
            InitializeComponent();
            if (!DesignMode)
            {
                // Visible is set before the increment because the StartsCount setter skips the
                // prompt while the control is hidden.
                Visible = !LikeUsClicked;
                if (!LikeUsClicked) { 
                    this.StartsCount += 1;
                }
            }
        }


        public delegate void ClickEventHandler();
        /// <summary>
        /// Starting with an empty delegate lets the event be raised without a null check.
        /// </summary>
        public event ClickEventHandler ObdelixBannerClick = delegate { };

        public Image BannerPicture
        {
            get { 
                return bannerPicture;
            }
            set
            {
                bannerPicture = value;
                // The image is kept in the field and also shown as the background of the picture
                // box, which fills the control.
                pictureBox.BackgroundImage = value;
            }
        }

        public ImageLayout BannerPictureLayout
        {
            get
            {
                // No backing field is kept; the layout lives only on the picture box.
                return pictureBox.BackgroundImageLayout;
            }
            set 
            { 
                pictureBox.BackgroundImageLayout = value; 
            }
        }

        internal int StartsCount
        {
            get
            {
                if (DesignMode)
                {
                    return 0;
                }
                // A missing key or value yields 0, so on a first run the constructor writes 1.
                int v = 0;
                using (RegistryKey reg = Registry.CurrentUser.OpenSubKey(registryPath))
                {
                    if (reg != null)
                    {
                        v = Convert.ToInt32(reg.GetValue("StartsCount", 0));
                    }
                }
                return v;
            }
            set
            {
                using (RegistryKey reg = Registry.CurrentUser.CreateSubKey(registryPath))
                {
                    if (reg != null)
                    {
                        reg.SetValue("StartsCount", value, RegistryValueKind.DWord);
                    }
                }
                // The count is stored even when the prompt is skipped.
                if (DesignMode | !Visible)
                {
                    return;
                }
                // Only an exact match triggers the prompt. A stored 9 plus one gives 10 and shows
                // it, while 11 and later never do, so a dismissed prompt does not come back.
                if (!LikeUsClicked && value == startsCountBeforeShowFacebookPage)
                {
                    DialogResult result;
                    MessageBoxForm msg = new MessageBoxForm { CaptionOk = "Join now", CaptionCancel = "Join later" };
                    result = msg.ShowDialog();
                    msg.Dispose();
                    if (result == DialogResult.OK) {
                        OnClickBanner();
                    }
                }
            }
        }

        [Browsable(false)]
        public bool LikeUsClicked
        {
            get
            {
                if (DesignMode)
                {
                    return false;
                }
                bool v = false;
                using (RegistryKey reg = Registry.CurrentUser.OpenSubKey(registryPath))
                {
                    if (reg != null)
                    {
                        // Stored as DWORD 0 or 1; a missing value defaults to 0 and reads as
                        // false.
                        v = Convert.ToBoolean(reg.GetValue("bLikeUsClicked", Convert.ToInt32(false)));
                    }
                }
                return v;
            }
            private set
            {
                // Only true is ever written, so once set the flag cannot be cleared through this
                // setter.
                if (value)
                {
                    using (RegistryKey reg = Registry.CurrentUser.CreateSubKey(registryPath))
                    {
                        if (reg != null)
                        {
                            reg.SetValue("bLikeUsClicked", Convert.ToInt32(value), RegistryValueKind.DWord);
                        }
                    }
                }
            }
        }

        private void OnClickBanner()
        {
            if (DesignMode)
            {
                return;
            }
            // Stored before the browser launch. If Process.Start throws, the banner is still
            // hidden on the next start, but this instance stays visible and ObdelixBannerClick is not
            // raised.
            this.LikeUsClicked = true;
            Process.Start(GotoFacebook);

            // Reached only if the launch did not throw.
            this.Visible = false;
            this.ObdelixBannerClick();
        }

        /// <summary>
        /// Lets outside code record the click without opening the address or hiding this instance.
        /// </summary>
        public void SetBannerClicked()
        {
            this.LikeUsClicked = true;
        }

        /// <summary>
        /// Wired to both the control and the picture box, because the docked picture box covers the
        /// control and would otherwise take the clicks.
        /// </summary>
        private void bnrFacebook_Click(object sender, EventArgs e)
        {
            OnClickBanner();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The three-pixel top padding leaves a band of the dark blue BackColor showing above the
        /// picture.
        /// </summary>
        private void InitializeComponent()
        {
            this.pictureBox = new PictureBox();
            this.components = new Container();
            this.toolTip1 = new ToolTip(this.components);
            this.SuspendLayout();
            this.pictureBox.BackgroundImageLayout = ImageLayout.Center;
            this.pictureBox.Dock = DockStyle.Fill;
            this.pictureBox.Location = new Point(0, 3);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new Size(0, 0);
            this.pictureBox.TabIndex = 0;
            this.pictureBox.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBox, "Click to visit our Facebook page and like us \r\nto get access to our special offers\r\n ");
            this.pictureBox.Click += new EventHandler(this.bnrFacebook_Click);
            this.toolTip1.BackColor = Color.FromArgb(227, 239, 255);
            this.toolTip1.IsBalloon = true;
            this.AutoScaleDimensions = new SizeF(96f, 96f);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.FromArgb(35, 87, 140);
            this.Controls.Add(this.pictureBox);
            this.Cursor = Cursors.Hand;
            this.Name = "bnrFacebook";
            this.Padding = new Padding(0, 3, 0, 0);
            this.Size = new Size(0, 0);
            this.Click += new EventHandler(this.bnrFacebook_Click);
            this.ResumeLayout(false);
        }
    }
}
