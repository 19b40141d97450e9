/*
 * Base control for option dialogs: a content panel fills the control and a bottom panel holds a
 * border line, the Ok and Cancel buttons and a command bar that is created later. On Load a
 * short-lived background thread waits 50 ms and posts a private window message to the control's
 * own handle. WndProc receives it on the UI thread and calls GetCommandBar, which builds the bar
 * once, wires its buttons, places it, refreshes the Activate state and realigns the buttons. Each
 * command bar click goes to a subscribed Obdelix* event if there is one; the built-in behaviour,
 * driven by ThreadInfoProperties, runs only when nobody subscribed. The Show* properties cache
 * their values until the bar exists and then act on the bar directly.
 */
using System;

namespace AddinExpress.AddIns.Templates
{
    /// <summary>
    /// Base control for option dialogs: a content panel above a bottom panel with the Ok/Cancel buttons and the command bar
    /// </summary>
    public class OptionsTemplate : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// WM_USER (0x0400) plus 7; ids from WM_USER upward are free for private use, so this
        /// posted message is not confused with system messages.
        /// </summary>
        private const int WM_USERCOMMAND = 0x0400 + 7;

        private System.ComponentModel.IContainer components = null;
        public DevExpress.XtraEditors.PanelControl innerPanel;
        public DevExpress.XtraEditors.SimpleButton btnCancel;
        public DevExpress.XtraEditors.SimpleButton btnOk;
        public System.Windows.Forms.Panel panelControl;
        private AddinExpress.AddIns.Templates.CustomControls.LineControl lineBorder;
        /// <summary>
        /// The default About, Support and Activate handlers build an ObdelixThreadInfo from this
        /// object, and Help and Activate also read its members directly, so it has to be set before
        /// the command bar buttons are clicked.
        /// </summary>
        public AddinExpress.AddIns.Common.ObdelixThreadInfoProperties ThreadInfoProperties;
        /// <summary>
        /// Stays null until GetCommandBar first runs, which is why every Show* property checks it
        /// for null.
        /// </summary>
        internal pnlCommandBar bar;

        /// <summary>
        /// Given in logical pixels and scaled to the current DPI once, in the constructor;
        /// GetCommandBar and onSizeChanged use both values to place the border line and the
        /// buttons.
        /// </summary>
        private int defaultRightIndent = 18;
        private int defaultControlPadding = 6;

        public OptionsTemplate()
        {

            InitializeComponent();

            // Replaces the Inherit mode set in InitializeComponent, so WinForms does not rescale
            // the control; only the two spacing values below are scaled by hand.
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;

            // These fields are readonly, so they can only be assigned here, after
            // InitializeComponent has created the buttons.
            ButtonCancel = btnCancel;
            ButtonOK = btnOk;

            defaultRightIndent = AddinExpress.AddIns.Common.DPIUtils.GetSizeFromDpiInt(defaultRightIndent);
            defaultControlPadding = AddinExpress.AddIns.Common.DPIUtils.GetSizeFromDpiInt(defaultControlPadding);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The bottom panel is added after the inner panel, so it sits further back in z-order and
        /// docks first; the inner panel, which is docked Fill, then takes the remaining height. The
        /// designer positions match the layout formula in onSizeChanged at a width of 356.
        /// </summary>
        private void InitializeComponent()
        {
            this.innerPanel = new DevExpress.XtraEditors.PanelControl();
            this.panelControl = new System.Windows.Forms.Panel();
            this.lineBorder = new AddinExpress.AddIns.Templates.CustomControls.LineControl();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.innerPanel)).BeginInit();
            this.panelControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // innerPanel
            // 
            this.innerPanel.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.innerPanel.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.innerPanel.Appearance.Options.UseBackColor = true;
            this.innerPanel.Appearance.Options.UseFont = true;
            this.innerPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.innerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.innerPanel.Location = new System.Drawing.Point(0, 0);
            this.innerPanel.Name = "innerPanel";
            this.innerPanel.Size = new System.Drawing.Size(356, 99);
            this.innerPanel.TabIndex = 4;
            // 
            // panelControl
            // 
            this.panelControl.BackColor = System.Drawing.Color.Transparent;
            this.panelControl.Controls.Add(this.lineBorder);
            this.panelControl.Controls.Add(this.btnCancel);
            this.panelControl.Controls.Add(this.btnOk);
            this.panelControl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.panelControl.Location = new System.Drawing.Point(0, 99);
            this.panelControl.Name = "panelControl";
            this.panelControl.Size = new System.Drawing.Size(356, 51);
            this.panelControl.TabIndex = 5;
            // 
            // lineBorder
            // 
            this.lineBorder.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
            this.lineBorder.LineColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
            this.lineBorder.Location = new System.Drawing.Point(6, 1);
            this.lineBorder.Name = "lineBorder";
            this.lineBorder.Size = new System.Drawing.Size(344, 1);
            this.lineBorder.TabIndex = 11;
            this.lineBorder.TabStop = false;
            // 
            // btnCancel
            // 
            this.btnCancel.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.btnCancel.Appearance.Options.UseFont = true;
            this.btnCancel.AutoWidthInLayoutControl = true;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(260, 16);
            this.btnCancel.LookAndFeel.SkinName = "White_buttons";
            this.btnCancel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnCancel.MinimumSize = new System.Drawing.Size(78, 24);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(78, 24);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.onCancelClicked);
            // 
            // btnOk
            // 
            this.btnOk.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.btnOk.Appearance.Options.UseFont = true;
            this.btnOk.AutoWidthInLayoutControl = true;
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(176, 16);
            this.btnOk.MinimumSize = new System.Drawing.Size(78, 24);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(78, 24);
            this.btnOk.TabIndex = 9;
            this.btnOk.Text = "Ok";
            this.btnOk.Click += new System.EventHandler(this.onOkClicked);
            // 
            // OptionsTemplate
            // 
            this.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Appearance.Options.UseBackColor = true;
            this.Appearance.Options.UseFont = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.innerPanel);
            this.Controls.Add(this.panelControl);
            this.MinimumSize = new System.Drawing.Size(250, 150);
            this.Name = "OptionsTemplate";
            this.Size = new System.Drawing.Size(356, 150);
            this.Load += new System.EventHandler(this.onOptionsTemplateLoad);
            this.SizeChanged += new System.EventHandler(this.onSizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.innerPanel)).EndInit();
            this.panelControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Content serialization lets the designer save the child controls that derived dialogs
        /// place inside the panel.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public DevExpress.XtraEditors.PanelControl InnerPanel
        {
            get { return innerPanel; }
            set { innerPanel = value; }
        }

        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public System.Windows.Forms.Panel BottomPanel
        {
            get { return panelControl; }
            set { panelControl = value; }
        }

        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        public bool EnableOkButton
        {
            get { return btnOk.Enabled; }
            set { btnOk.Enabled = value; }
        }

        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        public string TextOkButton
        {
            get { return btnOk.Text; }
            set
            {
                btnOk.Text = value;
                // Keeps the gap to Cancel fixed while Ok is resized to fit its text. Example:
                // Cancel.Left is 260 and Ok.Right is 254, so the gap is 6; a best width of 100
                // gives Ok.X = 260 - 6 - 100 = 154. The height is left unchanged.
                int space = btnCancel.Left - btnOk.Right;
                System.Drawing.Size size = btnOk.CalcBestSize();
                btnOk.Size = new System.Drawing.Size(size.Width, btnOk.Height);

                btnOk.Location = new System.Drawing.Point(btnCancel.Left - space - btnOk.Size.Width, btnOk.Location.Y);
            }
        }

        /// <summary>
        /// Called when the Ok button is clicked
        /// </summary>
        public event ClickEventHandler ObdelixOkClick;

        /// <summary>
        ///  Called when the Cancel button is clicked
        /// </summary>
        public event ClickEventHandler ObdelixCancelClick;

        /// <summary>
        /// Called when the command bar About button is clicked
        /// </summary>
        public event ClickEventHandler ObdelixAboutClick;

        /// <summary>
        /// Called when the command bar Help button is clicked
        /// </summary>
        public event ClickEventHandler ObdelixHelpClick;

        /// <summary>
        /// Called when the command bar Support button is clicked
        /// </summary>
        public event ClickEventHandler ObdelixSupportClick;

        /// <summary>
        /// Called when the command bar Options button is clicked
        /// </summary>
        public event ClickEventHandler ObdelixOptionsClick;

        /// <summary>
        /// Called when the command bar Activate button is clicked
        /// </summary>
        public event ClickEventHandler ObdelixActivateClick;

        /// <summary>
        /// These hold the values returned by the Show* properties while bar is null, and the
        /// setters keep them current afterwards; the Options button starts hidden.
        /// </summary>
        internal DevExpress.XtraBars.BarItemVisibility showOptionsButton = DevExpress.XtraBars.BarItemVisibility.Never;
        internal DevExpress.XtraBars.BarItemVisibility showHelpButton = DevExpress.XtraBars.BarItemVisibility.Always;
        internal DevExpress.XtraBars.BarItemVisibility showActivateButton = DevExpress.XtraBars.BarItemVisibility.Always;
        internal bool showBarMenu = true;

        /// <summary>
        /// Read-only aliases of btnOk and btnCancel, set once in the constructor.
        /// </summary>
        public readonly DevExpress.XtraEditors.SimpleButton ButtonOK;
        public readonly DevExpress.XtraEditors.SimpleButton ButtonCancel;
        
        public delegate void ClickEventHandler(object sender, EventArgs e);
        
        /// <summary>
        /// Confirms the user's selection
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void onOkClicked(object sender, EventArgs e)
        {

            //Handle OBDELIX* event handlers
            if (ObdelixOkClick != null)
            {
                // Raised in addition to the button's DialogResult, which is set in
                // InitializeComponent.
                ObdelixOkClick(sender, e);
            }
        }

        /// <summary>
        /// Cancels the user's selection
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void onCancelClicked(object sender, EventArgs e)
        {

            //Handle OBDELIX* event handlers
            if (ObdelixCancelClick != null)
            {
                ObdelixCancelClick(sender, e);
            }
        }

        /// <summary>
        ///  Command bar About button handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void onAboutClicked(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // A subscriber fully replaces the built-in About behaviour.
            if (ObdelixAboutClick != null)
            {
                ObdelixAboutClick(sender, e);
                return;
            }

            using (AddinExpress.AddIns.Common.ObdelixThreadInfo info = new AddinExpress.AddIns.Common.ObdelixThreadInfo(ThreadInfoProperties))
            {
                // If the About form returns Abort, the hosting form is closed; any other result
                // refreshes the Activate button.
                if (info.ShowAboutForm(false) == System.Windows.Forms.DialogResult.Abort)
                {
                    // Walks up the parents because this control is usually nested inside a form;
                    // nothing is closed when no Form ancestor exists.
                    var parFrm = getParentForm(this);
                    if (parFrm != null)
                    {
                        parFrm.Close();
                    }
                }
                else
                {
                    UpdateState(info);
                }
            }
        }

        /// <summary>
        /// Command bar Help button handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void onHelpClicked(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (ObdelixHelpClick != null)
            {
                ObdelixHelpClick(sender, e);
                return;
            }

            // With no subscriber, opens the help file named in ThreadInfoProperties.
            AddinExpress.AddIns.Common.obdelixHtmlHelp.ShowHelp(ThreadInfoProperties.HelpFilename);
        }

        /// <summary>
        /// Command bar Support button handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void onSupportClicked(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (ObdelixSupportClick != null)
            {
                ObdelixSupportClick(sender, e);
                return;
            }

            using(AddinExpress.AddIns.Common.ObdelixThreadInfo info = new AddinExpress.AddIns.Common.ObdelixThreadInfo(ThreadInfoProperties))
            {
                // Passes the string returned by GenerateSupportMail to the shell.
                System.Diagnostics.Process.Start(info.GenerateSupportMail());
            }
        }

        /// <summary>
        /// Command bar Options button handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void onOptionsClicked(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // With no subscriber this button does nothing.
            if (ObdelixOptionsClick != null)
            {
                ObdelixOptionsClick(sender, e);
                return;
            }

        }

        /// <summary>
        /// Command bar Activate button handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void onActivateClicked(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (ObdelixActivateClick != null)
            {
                ObdelixActivateClick(sender, e);
                return;
            }

            using (AddinExpress.AddIns.Common.ObdelixThreadInfo info = new AddinExpress.AddIns.Common.ObdelixThreadInfo(ThreadInfoProperties))
            {
                // The first argument is the collection name when one is set, otherwise the product
                // name; the last argument is the literal "Excel".
                info.Method2(
                  string.IsNullOrEmpty(this.ThreadInfoProperties.ProductCollectionName) ?
                    this.ThreadInfoProperties.ProductName :
                    this.ThreadInfoProperties.ProductCollectionName,
                  this.ThreadInfoProperties.HelpFilename,
                  "Excel"
                  );
                // Refreshes the bar afterwards so the Activate button reflects the state after the
                // call.
                UpdateState(info);
            }
        }

        /// <summary>
        /// Captured on the UI thread in onOptionsTemplateLoad because the background thread must
        /// not read Control.Handle across threads.
        /// </summary>
        private System.IntPtr thisHandle = IntPtr.Zero;

        /// <summary>
        /// Sent as WParam with WM_USERCOMMAND to say which deferred action to run.
        /// </summary>
        private enum AsyncCommand
        {
            acInitCommandBar = 102,
        }

        protected override void WndProc(ref System.Windows.Forms.Message msg)
        {
            int msgid = msg.Msg;
            // Only the private message with a matching WParam triggers bar creation; every
            // message, this one included, still goes on to base.WndProc.
            if (msgid == WM_USERCOMMAND)
            {
                if (msg.WParam == (System.IntPtr)(int)AsyncCommand.acInitCommandBar)
                {
                    GetCommandBar(showBarMenu);
                }
            }
            base.WndProc(ref msg);
        }

        /// <summary>
        /// Creates the bar and wires its handlers only on the first call, so the handlers are never
        /// attached twice. When show is false the bar is still created and returned but is not
        /// placed in the bottom panel.
        /// </summary>
        internal pnlCommandBar GetCommandBar(bool show)
        {
            if (bar == null)
            {
                bar = new pnlCommandBar(this);
                bar.btnAbout.ItemClick += this.onAboutClicked;
                bar.btnHelp.ItemClick += this.onHelpClicked;
                bar.btnSupport.ItemClick += this.onSupportClicked;
                bar.btnOptions.ItemClick += this.onOptionsClicked;
                bar.btnReg.ItemClick += this.onActivateClicked;
            }
            if (show)
            {
                this.panelControl.Controls.Add(bar);
                // Centres the bar vertically with integer division: a panel height of 51 and a bar
                // height of 24 give 25 - 12 = 13, plus the scaled offset of 1; X is the scaled
                // padding of 6.
                bar.Location = new System.Drawing.Point(
                    AddinExpress.AddIns.Common.DPIUtils.GetSizeFromDpiInt(6),
                    AddinExpress.AddIns.Common.DPIUtils.GetSizeFromDpiInt(1) + Convert.ToInt32((this.panelControl.Height / 2) - (bar.Height / 2))
                );
            }
            // UpdateState needs bar to be non-null, which the code above guarantees; without
            // ThreadInfoProperties the state refresh is skipped.
            if (ThreadInfoProperties != null)
            {
                using (AddinExpress.AddIns.Common.ObdelixThreadInfo info = new AddinExpress.AddIns.Common.ObdelixThreadInfo(ThreadInfoProperties))
                {
                    UpdateState(info);
                }
            }

            // Repeats the onSizeChanged layout because the width may have changed between Load and
            // the moment the posted message is handled.
            lineBorder.Width = this.Width - defaultControlPadding * 2;
            btnCancel.Location = new System.Drawing.Point(this.Width - defaultRightIndent - btnCancel.Width, btnCancel.Location.Y);
            btnOk.Location = new System.Drawing.Point(this.Width - defaultRightIndent - defaultControlPadding - btnCancel.Width - btnOk.Width, btnOk.Location.Y);

            return this.bar;
        }

        private void onOptionsTemplateLoad(object sender, EventArgs e)
        {
            //On Load raise an event to set the commandbar if it is
            //done the set size would be wrong: 184 then always
            thisHandle = this.Handle;
            // PostMessage only queues the message, so GetCommandBar runs later on the UI thread
            // that owns the handle, not on this worker thread.
            new System.Threading.Thread(new System.Threading.ThreadStart(() =>
            {
                System.Threading.Thread.Sleep(50);
                AddinExpress.AddIns.Common.Windows.WinAPI.PostMessage(thisHandle, WM_USERCOMMAND, (System.IntPtr)(int)AsyncCommand.acInitCommandBar, System.IntPtr.Zero);
            })).Start();
        }

        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        public bool ShowBarMenu
        {
            // Once the bar exists, the live bar visibility is returned. Setting false before the
            // init message arrives also stops GetCommandBar from adding the bar to the panel.
            get { return bar != null ? bar.Visible : showBarMenu; }
            set
            {
                showBarMenu = value;
                if (bar != null) bar.Visible = value;
            }
        }

        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        public DevExpress.XtraBars.BarItemVisibility ShowOptionsButton
        {
            // Same caching pattern as ShowBarMenu, applied to the Options button's visibility.
            get { return bar != null ? bar.btnOptions.Visibility : showOptionsButton; }
            set
            {
                showOptionsButton = value;
                if (bar != null) bar.btnOptions.Visibility = value;
            }
        }

        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        public DevExpress.XtraBars.BarItemVisibility ShowHelpButton
        {
            get { return bar != null ? bar.btnHelp.Visibility : showHelpButton; }
            set
            {
                showHelpButton = value;
                if (bar != null) bar.btnHelp.Visibility = value;
            }
        }

        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        public DevExpress.XtraBars.BarItemVisibility ShowActivateButton
        {
            get { return bar != null ? bar.btnReg.Visibility : showActivateButton; }
            set
            {
                showActivateButton = value;
                if (bar != null) bar.btnReg.Visibility = value;
            }
        }

        /// <summary>
        /// Hides Activate only when the version is both registered and activated; bar must already
        /// exist, because bar.UpdateState is called without a null check.
        /// </summary>
        internal void UpdateState(AddinExpress.AddIns.Common.ObdelixThreadInfo info)
        {
            if (info.RegisteredVersion && info.ActivatedVersion)
            {
                ShowActivateButton = DevExpress.XtraBars.BarItemVisibility.Never;
            }
            else
            {
                ShowActivateButton = DevExpress.XtraBars.BarItemVisibility.Always;
            }

            bar.UpdateState();
        }

        /// <summary>
        /// Returns the control itself if it is a Form, otherwise searches recursively up the Parent
        /// chain; returns null when no ancestor is a Form.
        /// </summary>
        private System.Windows.Forms.Form getParentForm(System.Windows.Forms.Control fromControl)
        {
            if (fromControl as System.Windows.Forms.Form != null)
            {
                return fromControl as System.Windows.Forms.Form;
            }
            else if (fromControl.Parent != null)
            {
                return getParentForm(fromControl.Parent);
            }
            else
                return null;
        }

        /// <summary>
        /// Keeps the buttons right-aligned and the line full-width. Example at width 356 with
        /// unscaled spacing: line = 356 - 12 = 344, Cancel.X = 356 - 18 - 78 = 260, and Ok.X = 356
        /// - 18 - 6 - 78 - 78 = 176.
        /// </summary>
        private void onSizeChanged(object sender, EventArgs e)
        {
            lineBorder.Width = this.Width - defaultControlPadding * 2;
            btnCancel.Location = new System.Drawing.Point(this.Width - defaultRightIndent - btnCancel.Width, btnCancel.Location.Y);
            btnOk.Location = new System.Drawing.Point(this.Width - defaultRightIndent - defaultControlPadding - btnCancel.Width - btnOk.Width, btnOk.Location.Y);
        }
    }

}
