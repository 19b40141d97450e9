/*
 * Restyles an existing wizard form and its pages by reaching into fields that the form is expected
 * to declare, such as pcMain, pnlNavigation, the navigation buttons, pnlMainLeft and
 * addinBarManager, read by name through reflection. ApplyWizardAppearance is the entry point: it
 * styles every tab page, then every TreeList found anywhere under the form, then the navigation
 * panel, which in turn styles the optional bar manager. Separator lines are added as one-pixel
 * LabelControls colored from the current skin's text border. Each line gets a fixed name and is
 * only created if no child with that name exists yet. MetroSkin holds the colors and the icon
 * resource names; the outer class maps the same ImageIndex values to a second set of resource
 * names.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

using DevExpress.LookAndFeel;
using DevExpress.Skins;

using DevExpress.XtraTreeList;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using DevExpress.XtraBars;

namespace AddinExpress.AddIns.Common.OL
{
    /// <summary>
    /// Static container for wizard skinning; its only state is read-only colors and name tables, so
    /// nothing here depends on call order beyond what each method reads from the form.
    /// </summary>
    public static class obdelixSkinOL
    {
        /// <summary>
        /// Colors, icon names and methods for the green-and-white look, applied to a live form
        /// instance.
        /// </summary>
        public static class MetroSkin
        {
            public static readonly Color LeftPanelColor = Color.FromArgb(33, 115, 70);
            public static readonly Color PanelBackColor = Color.White;
            public static readonly Color TreelistFocusedCellBackColor = Color.FromArgb(160, 214, 184);
            public static readonly Color TreelistFocusedRowBackColor = Color.FromArgb(160, 214, 184);
            public static readonly Color TreelistSelectedRowBackColor = Color.FromArgb(211, 240, 224);
            /// <summary>
            /// Shares the selected-row color, so a selected node keeps the same background when the
            /// tree list loses focus.
            /// </summary>
            public static readonly Color TreelistHideSelectionRowBackColor = TreelistSelectedRowBackColor;
            /// <summary>
            /// Maps each ImageIndex to a resource name in the templates resource set; GetImage
            /// below looks values up here.
            /// </summary>
            internal static readonly Dictionary<obdelixSkinOL.ImageIndex, string> imageNames = new Dictionary<obdelixSkinOL.ImageIndex, string>
            {
                { ImageIndex.WizardSupportButton, "m_support_ico_w" },
                { ImageIndex.WizardAboutButton, "m_about_ico_w" },
                { ImageIndex.WizardHelpButton, "m_help_ico_w" },
                { ImageIndex.WizardRegButton, "m_key_ico" },
                { ImageIndex.WizardSettingsButton, "m_setting_ico" }
            };

            /// <summary>
            /// separatorLineLeft and separatorLineWidth set the x position and width of every
            /// separator line this call creates: the title bottom line on each page and the top
            /// line of the navigation panel.
            /// </summary>
            public static void ApplyWizardAppearance(Form wizardForm, int separatorLineLeft, int separatorLineWidth)
            {
                // add-in wizard page control
                var wizardTabControl = wizardForm.GetType().InvokeMember("pcMain", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetField, null, wizardForm, null) as XtraTabControl;
                // InvokeMember with GetField reads the named instance field whether public or not;
                // a missing field throws, and a field of another type becomes null through "as",
                // which fails here when TabPages is read.
                foreach (XtraTabPage page in wizardTabControl.TabPages)
                {
                    // Each page is styled by naming convention, so pages whose children do not
                    // follow the "ts" plus name pattern are left untouched.
                    ApplyWizardPageAppearance(page, separatorLineLeft, separatorLineWidth);
                }
                // treelist (FindControlByType)
                var treelists = FindChildControlsByType<TreeList>(wizardForm);
                // The search covers all nested children, so tree lists inside panels on any page
                // are restyled too, not only direct children of the form.
                foreach (var item in treelists)
                {
                    ApplyTreelistAppearance(item);
                }
                // navigation panel
                ApplyWizardNavigationPanelApperance(wizardForm, separatorLineLeft, separatorLineWidth);
            }

            /// <summary>
            /// Expects pnlNavigation, pnlMainLeft and all five buttons btnBack, btnNext, btnCancel,
            /// btnFinish and btnStop to exist with the cast types; any of them missing ends in an
            /// exception. Only addinBarManager may be absent.
            /// </summary>
            public static void ApplyWizardNavigationPanelApperance(Form wizardForm, int separatorLineLeft, int separatorLineWidth)
            {
                // navigation panel
                var navigationPanel = wizardForm.GetType().InvokeMember("pnlNavigation", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetField, null, wizardForm, null) as Panel;
                // Clearing the background image lets the plain color show instead of any image set
                // in the designer.
                navigationPanel.BackColor = PanelBackColor;
                navigationPanel.BackgroundImage = null;
                // navigation buttons
                var btnBack = wizardForm.GetType().InvokeMember("btnBack", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetField, null, wizardForm, null) as SimpleButton;
                // Finish shares Next's slot and Stop shares Cancel's slot below, so all five
                // buttons are read before any of them is moved.
                var btnNext = wizardForm.GetType().InvokeMember("btnNext", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetField, null, wizardForm, null) as SimpleButton;
                var btnCancel = wizardForm.GetType().InvokeMember("btnCancel", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetField, null, wizardForm, null) as SimpleButton;
                var btnFinish = wizardForm.GetType().InvokeMember("btnFinish", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetField, null, wizardForm, null) as SimpleButton;
                var btnStop = wizardForm.GetType().InvokeMember("btnStop", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetField, null, wizardForm, null) as SimpleButton;
                // x offset
                int offset = 8;
                // set x offset position for wizard navigation buttons
                btnBack.Location = new Point(btnNext.Left - btnBack.Width - 4 - offset, btnBack.Top);
                // Back is placed from Next's old Left before Next moves, and both shift by the
                // same 8 pixels, so they keep a 4 pixel gap. Example: Next.Left 300, Back.Width 75
                // gives Back.Left 300-75-4-8 = 213, its right edge at 288, and Next moves to 292.
                // The shift is relative, so each extra call moves the buttons another 8 pixels to
                // the left.
                Point location = btnNext.Location;
                btnNext.Location = new Point(location.X - offset, location.Y);
                // Finish is given exactly Next's new position, so the two sit on top of each
                // other.
                btnFinish.Location = btnNext.Location;
                location = btnCancel.Location;
                btnCancel.Location = new Point(location.X - offset, location.Y);
                // Stop likewise takes Cancel's new position.
                btnStop.Location = btnCancel.Location;
                // package top line
                var c = getChildByName(navigationPanel, "NavigationPanelTopLine") as LabelControl;
                // package top line
                if (c == null)
                {
                    // The line color comes from the skin that is active when this runs; a later
                    // skin change does not recolor a line that has already been created.
                    var skin = CommonSkins.GetSkin(UserLookAndFeel.Default);
                    var skinTextBorder = skin[CommonSkins.SkinTextBorder];
                    // Border.All is the border color of the text editor element, so the separator
                    // matches editor borders.
                    var borderColor = skinTextBorder.Border.All;
                    // The lookup by name just above makes this block run only once per panel, so
                    // repeated calls do not stack duplicate lines.
                    c = new LabelControl();
                    c.Name = "NavigationPanelTopLine";
                    c.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
                    // AutoSizeMode None is needed for the fixed 1 pixel height set below to hold;
                    // an auto-sized label would size itself to its text.
                    c.AutoSizeMode = LabelAutoSizeMode.None;
                    c.BackColor = borderColor;
                    c.Location = new Point(separatorLineLeft, 0);
                    c.Size = new Size(separatorLineWidth,1);
                    // Anchoring left and right makes the line stretch as the panel widens, keeping
                    // its right margin.
                    c.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                    c.Visible = true;
                    navigationPanel.Controls.Add(c);
                    // BringToFront puts the line above sibling controls that overlap the top edge
                    // of the panel.
                    c.BringToFront();
                }

                var pnlMainLeft = wizardForm.GetType().InvokeMember("pnlMainLeft", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetField, null, wizardForm, null) as PanelControl;
                // This panel is not re-created, so the color stays only as long as the form
                // instance does.
                pnlMainLeft.BackColor = LeftPanelColor;

                // add-in bar manager (Glyph assignment for buttons)
                BarManager barManager = null;
                // This field is read inside try/catch, so a form without a bar manager still gets
                // the rest of the styling.
                try
                {
                    barManager = wizardForm.GetType().InvokeMember("addinBarManager", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetField, null, wizardForm, null) as BarManager;
                }
                catch (Exception)
                {
                    // A null here makes the bar manager step a no-op.
                    barManager = null;
                }
                // Glyphs are assigned last, after all panel and button changes.
                ApplyWizardBarManagerApperance(barManager);
            }

            /// <summary>
            /// Sets toolbar icons by item name; a null manager is skipped silently.
            /// </summary>
            public static void ApplyWizardBarManagerApperance(BarManager barManager)
            {
                if (barManager != null)
                {
                    // Items is indexed by item name, so the manager must contain items named
                    // btnSupport, btnAbout, btnHelp, btnReg and btnOptions.
                    barManager.Items["btnSupport"].Glyph = DPIImages.Mail;
                    barManager.Items["btnAbout"].Glyph = DPIImages.Info;
                    barManager.Items["btnHelp"].Glyph = DPIImages.Help;
                    barManager.Items["btnReg"].Glyph = DPIImages.Key;
                    barManager.Items["btnOptions"].Glyph = DPIImages.Options;
                }
            }

            /// <summary>
            /// The page's Name must start with a two-character prefix. The rest of the name is the
            /// stem for its child names, for example a page named "tsWelcome" has the stem
            /// "Welcome" and is searched for "WelcomeMainPanel", "WelcomeTitlePanel",
            /// "WelcomeTitleBottomLine" and "WelcomeTitleImage".
            /// </summary>
            public static void ApplyWizardPageAppearance(Control wizardPage, int separatorLineLeft, int separatorLineWidth)
            {
                string tsPrefix = "ts";
                // Substring throws if the name is shorter than the prefix; the two characters are
                // dropped without checking that they really are "ts".
                string tsName = wizardPage.Name.Substring(tsPrefix.Length);
                // page main panel
                Control pageMainPanel = getChildByName(wizardPage, tsName + "MainPanel");
                // page title panel
                Control pageTitlePanel = getChildByName(wizardPage, tsName + "TitlePanel");
                // clear page background color
                if (pageMainPanel != null)
                {
                    // Only direct children of the page are searched, so a main panel nested deeper
                    // is not found and keeps its color.
                    pageMainPanel.BackColor = PanelBackColor;
                }
                // process page title panel
                if (pageTitlePanel != null)
                {
                    pageTitlePanel.BackColor = PanelBackColor;
                    pageTitlePanel.BackgroundImage = null;
                    //page title bottom line
                    string bottomLineName = tsName + "TitleBottomLine";
                    // Searched inside the title panel, the place where it was added, so a second
                    // call finds the existing line and adds nothing.
                    var pageTitleBottomLine = getChildByName(pageTitlePanel, bottomLineName) as LabelControl;
                    if (pageTitleBottomLine == null)
                    {
                        var skin = CommonSkins.GetSkin(UserLookAndFeel.Default);
                        var skinTextBorder = skin[CommonSkins.SkinTextBorder];
                        var borderColor = skinTextBorder.Border.All;
                        pageTitleBottomLine = new LabelControl();
                        pageTitleBottomLine.Name = bottomLineName;
                        pageTitleBottomLine.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
                        pageTitleBottomLine.AutoSizeMode = LabelAutoSizeMode.None;
                        pageTitleBottomLine.BackColor = borderColor;
                        // Height - 1 puts the one-pixel line on the bottom row of the title panel,
                        // and the bottom anchor keeps it there when the panel is resized.
                        pageTitleBottomLine.Location = new Point(separatorLineLeft, pageTitlePanel.Height - 1);
                        pageTitleBottomLine.Size = new Size(separatorLineWidth, 1);
                        pageTitleBottomLine.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                        pageTitleBottomLine.Visible = true;
                        pageTitlePanel.Controls.Add(pageTitleBottomLine);
                        pageTitleBottomLine.BringToFront();
                    }
                    // page title image
                    Control pageTitleImage = getChildByName(pageTitlePanel, tsName + "TitleImage");
                    if (pageTitleImage != null)
                    {
                        // Hidden rather than removed, so the control and any references to it stay
                        // valid.
                        pageTitleImage.Visible = false; // let it be
                    }
                }
            }


            /// <summary>
            /// Marked obsolete: unlike the overload above, it ends with no try/catch, so a form
            /// without addinBarManager throws at the end. It also moves only the Back button.
            /// </summary>
            [Obsolete("Use the method ApplyWizardAppearance(Form wizardForm, Point separatorLineLocation, Size separatorLineSize)")]
            public static void ApplyWizardAppearance(Form wizardForm)
            {
                // add-in wizard page control
                var wizardTabControl = wizardForm.GetType().InvokeMember("pcMain", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetField, null, wizardForm, null) as XtraTabControl;
                foreach (XtraTabPage page in wizardTabControl.TabPages)
                {
                    // Calls the page overload that uses a fixed left edge of 13 and a width from
                    // the panel size.
                    ApplyWizardPageAppearance(page);
                }
                // treelist (FindControlByType)
                var treelists = FindChildControlsByType<TreeList>(wizardForm);
                foreach (var item in treelists)
                {
                    ApplyTreelistAppearance(item);
                }

                // navigation panel
                var navigationPanel = wizardForm.GetType().InvokeMember("pnlNavigation", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetField, null, wizardForm, null) as Panel;
                // Same navigation panel treatment as the newer method, but inlined here.
                navigationPanel.BackColor = PanelBackColor;
                navigationPanel.BackgroundImage = null;
                // navigation buttons
                var btnBack = wizardForm.GetType().InvokeMember("btnBack", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetField, null, wizardForm, null) as SimpleButton;
                var btnNext = wizardForm.GetType().InvokeMember("btnNext", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetField, null, wizardForm, null) as SimpleButton;
                // Only three buttons are read; Finish and Stop are not moved by this variant.
                var btnCancel = wizardForm.GetType().InvokeMember("btnCancel", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetField, null, wizardForm, null) as SimpleButton;
                // set x offset position for wizard navigation buttons
                btnBack.Location = new Point(btnNext.Left - btnBack.Width - 4, btnBack.Top);
                // package top line
                var c = getChildByName(navigationPanel, "NavigationPanelTopLine") as LabelControl;
                // package top line
                if (c == null)
                {
                    var skin = CommonSkins.GetSkin(UserLookAndFeel.Default);
                    var skinTextBorder = skin[CommonSkins.SkinTextBorder];
                    var borderColor = skinTextBorder.Border.All;
                    c = new LabelControl();
                    c.Name = "NavigationPanelTopLine";
                    c.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
                    c.AutoSizeMode = LabelAutoSizeMode.None;
                    c.BackColor = borderColor;
                    // The line starts at a fixed x of 13 instead of a caller-supplied value.
                    c.Location = new Point(13, 0);
                    // The width runs to Cancel's right edge, for example Cancel.Right 480 gives a
                    // width of 480 - 13 = 467.
                    c.Size = new Size(btnCancel.Right - c.Left, 1);
                    c.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                    c.Visible = true;
                    navigationPanel.Controls.Add(c);
                    c.BringToFront();
                }
                var pnlMainLeft = wizardForm.GetType().InvokeMember("pnlMainLeft", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetField, null, wizardForm, null) as PanelControl;
                pnlMainLeft.BackColor = LeftPanelColor;
                // add-in bar manager (Glyph assignment for buttons)
                var barManager = wizardForm.GetType().InvokeMember("addinBarManager", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetField, null, wizardForm, null) as BarManager;
                // Without the null check of the newer path, a missing bar manager throws here.
                barManager.Items["btnSupport"].Glyph = DPIImages.Mail;
                barManager.Items["btnAbout"].Glyph = DPIImages.Info;
                barManager.Items["btnHelp"].Glyph = DPIImages.Help;
                barManager.Items["btnReg"].Glyph = DPIImages.Key;
                barManager.Items["btnOptions"].Glyph = DPIImages.Options;
            }

            /// <summary>
            /// Marked obsolete; the same steps as the newer page overload except for how the title
            /// line is sized.
            /// </summary>
            [Obsolete("Use the method ApplyWizardPageAppearance(Control wizardPage, Point separatorLineLocation, Size separatorLineSize)")]
            public static void ApplyWizardPageAppearance(Control wizardPage)
            {
                string tsPrefix = "ts";
                // Same stem rule as the newer overload: the first two characters of the name are
                // dropped.
                string tsName = wizardPage.Name.Substring(tsPrefix.Length);
                // page main panel
                Control pageMainPanel = getChildByName(wizardPage, tsName + "MainPanel");
                // page title panel
                Control pageTitlePanel = getChildByName(wizardPage, tsName + "TitlePanel");
                // clear page background color
                if (pageMainPanel != null)
                {
                    pageMainPanel.BackColor = PanelBackColor;
                }
                // process page title panel
                if (pageTitlePanel != null)
                {
                    pageTitlePanel.BackColor = PanelBackColor;
                    pageTitlePanel.BackgroundImage = null;
                    // page title bottom line
                    string bottomLineName = tsName + "TitleBottomLine";
                    var pageTitleBottomLine = getChildByName(pageTitlePanel, bottomLineName) as LabelControl;
                    if (pageTitleBottomLine == null)
                    {
                        var skin = CommonSkins.GetSkin(UserLookAndFeel.Default);
                        var skinTextBorder = skin[CommonSkins.SkinTextBorder];
                        var borderColor = skinTextBorder.Border.All;
                        pageTitleBottomLine = new LabelControl();
                        pageTitleBottomLine.Name = bottomLineName;
                        pageTitleBottomLine.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
                        pageTitleBottomLine.AutoSizeMode = LabelAutoSizeMode.None;
                        pageTitleBottomLine.BackColor = borderColor;
                        // Fixed left edge of 13 on the bottom row of the title panel.
                        pageTitleBottomLine.Location = new Point(13, pageTitlePanel.Height - 1);
                        // Width is Width - 13 + 1, so for a 500 pixel panel the line is 488 wide
                        // and ends at x 501, one pixel past the panel's right edge.
                        pageTitleBottomLine.Size = new Size(pageTitlePanel.Width - pageTitleBottomLine.Left + 1, 1);
                        pageTitleBottomLine.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                        pageTitleBottomLine.Visible = true;
                        pageTitlePanel.Controls.Add(pageTitleBottomLine);
                        pageTitleBottomLine.BringToFront();
                    }
                    // page title image
                    Control pageTitleImage = getChildByName(pageTitlePanel, tsName + "TitleImage");
                    if (pageTitleImage != null)
                    {
                        pageTitleImage.Visible = false; // let it be
                    }
                }
            }
            
            /// <summary>
            /// Finds a direct child by Name through ControlCollection.IndexOfKey, which matches
            /// names without regard to case and returns -1 when none matches, including for a null
            /// or empty key; that -1 becomes a null result.
            /// </summary>
            private static Control getChildByName(Control control, string childControlname)
            {
                Control result = null;
                int controlIndex = control.Controls.IndexOfKey(childControlname);
                if (controlIndex >= 0)
                {
                    // Indexing by position after IndexOfKey returns the first child with that name
                    // if several share it.
                    result = control.Controls[controlIndex];
                }
                return result;
            }

            /// <summary>
            /// Overrides only background colors; each ForeColor is set to Color.Empty so the text
            /// color falls back to the skin's default.
            /// </summary>
            public static void ApplyTreelistAppearance(TreeList treelist)
            {
                treelist.Appearance.FocusedCell.BackColor = TreelistFocusedCellBackColor;
                treelist.Appearance.FocusedCell.ForeColor = Color.Empty;
                treelist.Appearance.FocusedRow.BackColor = TreelistFocusedRowBackColor;
                treelist.Appearance.FocusedRow.ForeColor = Color.Empty;
                treelist.Appearance.HideSelectionRow.BackColor = TreelistHideSelectionRowBackColor;
                treelist.Appearance.HideSelectionRow.ForeColor = Color.Empty;
                treelist.Appearance.SelectedRow.BackColor = TreelistSelectedRowBackColor;
                treelist.Appearance.SelectedRow.ForeColor = Color.Empty;
            }

            /// <summary>
            /// The dictionary indexer throws KeyNotFoundException for a value with no entry, such
            /// as a cast 0; a mapped name missing from the resources gives null from GetObject.
            /// </summary>
            public static object GetImage(ImageIndex imageIndex)
            {
                return global::AddIns.Templates.Properties.Resources.ResourceManager.GetObject(MetroSkin.imageNames[imageIndex]);
            }

            /// <summary>
            /// Iterative depth-first search using an explicit stack, so deep control trees cannot
            /// overflow the call stack. The root itself is never tested, only its descendants.
            /// </summary>
            private static List<T> FindChildControlsByType<T>(Control control) where T : Control
            {
                System.Collections.Generic.Stack<Control> stack = new System.Collections.Generic.Stack<Control>();
                var result = new List<T>();
                Control current = null;
                stack.Push(control);
                while (stack.Count > 0)
                {
                    current = stack.Pop();
                    foreach (Control item in current.Controls)
                    {
                        // A matching control is still pushed if it has children, so matches nested
                        // inside other matches are found as well.
                        if (item is T)
                        {
                            result.Add(item as T);
                        }
                        // Controls without children are never pushed, which saves a pass over an
                        // empty collection.
                        if (item.HasChildren)
                        {
                            stack.Push(item);
                        }
                    }
                }
                // The order follows the stack: siblings are listed in collection order, but later
                // siblings' subtrees are searched before earlier ones. The result is empty if
                // nothing matches.
                return result;
            }
        }

        /// <summary>
        /// Values start at 1, so default(ImageIndex), which is 0, has no entry in either name
        /// table.
        /// </summary>
        public enum ImageIndex
        {
            // Wizard images
            WizardSupportButton = 1,
            WizardAboutButton = 2,
            WizardHelpButton = 3,
            WizardRegButton = 4,
            WizardSettingsButton = 5
        }

        /// <summary>
        /// Icon names for the non-Metro look, keyed by the same ImageIndex values as
        /// MetroSkin.imageNames.
        /// </summary>
        private static readonly Dictionary<obdelixSkinOL.ImageIndex, string> defaultImageNames = new Dictionary<obdelixSkinOL.ImageIndex, string>
        {
            { ImageIndex.WizardSupportButton, "ico_support" },
            { ImageIndex.WizardAboutButton, "ico_about" },
            { ImageIndex.WizardHelpButton, "ico_help" },
            { ImageIndex.WizardRegButton, "key" },
            { ImageIndex.WizardSettingsButton, "ico_options" }
        };

        /// <summary>
        /// Uses the same resource manager as MetroSkin.GetImage, but with its own name table.
        /// </summary>
        public static object GetImage(ImageIndex imageIndex)
        {
            // The default (non-Metro) icons; KeyNotFoundException for unmapped values.
            return global::AddIns.Templates.Properties.Resources.ResourceManager.GetObject(defaultImageNames[imageIndex]);
        }
    }
}
