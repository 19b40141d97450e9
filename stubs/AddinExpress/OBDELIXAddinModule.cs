// Stand-in for the add-in framework's module (AddinExpress.MSO): life-cycle events, registration, host properties and the message sink.
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;

namespace AddinExpress.MSO
{
    /// <summary>
    /// This stub lists Outlook as its only host, unlike the framework's host enumeration, which
    /// also covers the other Office applications.
    /// </summary>
    public enum OBDELIXOfficeHostApp { ohaOutlook }
    public enum OfficeColorScheme { Colorful, White, DarkGray, Black }
    public enum OutlookShutdownBehavior { Dependently, Independently }

    public delegate void OBDELIXEvents_EventHandler(object sender, EventArgs e);
    public delegate void OBDELIXRibbonBeforeCreate_EventHandler(object sender, string ribbonId);
    public delegate void OBDELIXError_EventHandler(OBDELIXErrorEventArgs e);
    public delegate void OBDELIXOfficeColorSchemeChanged_EventHandler(object sender, OfficeColorScheme theme);
    public delegate void OBDELIXSendMessage_EventHandler(object sender, OBDELIXSendMessageEventArgs e);

    public class OBDELIXErrorEventArgs : EventArgs
    {
        public OBDELIXErrorEventArgs(Exception error) { OBDELIXError = error; }
        public Exception OBDELIXError { get; private set; }
        public bool Handled { get; set; }
    }

    public class OBDELIXSendMessageEventArgs : EventArgs
    {
        public OBDELIXSendMessageEventArgs(int message) { Message = message; }
        public int Message { get; private set; }
    }

    public class OBDELIXAddinModule : Component
    {
        private const string OutlookAddinsKey = @"Software\Microsoft\Office\Outlook\Addins\";
        private IContainer container;
        private Control sink;

        public static OBDELIXAddinModule CurrentInstance { get; private set; }

        public object HostApplication { get; private set; }
        public int HostMajorVersion { get; private set; }
        public string OutlookProfileName { get; private set; }
        public OfficeColorScheme OfficeColorScheme { get; private set; }
        public OutlookShutdownBehavior OutlookShutdownBehavior { get; set; }
        public bool RegisterForAllUsers { get; set; }
        public string AddinName { get; set; }
        public string Namespace { get; set; }
        public OBDELIXOfficeHostApp SupportedApps { get; set; }
        public bool HandleShortcuts { get; set; }

        // The add-in's own key under HKCU (HKLM when registered for all users).
        public string RegistryKey
        {
            get
            {
                return @"Software\" + (string.IsNullOrEmpty(Namespace) ? GetType().Namespace : Namespace) + @"\" +
                       (string.IsNullOrEmpty(AddinName) ? GetType().Name : AddinName);
            }
        }

        public event OBDELIXEvents_EventHandler AddinInitialize;
        public event OBDELIXEvents_EventHandler AddinStartupComplete;
        public event OBDELIXEvents_EventHandler AddinBeginShutdown;
        public event OBDELIXEvents_EventHandler AddinFinalize;
        public event OBDELIXRibbonBeforeCreate_EventHandler OnRibbonBeforeCreate;
        public event OBDELIXError_EventHandler OnError;
        public event OBDELIXOfficeColorSchemeChanged_EventHandler OfficeColorSchemeChanged;
        public event OBDELIXSendMessage_EventHandler OnSendMessage;

        public virtual IContainer GetContainer()
        {
            return container ?? (container = new Container());
        }

        // Removes the controls the add-in put on the command bars.
        public virtual void UninstallControls()
        {
            foreach (object bar in GetContainer().Components)
                if (bar is OBDELIXCommandBar)
                    ((OBDELIXCommandBar)bar).Controls.Clear();
        }

        // Creates the add-in's registry key and the Outlook add-in entry for its ProgId. The module is created to read
        // its name, namespace and RegisterForAllUsers (set in its constructor).
        public static void OBDELIXRegister(Type t)
        {
            // Registration here only creates the add-in's own key and the Outlook Addins entry
            // with FriendlyName and LoadBehavior 3; unlike the framework's registration, it
            // registers no COM server for the ProgId.
            using (OBDELIXAddinModule module = (OBDELIXAddinModule)Activator.CreateInstance(t))
            {
                RegistryKey root = module.RegisterForAllUsers ? Registry.LocalMachine : Registry.CurrentUser;
                root.CreateSubKey(module.RegistryKey).Close();
                using (RegistryKey key = root.CreateSubKey(OutlookAddinsKey + ProgId(t)))
                {
                    key.SetValue("FriendlyName", module.AddinName ?? t.Name);
                    key.SetValue("LoadBehavior", 3, RegistryValueKind.DWord);
                }
            }
        }

        public static void OBDELIXUnregister(Type t)
        {
            using (OBDELIXAddinModule module = (OBDELIXAddinModule)Activator.CreateInstance(t))
            {
                RegistryKey root = module.RegisterForAllUsers ? Registry.LocalMachine : Registry.CurrentUser;
                root.DeleteSubKeyTree(module.RegistryKey, false);
                root.DeleteSubKeyTree(OutlookAddinsKey + ProgId(t), false);
            }
        }

        private static string ProgId(Type t)
        {
            ProgIdAttribute a = (ProgIdAttribute)Attribute.GetCustomAttribute(t, typeof(ProgIdAttribute));
            return a != null ? a.Value : t.FullName;
        }

        // Posts the message to the module's UI thread; may be called from any thread.
        public void SendMessage(int msg)
        {
            Control c = sink;
            if (c == null || c.IsDisposed)
                return;
            c.BeginInvoke((MethodInvoker)(() => Fire(OnSendMessage, this, new OBDELIXSendMessageEventArgs(msg))));
        }

        public IntPtr GetOutlookWindowHandle(object explorerOrInspector)
        {
            OBDELIXOutlookHost.Window w = OBDELIXOutlookHost.Find(explorerOrInspector);
            return w != null && w.Form != null && !w.Form.IsDisposed ? w.Form.Handle : IntPtr.Zero;
        }

        internal void Start(object application, int hostMajorVersion, string profileName, OfficeColorScheme scheme)
        {
            CurrentInstance = this;
            HostApplication = application;
            HostMajorVersion = hostMajorVersion;
            OutlookProfileName = profileName;
            OfficeColorScheme = scheme;
            sink = new Control();
            IntPtr handle = sink.Handle;
            Fire(AddinInitialize, this, EventArgs.Empty);
            // Start raises OnRibbonBeforeCreate once, for the explorer ribbon only, while the
            // framework raises it for each ribbon the host asks for, inspector ribbons included.
            RibbonBeforeCreate("Microsoft.Outlook.Explorer");
            Fire(AddinStartupComplete, this, EventArgs.Empty);
            foreach (object c in GetContainer().Components)
                if (c is OBDELIXOutlookAppEvents)
                    ((OBDELIXOutlookAppEvents)c).RaiseStartup();
        }

        internal void RibbonBeforeCreate(string ribbonId)
        {
            Fire(OnRibbonBeforeCreate, this, ribbonId);
        }

        internal void ColorSchemeChanged(OfficeColorScheme scheme)
        {
            OfficeColorScheme = scheme;
            Fire(OfficeColorSchemeChanged, this, scheme);
        }

        internal void Shutdown()
        {
            Fire(AddinBeginShutdown, this, EventArgs.Empty);
            Fire(AddinFinalize, this, EventArgs.Empty);
        }

        internal void Stop()
        {
            if (sink != null)
                sink.Dispose();
            sink = null;
            if (CurrentInstance == this)
                CurrentInstance = null;
        }

        // Calls every handler of an event; what a handler throws goes to OnError instead of the host.
        internal static void Fire(Delegate handlers, params object[] args)
        {
            if (handlers == null)
                return;
            foreach (Delegate d in handlers.GetInvocationList())
            {
                try { d.DynamicInvoke(args); }
                catch (TargetInvocationException ex) { ReportError(ex); }
            }
        }

        internal static void ReportError(Exception ex)
        {
            OBDELIXErrorEventArgs e = new OBDELIXErrorEventArgs(ex);
            OBDELIXAddinModule module = CurrentInstance;
            try
            {
                if (module != null && module.OnError != null)
                    module.OnError(e);
            }
            catch (Exception) { }
            if (!e.Handled)
                Console.Error.WriteLine(ex);
        }
    }
}
