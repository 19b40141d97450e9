// Stand-in for the DevExpress XtraBars toolbar the add-in uses: a bar manager whose bar shows its item links as buttons in a stand-alone dock control (a ToolStrip).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars
{
    /// <summary>
    /// Shows a bar's items as ToolStripButtons inside a StandaloneBarDockControl:
    /// BarManager.EndInit links every item to the manager and copies each bar's LinksPersistInfo
    /// buttons into its dock control, after which a button click raises the item's ItemClick and
    /// then the manager's.
    /// </summary>
    public enum BarItemVisibility { Always, Never }

    public enum BarDockStyle { None, Standalone }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item)
        {
            Item = item;
        }

        public BarItem Item { get; private set; }
    }

    /// <summary>A bar command; its button shows the caption (or the glyph when there is one) and the hint.</summary>
    public class BarItem
    {
        internal readonly ToolStripButton Button = new ToolStripButton();
        internal BarManager Manager;
        private BarItemVisibility visibility;

        public BarItem()
        {
            Button.Click += (s, e) =>
            {
                ItemClickEventArgs args = new ItemClickEventArgs(this);
                if (ItemClick != null)
                    ItemClick(this, args);
                if (Manager != null)
                    Manager.RaiseItemClick(args);
            };
        }

        public event ItemClickEventHandler ItemClick;

        public int Id { get; set; }

        public string Name
        {
            get { return Button.Name; }
            set { Button.Name = value; }
        }

        public string Caption
        {
            get { return Button.Text; }
            set { Button.Text = value; }
        }

        public string Hint
        {
            get { return Button.ToolTipText; }
            set { Button.ToolTipText = value; }
        }

        public Image Glyph
        {
            get { return Button.Image; }
            set
            {
                Button.Image = value;
                Button.DisplayStyle = value == null ? ToolStripItemDisplayStyle.ImageAndText : ToolStripItemDisplayStyle.Image;
            }
        }

        /// <summary>Never hides the item's button.</summary>
        public BarItemVisibility Visibility
        {
            get { return visibility; }
            set { visibility = value; Button.Visible = value != BarItemVisibility.Never; }
        }
    }

    public class BarButtonItem : BarItem
    {
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item)
        {
            Item = item;
        }

        public BarItem Item { get; private set; }
    }

    public class BarItems : List<BarItem>
    {
        public BarItem this[string name]
        {
            get { return Find(item => item.Name == name); }
        }
    }

    public class OptionsBar
    {
        public bool AllowQuickCustomization { get; set; }
        public bool DisableClose { get; set; }
        public bool DisableCustomization { get; set; }
        public bool DrawDragBorder { get; set; }
        public bool MultiLine { get; set; }
        public bool UseWholeRow { get; set; }
    }

    public class Bar
    {
        public Bar()
        {
            LinksPersistInfo = new List<LinkPersistInfo>();
            OptionsBar = new OptionsBar();
        }

        public string BarName { get; set; }
        public string Text { get; set; }
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarDockStyle DockStyle { get; set; }
        public Point FloatLocation { get; set; }
        public List<LinkPersistInfo> LinksPersistInfo { get; private set; }
        public OptionsBar OptionsBar { get; private set; }
        public StandaloneBarDockControl StandaloneBarDockControl { get; set; }
    }

    public class BarDockControl : Panel
    {
    }

    /// <summary>Dock control placed on the form by hand; it shows a bar's item links as tool strip buttons.</summary>
    public class StandaloneBarDockControl : ToolStrip
    {
        public StandaloneBarDockControl()
        {
            Appearance = new AppearanceObject(this);
            Dock = DockStyle.None;
            GripStyle = ToolStripGripStyle.Hidden;
        }

        public AppearanceObject Appearance { get; private set; }
    }

    public class PropertiesBar
    {
        public Size DefaultGlyphSize { get; set; }
        public Size DefaultLargeGlyphSize { get; set; }
        public bool ScaleIcons { get; set; }
    }

    public class BarAndDockingController : Component, ISupportInitialize
    {
        public BarAndDockingController(IContainer container)
        {
            container.Add(this);
            PropertiesBar = new PropertiesBar { DefaultGlyphSize = new Size(16, 16) };
        }

        public PropertiesBar PropertiesBar { get; private set; }

        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>Holds the bars and items; EndInit puts each bar's item links into its dock control.</summary>
    public class BarManager : Component, ISupportInitialize
    {
        public BarManager(IContainer container)
        {
            container.Add(this);
            Bars = new List<Bar>();
            DockControls = new List<Control>();
            Items = new BarItems();
        }

        public event ItemClickEventHandler ItemClick;

        public bool AllowCustomization { get; set; }
        public bool AllowMoveBarOnToolbar { get; set; }
        public bool AllowQuickCustomization { get; set; }
        public List<Bar> Bars { get; private set; }
        public BarAndDockingController Controller { get; set; }
        public List<Control> DockControls { get; private set; }
        public Control Form { get; set; }
        public BarItems Items { get; private set; }
        public int MaxItemId { get; set; }

        internal void RaiseItemClick(ItemClickEventArgs e)
        {
            if (ItemClick != null)
                ItemClick(this, e);
        }

        public void BeginInit() { }

        /// <summary>
        /// Only this call wires items and fills dock controls, so in this stub an item or link
        /// added afterwards gets no button and raises no manager ItemClick, unlike DevExpress,
        /// whose manager handles items added at any time; a bar without a StandaloneBarDockControl
        /// is never shown, and its dock and float settings are ignored.
        /// </summary>
        public void EndInit()
        {
            foreach (BarItem item in Items)
                item.Manager = this;
            foreach (Bar bar in Bars)
            {
                StandaloneBarDockControl dock = bar.StandaloneBarDockControl;
                if (dock == null)
                    continue;
                // Only DefaultGlyphSize is used; ScaleIcons and DefaultLargeGlyphSize are stored
                // but ignored here, while DevExpress uses them to size icons.
                if (Controller != null)
                    dock.ImageScalingSize = Controller.PropertiesBar.DefaultGlyphSize;
                dock.Items.Clear();
                foreach (LinkPersistInfo link in bar.LinksPersistInfo)
                    dock.Items.Add(link.Item.Button);
            }
        }
    }
}
