// Stand-in for the part Outlook's add-in loader plays towards the add-in framework: the Outlook stand-in host drives the module, its events and pane forms through this class.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AddinExpress.OL;

namespace AddinExpress.MSO
{
    /// <summary>
    /// Keeps a static list of open explorer and inspector windows, one entry per window object,
    /// where adding an object again replaces its old entry, and tracks the active window. Connect
    /// must come first, since it creates and starts the module. Opening a window applies the
    /// matching forms-manager items to it. The first read or compose inspector after Connect raises
    /// RibbonBeforeCreate once for that ribbon. The other calls pass on to every events component
    /// in the module's container. ItemSend reports whether any handler set Cancel. Quit does
    /// nothing when no module is connected; otherwise it tears everything down and clears Module.
    /// </summary>
    public static class OBDELIXOutlookHost
    {
        internal class Window
        {
            public object Obj; public Form Form; public Control Region; public bool Inspector;
        }

        private static readonly List<Window> windows = new List<Window>();
        private static readonly List<string> ribbonsCreated = new List<string>();
        internal static object ActiveWindow;

        public static OBDELIXAddinModule Module { get; private set; }

        public static OBDELIXAddinModule Connect(Type moduleType, object application, int hostMajorVersion,
                                                 string profileName, OfficeColorScheme scheme)
        {
            OBDELIXAddinModule module = (OBDELIXAddinModule)Activator.CreateInstance(moduleType);
            Module = module;
            ribbonsCreated.Clear();
            ribbonsCreated.Add("Microsoft.Outlook.Explorer");
            module.Start(application, hostMajorVersion, profileName, scheme);
            return module;
        }

        public static void ExplorerOpened(object explorer, Form window, Control paneRegion)
        {
            Add(explorer, window, paneRegion, false);
            foreach (OBDELIXOlFormsCollectionItem item in Items(true))
                if (item.ExplorerLayout != OBDELIXOlExplorerLayout.Unknown)
                    item.ApplyTo(explorer);
        }

        public static void InspectorOpened(object inspector, Form window, Control paneRegion, bool composing, string folderName)
        {
            Add(inspector, window, paneRegion, true);
            string ribbon = composing ? "Microsoft.Outlook.Mail.Compose" : "Microsoft.Outlook.Mail.Read";
            if (Module != null && !ribbonsCreated.Contains(ribbon))
            {
                ribbonsCreated.Add(ribbon);
                Module.RibbonBeforeCreate(ribbon);
            }
            OBDELIXOlInspectorMode mode = composing ? OBDELIXOlInspectorMode.Composing : OBDELIXOlInspectorMode.Reading;
            foreach (OBDELIXOlFormsCollectionItem item in Items(true))
                if (item.InspectorLayout != OBDELIXOlInspectorLayout.Unknown && (item.InspectorMode & mode) != 0)
                    item.ApplyTo(inspector);
            InspectorActivated(inspector, folderName);
        }

        public static void InspectorClosed(object inspector)
        {
            foreach (OBDELIXOlFormsCollectionItem item in Items(false))
                item.RemoveForm(inspector);
            windows.RemoveAll(w => w.Obj == inspector);
            if (ActiveWindow == inspector)
                ActiveWindow = windows.Where(w => !w.Inspector).Select(w => w.Obj).FirstOrDefault();
        }

        public static void InspectorActivated(object inspector, string folderName)
        {
            ActiveWindow = inspector;
            foreach (OBDELIXOutlookAppEvents e in AppEvents())
                e.RaiseInspectorActivate(inspector, folderName);
        }

        public static void ExplorerActivated(object explorer)
        {
            ActiveWindow = explorer;
        }

        public static void SelectionChanged(object explorer)
        {
            foreach (OBDELIXOutlookAppEvents e in AppEvents())
                e.RaiseSelectionChange(explorer);
        }

        public static void Reply(object item, object response, bool replyAll)
        {
            foreach (OBDELIXOutlookAppEvents e in AppEvents())
                e.RaiseReply(item, response, replyAll);
        }

        public static bool ItemSend(object item)
        {
            OBDELIXOlItemSendEventArgs args = new OBDELIXOlItemSendEventArgs(item);
            foreach (OBDELIXOutlookAppEvents e in AppEvents())
                e.RaiseItemSend(args);
            return args.Cancel;
        }

        public static void InlineResponse(object explorer, object item)
        {
            foreach (OBDELIXOutlookAppEvents e in AppEvents())
                e.RaiseInlineResponse(explorer, item);
        }

        public static void InlineResponseClose(object explorer)
        {
            foreach (OBDELIXOutlookAppEvents e in AppEvents())
                e.RaiseInlineResponseClose(explorer);
        }

        public static void ColorSchemeChanged(OfficeColorScheme scheme)
        {
            if (Module != null)
                Module.ColorSchemeChanged(scheme);
        }

        public static void Quit()
        {
            if (Module == null)
                return;
            foreach (OBDELIXOutlookAppEvents e in AppEvents())
                e.RaiseQuit();
            if (!(Module.OutlookShutdownBehavior == OutlookShutdownBehavior.Dependently && Module.HostMajorVersion >= 14))
                Module.Shutdown();
            foreach (OBDELIXOlFormsManager manager in OBDELIXOlFormsManager.All.ToArray())
                manager.Dispose();
            Module.Stop();
            windows.Clear();
            ActiveWindow = null;
            Module = null;
        }

        public static IList<OBDELIXRibbonTab> RibbonTabs(OBDELIXRibbons ribbon)
        {
            return Components<OBDELIXRibbonTab>().Where(t => (t.Ribbons & ribbon) != 0).ToList();
        }

        public static IList<OBDELIXCommandBar> CommandBars()
        {
            return Components<OBDELIXCommandBar>().ToList();
        }

        internal static Window Find(object obj)
        {
            return obj == null ? null : windows.Find(w => w.Obj == obj);
        }

        private static void Add(object obj, Form form, Control region, bool inspector)
        {
            windows.RemoveAll(w => w.Obj == obj);
            windows.Add(new Window { Obj = obj, Form = form, Region = region, Inspector = inspector });
            ActiveWindow = obj;
        }

        private static IEnumerable<OBDELIXOlFormsCollectionItem> Items(bool hookedOnly)
        {
            return OBDELIXOlFormsManager.All.Where(m => !hookedOnly || m.Hooked).SelectMany(m => m.Items).ToArray();
        }

        private static IEnumerable<T> Components<T>()
        {
            if (Module == null || Module.GetContainer() == null)
                return new T[0];
            return Module.GetContainer().Components.OfType<T>().ToArray();
        }

        private static IEnumerable<OBDELIXOutlookAppEvents> AppEvents()
        {
            return Components<OBDELIXOutlookAppEvents>();
        }
    }
}
