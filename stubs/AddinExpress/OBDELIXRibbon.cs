// Stand-in for the add-in framework's ribbon and command-bar components (AddinExpress.MSO) that the Outlook stand-in renders and clicks.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AddinExpress.MSO
{
    /// <summary>
    /// Ribbon and command-bar components only hold properties and add themselves to the container
    /// they are given, which is where OBDELIXOutlookHost looks for tabs and command bars. Ribbon
    /// components and command-bar controls start out visible. OBDELIXRibbons is a set of flags, so
    /// one tab can sit on several ribbons, and a tab matches a ribbon when their flags share a bit.
    /// The only behaviour is in DoClick, which passes the click to OBDELIXAddinModule.Fire.
    /// </summary>
    [Flags]
    public enum OBDELIXRibbons { msrOutlookExplorer = 1, msrOutlookMailRead = 2, msrOutlookMailCompose = 4 }
    public enum OBDELIXRibbonXControlSize { Regular, Large }
    public enum OBDELIXMsoButtonState { msoButtonUp, msoButtonDown }
    public enum OBDELIXMsoButtonStyle { obdelixMsoButtonIcon, obdelixMsoButtonIconAndCaption }

    public delegate void OBDELIXRibbonOnAction_EventHandler(object sender, IRibbonControl control, bool pressed);
    public delegate void OBDELIXClick_EventHandler(object sender);

    public interface IRibbonControl
    {
        string Id { get; }
    }

    public abstract class OBDELIXRibbonComponent : Component, IRibbonControl
    {
        protected OBDELIXRibbonComponent(IContainer container)
        {
            if (container != null)
                container.Add(this);
            Visible = true;
        }
        public string Id { get; set; }
        public string Caption { get; set; }
        public OBDELIXRibbons Ribbons { get; set; }
        public bool Visible { get; set; }
        public bool Shared { get; set; }
        public Color ImageTransparentColor { get; set; }
    }

    public class OBDELIXRibbonTab : OBDELIXRibbonComponent
    {
        public OBDELIXRibbonTab(IContainer container) : base(container) { }
        public List<OBDELIXRibbonGroup> Controls { get; } = new List<OBDELIXRibbonGroup>();
    }

    public class OBDELIXRibbonGroup : OBDELIXRibbonComponent
    {
        public OBDELIXRibbonGroup(IContainer container) : base(container) { }
        public List<OBDELIXRibbonButton> Controls { get; } = new List<OBDELIXRibbonButton>();
    }

    public class OBDELIXRibbonButton : OBDELIXRibbonComponent
    {
        public OBDELIXRibbonButton(IContainer container) : base(container) { }
        public OBDELIXRibbonXControlSize Size { get; set; }
        public string ScreenTip { get; set; }
        public string SuperTip { get; set; }
        public string Description { get; set; }
        public Image Glyph { get; set; }
        public bool ToggleButton { get; set; }
        public bool Pressed { get; set; }
        public event OBDELIXRibbonOnAction_EventHandler OnClick;

        // A click as the ribbon makes it: a toggle button flips Pressed first and passes the new state.
        public void DoClick()
        {
            if (ToggleButton)
                Pressed = !Pressed;
            OBDELIXAddinModule.Fire(OnClick, this, this, Pressed);
        }
    }

    public class OBDELIXRibbonContextMenu : OBDELIXRibbonComponent
    {
        public OBDELIXRibbonContextMenu(IContainer container) : base(container) { }
    }

    public abstract class OBDELIXCommandBar : Component
    {
        protected OBDELIXCommandBar(IContainer container)
        {
            if (container != null)
                container.Add(this);
        }
        public string CommandBarName { get; set; }
        public string CommandBarTag { get; set; }
        public bool Temporary { get; set; }
        public int UpdateCounter { get; set; }
        public bool UseForRibbon { get; set; }
        public List<OBDELIXCommandBarControl> Controls { get; } = new List<OBDELIXCommandBarControl>();
    }

    public class OBDELIXOlExplorerMainMenu : OBDELIXCommandBar
    {
        public OBDELIXOlExplorerMainMenu(IContainer container) : base(container) { }
    }

    public class OBDELIXOlExplorerCommandBar : OBDELIXCommandBar
    {
        public OBDELIXOlExplorerCommandBar(IContainer container) : base(container) { }
    }

    public abstract class OBDELIXCommandBarControl : Component
    {
        protected OBDELIXCommandBarControl(IContainer container)
        {
            if (container != null)
                container.Add(this);
            Visible = true;
        }
        public int Id { get; set; }
        public string Caption { get; set; }
        public string ControlTag { get; set; }
        public object Tag { get; set; }
        public bool Temporary { get; set; }
        public int UpdateCounter { get; set; }
        public bool BeginGroup { get; set; }
        public bool Visible { get; set; }
    }

    public class OBDELIXCommandBarPopup : OBDELIXCommandBarControl
    {
        public OBDELIXCommandBarPopup(IContainer container) : base(container) { }
        public List<OBDELIXCommandBarControl> Controls { get; } = new List<OBDELIXCommandBarControl>();
    }

    public class OBDELIXCommandBarButton : OBDELIXCommandBarControl
    {
        public OBDELIXCommandBarButton(IContainer container) : base(container) { }
        public ImageList ImageList { get; set; }
        public int Image { get; set; }
        public Color ImageTransparentColor { get; set; }
        public OBDELIXMsoButtonStyle Style { get; set; }
        public OBDELIXMsoButtonState State { get; set; }
        public event OBDELIXClick_EventHandler Click;

        public void DoClick()
        {
            OBDELIXAddinModule.Fire(Click, this);
        }
    }
}
