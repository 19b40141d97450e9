// Stand-in for the add-in framework's Outlook pane forms (AddinExpress.OL): the pane form, the forms manager and its items, one form per explorer/inspector window.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AddinExpress.MSO;

namespace AddinExpress.OL
{
    /// <summary>
    /// Each of these enums has only one or two members in this stub, whereas the framework's
    /// versions offer further visual styles, caching strategies, item types, layouts, modes,
    /// borders and splitter behaviors.
    /// </summary>
    public enum OBDELIXOlVisualStyle { xoVSOfficeXP }
    public enum OBDELIXOlCachingStrategy { StayInMemory }
    [Flags] public enum OBDELIXOlInspectorItemTypes { MailItems = 1 }
    [Flags] public enum OBDELIXOlExplorerItemTypes { MailItems = 1 }
    public enum OBDELIXOlInspectorLayout { Unknown, ExtendedForm_Horizontal }
    public enum OBDELIXOlExplorerLayout { Unknown, RightPane }
    [Flags] public enum OBDELIXOlInspectorMode { Reading = 1, Composing = 2 }
    public enum OBDELIXRegionBorderStyle { Sunken }
    public enum OBDELIXOlSplitterBehavior { Horizontal }

    public class ErrorEventArgs : EventArgs
    {
        public ErrorEventArgs(Exception exception) { Exception = exception; }
        public Exception Exception { get; private set; }
        public bool Handled { get; set; }
    }

    public class OBDELIXOlForm : Form
    {
        public delegate void BeforeFormShow_EventHandler();
        public delegate void AfterFormShow_EventHandler();

        public event BeforeFormShow_EventHandler OBDELIXBeforeFormShow;
        public event AfterFormShow_EventHandler OBDELIXAfterFormShow;

        internal OBDELIXOlFormsCollectionItem Item;
        private bool shown, showing, hideRequested, relocateManually;
        private int appliedDPI = 96;

        public object ExplorerObj { get; internal set; }
        public object InspectorObj { get; internal set; }
        public int DPI { get; private set; } = 96;
        public float DPIFactor { get; private set; } = 1f;

        // True for the form of the window that is active in the host.
        public bool Active
        {
            get { return OBDELIXOutlookHost.ActiveWindow != null && OBDELIXOutlookHost.ActiveWindow == (ExplorerObj ?? InspectorObj); }
        }

        protected virtual void OnADXDPIChanged(int dpi, float dpiFactor)
        {
            DPI = dpi;
            DPIFactor = dpiFactor;
            if (!relocateManually)
                ResetDPI(dpi, dpiFactor);
        }

        internal void ApplyDPI(int dpi)
        {
            if (dpi != DPI)
                OnADXDPIChanged(dpi, dpi / 96f);
        }

        // Scales the child controls from the DPI they were laid out for to the given one.
        protected void ResetDPI(int dpi, float dpiFactor)
        {
            float ratio = (float)dpi / appliedDPI;
            appliedDPI = dpi;
            if (ratio != 1f)
                foreach (Control c in Controls)
                    c.Scale(new SizeF(ratio, ratio));
        }

        // The form sizes and places its controls itself when the DPI changes (it calls ResetDPI).
        protected void RelocateDPIManually(bool location, bool size)
        {
            relocateManually = location || size;
        }

        // Showing a pane raises OBDELIXBeforeFormShow (whose handler may hide it again) and, once shown, OBDELIXAfterFormShow.
        protected override void SetVisibleCore(bool value)
        {
            if (!value || showing || shown || (ExplorerObj == null && InspectorObj == null))
            {
                shown = value;
                base.SetVisibleCore(value);
                return;
            }
            showing = true;
            hideRequested = false;
            try { Raise(OBDELIXBeforeFormShow); }
            finally { showing = false; }
            if (hideRequested)
                return;
            shown = true;
            base.SetVisibleCore(true);
            Raise(OBDELIXAfterFormShow);
        }

        // A handler of OBDELIXBeforeFormShow that hides the form keeps it hidden.
        public new void Hide()
        {
            if (showing)
                hideRequested = true;
            base.Hide();
        }

        private void Raise(Delegate handlers)
        {
            if (handlers == null)
                return;
            try { handlers.DynamicInvoke(); }
            catch (TargetInvocationException ex)
            {
                if (Item != null && Item.Owner != null)
                    Item.Owner.ReportError(ex.InnerException);
                else
                    OBDELIXAddinModule.ReportError(ex);
            }
        }
    }

    public class OBDELIXOlFormsCollection : IEnumerable<OBDELIXOlFormsCollectionItem>
    {
        private readonly List<OBDELIXOlFormsCollectionItem> items = new List<OBDELIXOlFormsCollectionItem>();
        private readonly OBDELIXOlFormsManager owner;
        internal OBDELIXOlFormsCollection(OBDELIXOlFormsManager owner) { this.owner = owner; }

        public OBDELIXOlFormsCollectionItem Add(OBDELIXOlFormsCollectionItem item)
        {
            item.Owner = owner;
            items.Add(item);
            return item;
        }

        public IEnumerator<OBDELIXOlFormsCollectionItem> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
    }

    public class OBDELIXOlFormsManager : Component
    {
        public delegate void Error_EventHandler(object sender, ErrorEventArgs args);

        internal static readonly List<OBDELIXOlFormsManager> All = new List<OBDELIXOlFormsManager>();

        private OBDELIXAddinModule owner;
        private object outlookHook;
        private int currentViewID;

        public OBDELIXOlFormsManager(IContainer container)
        {
            if (container != null)
                container.Add(this);
            Items = new OBDELIXOlFormsCollection(this);
            All.Add(this);
        }

        public OBDELIXOlFormsCollection Items { get; private set; }
        public OBDELIXOlVisualStyle VisualStyle { get; set; }
        public event Error_EventHandler OnError;

        // Set once the manager follows the host's windows (DoAddinInitialize).
        private object OutlookHook { get { return outlookHook; } }
        internal bool Hooked { get { return outlookHook != null; } }

        public void SetOwner(OBDELIXAddinModule module)
        {
            owner = module;
            module.AddinInitialize += DoAddinInitialize;
        }

        private void DoAddinInitialize(object sender, EventArgs e)
        {
            outlookHook = owner ?? OBDELIXAddinModule.CurrentInstance;
        }

        private void DeleteAllForms()
        {
            foreach (OBDELIXOlFormsCollectionItem item in Items)
                item.DeleteForms();
        }

        internal void ReportError(Exception ex)
        {
            ErrorEventArgs args = new ErrorEventArgs(ex);
            try
            {
                if (OnError != null)
                    OnError(this, args);
            }
            catch (Exception) { }
            if (!args.Handled)
                OBDELIXAddinModule.ReportError(ex);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                DeleteAllForms();
                All.Remove(this);
                outlookHook = null;
            }
            base.Dispose(disposing);
        }
    }

    public class OBDELIXOlFormsCollectionItem : Component
    {
        private string formClassName;
        private readonly List<OBDELIXOlForm> forms = new List<OBDELIXOlForm>();
        internal OBDELIXOlFormsManager Owner;

        public OBDELIXOlFormsCollectionItem(IContainer container)
        {
            if (container != null)
                container.Add(this);
        }

        public string FormClassName { get { return formClassName; } set { formClassName = value; } }
        /// <summary>
        /// This stub only stores the caching, item type, layout, mode, region, splitter and
        /// background settings and acts on none of them; the framework uses them to decide which
        /// explorer and inspector windows get a form, when, and where it is docked.
        /// </summary>
        public OBDELIXOlCachingStrategy Cached { get; set; }
        public OBDELIXOlInspectorItemTypes InspectorItemTypes { get; set; }
        public OBDELIXOlInspectorLayout InspectorLayout { get; set; }
        public OBDELIXOlInspectorMode InspectorMode { get; set; }
        public OBDELIXOlExplorerItemTypes ExplorerItemTypes { get; set; }
        public OBDELIXOlExplorerLayout ExplorerLayout { get; set; }
        public bool IsHiddenStateAllowed { get; set; }
        public bool IsMinimizedStateAllowed { get; set; }
        public OBDELIXRegionBorderStyle RegionBorder { get; set; }
        public OBDELIXOlSplitterBehavior Splitter { get; set; }
        public bool UseOfficeThemeForBackground { get; set; }

        public int FormInstanceCount { get { return forms.Count; } }

        public OBDELIXOlForm FormInstances(int index)
        {
            return index >= 0 && index < forms.Count ? forms[index] : null;
        }

        public OBDELIXOlForm GetForm(object explorerOrInspector)
        {
            return explorerOrInspector == null ? null : forms.Find(f => (f.ExplorerObj ?? f.InspectorObj) == explorerOrInspector);
        }

        // Creates, docks and shows this item's form in the (registered) window, unless it has one already.
        public void ApplyTo(object explorerOrInspector)
        {
            // In this stub a form appears only when ApplyTo is called for a window that
            // OBDELIXOutlookHost.Find knows; the framework creates and shows forms by itself as
            // matching Outlook windows open.
            OBDELIXOutlookHost.Window w = OBDELIXOutlookHost.Find(explorerOrInspector);
            if (w == null || GetForm(explorerOrInspector) != null)
                return;
            try
            {
                Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(formClassName ?? "")).FirstOrDefault(t => t != null);
                OBDELIXOlForm form = (OBDELIXOlForm)Activator.CreateInstance(type);
                form.Item = this;
                if (w.Inspector)
                    form.InspectorObj = w.Obj;
                else
                    form.ExplorerObj = w.Obj;
                form.TopLevel = false;
                form.FormBorderStyle = FormBorderStyle.None;
                form.Dock = DockStyle.Fill;
                if (w.Region != null)
                {
                    w.Region.Controls.Add(form);
                    using (Graphics g = w.Region.CreateGraphics())
                        form.ApplyDPI((int)g.DpiX);
                }
                forms.Add(form);
                form.Show();
            }
            catch (Exception ex)
            {
                Exception e = ex is TargetInvocationException ? ex.InnerException : ex;
                if (Owner != null)
                    Owner.ReportError(e);
                else
                    OBDELIXAddinModule.ReportError(e);
            }
        }

        internal void RemoveForm(object explorerOrInspector)
        {
            OBDELIXOlForm form = GetForm(explorerOrInspector);
            if (form == null)
                return;
            forms.Remove(form);
            form.Dispose();
        }

        internal void DeleteForms()
        {
            foreach (OBDELIXOlForm form in forms.ToArray())
                form.Dispose();
            forms.Clear();
        }
    }
}

namespace AddinExpress.OL.Data
{
    // Present so that the add-in's using directive resolves; the add-in uses nothing from it.
    internal static class Namespace { }
}

namespace AddinExpress.OL.Data.UI
{
    internal static class Namespace { }
}

namespace AddinExpress.Extensions
{
    internal static class Namespace { }
}
