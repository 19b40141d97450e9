/*
 * Builds a standalone DevExpress toolbar with About, Help, Support, Options and Activation buttons
 * for the owner object passed to the constructor. After the designer setup, UpdateState reads
 * three visibility properties from the owner by reflection. A skin is then applied, and the
 * captions and hints are replaced with localized text. The buttons are public fields so outside
 * code can reach them.
 */
namespace AddinExpress.AddIns.Templates
{
    using AddinExpress.MSO;
    using DevExpress.Skins;
    using DevExpress.XtraBars;
    using DevExpress.XtraEditors;
    using System.ComponentModel;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;

    public class pnlCommandBar : XtraUserControl
    {
        private object owner;
        private IContainer components;
        public BarManager addinBarManager;
        private Bar bar;
        public BarButtonItem btnAbout;
        public BarButtonItem btnHelp;
        public BarButtonItem btnSupport;
        public BarButtonItem btnOptions;
        public BarButtonItem btnReg;
        private StandaloneBarDockControl footerBarDockControl;
        private BarButtonItem barButtonItem5;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private BarAndDockingController barAndDockingController;

        public pnlCommandBar(object wizard)
        {
            SetStyle(ControlStyles.Selectable, false);
            TabStop = false;
            // The owner must be stored and InitializeComponent must run before UpdateState, which
            // reads the owner and writes to the buttons created there.
            this.owner = wizard;
            InitializeComponent();
            UpdateState();
            ApplyDefaultSkinStyle();
            applyLanguage();
        }

        private void applyLanguage()
        {
            // Runs after InitializeComponent, so these localized strings replace the designer's
            // captions and hints.
            bar.BarName = AddinExpress.AddIns.Templates.Localization.ui.barName;
            this.btnAbout.Caption = AddinExpress.AddIns.Templates.Localization.ui.barBtnAbout;
            this.btnAbout.Hint = AddinExpress.AddIns.Templates.Localization.ui.barBtnAboutHint;
            this.btnHelp.Caption = AddinExpress.AddIns.Templates.Localization.ui.barBtnHelp;
            this.btnHelp.Hint = AddinExpress.AddIns.Templates.Localization.ui.barBtnHelpHint;
            this.btnSupport.Caption = AddinExpress.AddIns.Templates.Localization.ui.barBtnSupport;
            this.btnSupport.Hint = AddinExpress.AddIns.Templates.Localization.ui.barBtnSupportHint;
            this.btnOptions.Caption = AddinExpress.AddIns.Templates.Localization.ui.barBtnOptions;
            this.btnOptions.Hint = AddinExpress.AddIns.Templates.Localization.ui.barBtnOptionsHint;
            this.btnReg.Caption = AddinExpress.AddIns.Templates.Localization.ui.barBtnReg;
            this.btnReg.Hint = AddinExpress.AddIns.Templates.Localization.ui.barBtnRegHint;
        }

        /// <summary>
        /// Each property is looked up by name on the owner's runtime type and must return a boxed
        /// BarItemVisibility. A missing property makes InvokeMember throw MissingMethodException,
        /// and any other type fails the cast. The method is public so the owner can refresh the
        /// visibility later.
        /// </summary>
        public void UpdateState()
        {
            this.btnReg.Visibility = (BarItemVisibility)this.owner.GetType().InvokeMember("ShowActivateButton", BindingFlags.GetProperty, null, this.owner, new object[0]);
            this.btnHelp.Visibility = (BarItemVisibility)this.owner.GetType().InvokeMember("ShowHelpButton", BindingFlags.GetProperty, null, this.owner, new object[0]);
            this.btnOptions.Visibility = (BarItemVisibility)this.owner.GetType().InvokeMember("ShowOptionsButton", BindingFlags.GetProperty, null, this.owner, new object[0]);
        }

        internal void ApplyDefaultSkinStyle()
        {
            this.ApplyMetroSkinStyle();
        }

        private void ApplyMetroSkinStyle()
        {
            // Styling is delegated to the shared skin helper, which receives the whole bar
            // manager.
            AddinExpress.AddIns.Common.OL.obdelixSkinOL.MetroSkin.ApplyWizardBarManagerApperance(this.addinBarManager);
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the bar manager and the docking controller, so disposing it releases
            // both.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The bar docks in footerBarDockControl with customization and closing disabled.
        /// barButtonItem5 is registered with the manager but not linked onto the bar, so it is not
        /// shown. btnOptions starts hidden until UpdateState sets its visibility from the owner.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager manager = new ComponentResourceManager(typeof(pnlCommandBar));
            this.addinBarManager = new BarManager(this.components);
            this.bar = new Bar();
            this.btnAbout = new BarButtonItem();
            this.btnHelp = new BarButtonItem();
            this.btnSupport = new BarButtonItem();
            this.btnOptions = new BarButtonItem();
            this.btnReg = new BarButtonItem();
            this.footerBarDockControl = new StandaloneBarDockControl();
            this.barAndDockingController = new BarAndDockingController(this.components);
            this.barDockControlBottom = new BarDockControl();
            this.barDockControlLeft = new BarDockControl();
            this.barDockControlRight = new BarDockControl();
            this.barButtonItem5 = new BarButtonItem();
            this.addinBarManager.BeginInit();
            this.barAndDockingController.BeginInit();
            base.SuspendLayout();
            this.addinBarManager.AllowCustomization = false;
            this.addinBarManager.AllowMoveBarOnToolbar = false;
            this.addinBarManager.AllowQuickCustomization = false;
            this.addinBarManager.Bars.AddRange(new Bar[] { this.bar });
            this.addinBarManager.Controller = this.barAndDockingController;
            this.addinBarManager.DockControls.Add(this.footerBarDockControl);
            this.addinBarManager.DockControls.Add(this.barDockControlBottom);
            this.addinBarManager.DockControls.Add(this.barDockControlLeft);
            this.addinBarManager.DockControls.Add(this.barDockControlRight);
            this.addinBarManager.Form = this;
            this.addinBarManager.Items.AddRange(new BarItem[] { this.btnHelp, this.btnAbout, this.btnSupport, this.btnOptions, this.barButtonItem5, this.btnReg });
            this.addinBarManager.MaxItemId = 9;
            this.bar.BarName = "Tools";
            this.bar.DockCol = 0;
            this.bar.DockRow = 0;
            this.bar.DockStyle = BarDockStyle.Standalone;
            this.bar.FloatLocation = new Point(0x15c, 0x15c);
            this.bar.LinksPersistInfo.AddRange(new LinkPersistInfo[] { new LinkPersistInfo(this.btnAbout), new LinkPersistInfo(this.btnHelp), new LinkPersistInfo(this.btnSupport), new LinkPersistInfo(this.btnOptions), new LinkPersistInfo(this.btnReg) });
            this.bar.OptionsBar.AllowQuickCustomization = false;
            this.bar.OptionsBar.DisableClose = true;
            this.bar.OptionsBar.DisableCustomization = true;
            this.bar.OptionsBar.DrawDragBorder = false;
            this.bar.OptionsBar.MultiLine = true;
            this.bar.OptionsBar.UseWholeRow = true;
            this.bar.StandaloneBarDockControl = this.footerBarDockControl;
            this.bar.Text = "Tools";
            this.btnAbout.Caption = "About";
            this.btnAbout.Glyph = (Image)manager.GetObject("btnAbout.Glyph");
            this.btnAbout.Hint = "See the add-in version details";
            this.btnAbout.Id = 3;
            this.btnAbout.Name = "btnAbout";
            this.btnHelp.Caption = "Help";
            this.btnHelp.Glyph = (Image)manager.GetObject("btnHelp.Glyph");
            this.btnHelp.Hint = "Open help file";
            this.btnHelp.Id = 2;
            this.btnHelp.Name = "btnHelp";
            this.btnSupport.Caption = "Support";
            this.btnSupport.Glyph = (Image)manager.GetObject("btnSupport.Glyph");
            this.btnSupport.Hint = "Write an email to support";
            this.btnSupport.Id = 4;
            this.btnSupport.Name = "btnSupport";
            this.btnOptions.Caption = "Options";
            this.btnOptions.Glyph = (Image)manager.GetObject("btnOptions.Glyph");
            this.btnOptions.Hint = "Change the add-in's settings";
            this.btnOptions.Id = 5;
            this.btnOptions.Name = "btnOptions";
            this.btnOptions.Visibility = BarItemVisibility.Never;
            this.btnReg.Caption = "Activation";
            this.btnReg.Glyph = (Image)manager.GetObject("btnReg.Glyph");
            this.btnReg.Hint = "Activate the add-in";
            this.btnReg.Id = 8;
            this.btnReg.Name = "btnReg";
            this.footerBarDockControl.Appearance.BackColor = Color.Transparent;
            this.footerBarDockControl.Appearance.Options.UseBackColor = true;
            this.footerBarDockControl.CausesValidation = false;
            this.footerBarDockControl.Location = new Point(6, 0);
            this.footerBarDockControl.MinimumSize = new Size(0x85, 0x19);
            this.footerBarDockControl.Name = "footerBarDockControl";
            this.footerBarDockControl.Size = new Size(0x9a, 0x19);
            this.footerBarDockControl.Text = "standaloneBarDockControl1";
            this.barAndDockingController.PropertiesBar.DefaultGlyphSize = new Size(0x10, 0x10);
            this.barAndDockingController.PropertiesBar.DefaultLargeGlyphSize = new Size(0x20, 0x20);
            this.barAndDockingController.PropertiesBar.ScaleIcons = false;
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = DockStyle.Bottom;
            this.barDockControlBottom.Location = new Point(0, 0x19);
            this.barDockControlBottom.Size = new Size(0xa0, 0);
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = DockStyle.Left;
            this.barDockControlLeft.Location = new Point(0, 0);
            this.barDockControlLeft.Size = new Size(0, 0x19);
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = DockStyle.Right;
            this.barDockControlRight.Location = new Point(0xa0, 0);
            this.barDockControlRight.Size = new Size(0, 0x19);
            this.barButtonItem5.Caption = "barButtonItem5";
            this.barButtonItem5.Id = 6;
            this.barButtonItem5.Name = "barButtonItem5";
            base.Appearance.BackColor = Color.Transparent;
            base.Appearance.Options.UseBackColor = true;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.footerBarDockControl);
            base.Controls.Add(this.barDockControlLeft);
            base.Controls.Add(this.barDockControlRight);
            base.Controls.Add(this.barDockControlBottom);
            base.Name = "pnlCommandBar";
            base.Size = new Size(0xa0, 0x19);
            this.addinBarManager.EndInit();
            this.barAndDockingController.EndInit();
            base.ResumeLayout(false);
        }
    }
}
