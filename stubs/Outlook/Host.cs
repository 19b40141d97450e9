// Part of the Outlook stand-in: the host that loads the add-in, keeps its windows and raises Outlook's events (also used by tests).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using AddinExpress.MSO;

namespace OutlookStandIn
{
    /// <summary>
    /// Drives the add-in as Outlook would: Start fills the registry and applies its patches, loads
    /// .eml files in path order from subfolders named after the four fixed folders, finds the
    /// add-in type by its ProgId, runs its COM registration functions, opens the explorer and
    /// connects the module. Most later actions (selection, inspectors, replies, inline responses,
    /// colour scheme) update the host's state, then call the matching OBDELIXOutlookHost
    /// notification and RefreshCommands so every window re-reads the add-in's controls. Inspectors
    /// and InspectorWindows are kept in step, and Current holds the last started host until it
    /// quits. Once Quit runs, the quitting flag stops further activation and command refreshes.
    /// </summary>
    public class Host
    {
        public const string UserName = "Alex Morgan";
        public const string UserAddress = "alex.morgan@example.com";
        public const string ModuleProgId = "olSenderTimeZone.AddinModule";
        public static readonly string[] FolderNames = { "Inbox", "Sent Items", "Outbox", "Drafts" };

        public static Host Current { get; private set; }
        public OutlookApplication Application { get; private set; }
        public OutlookExplorer Explorer { get; private set; }
        public ExplorerWindow ExplorerWindow { get; private set; }
        public OBDELIXAddinModule Module { get; private set; }
        public Type ModuleType { get; private set; }
        public int MajorVersion { get; private set; }
        public List<MailFolder> Folders { get; private set; }
        public object ActiveWindow { get; private set; }
        public readonly List<OutlookInspector> Inspectors = new List<OutlookInspector>();
        internal readonly List<Mail> Unfiled = new List<Mail>();
        public readonly Dictionary<OutlookInspector, InspectorWindow> InspectorWindows = new Dictionary<OutlookInspector, InspectorWindow>();
        private readonly bool showWindows;
        private bool quitting;

        private Host(string version, int language, bool showWindows)
        {
            this.showWindows = showWindows;
            MajorVersion = int.Parse(version.Split('.')[0]);
            Application = new OutlookApplication(this, version, language);
            Explorer = new OutlookExplorer(this);
        }

        // Fills the registry, patches ReleaseComObject and the shell's open, reads the mail folder, registers the add-in,
        // opens the explorer and connects the add-in. The add-in's deferred start-up (MSG_INIT_FORMS)
        // arrives about 0.5 s later through the message queue: call Pump (or run a message loop).
        public static Host Start(string mailFolder, string version = "16.0", int language = 1033, bool showWindows = true)
        {
            HostSetup.FillTimeZoneRegistry();
            HostSetup.PatchReleaseComObject();
            ShellStandIn.ShellOpen.Patch();
            Host h = new Host(version, language, showWindows);
            Current = h;
            h.Folders = FolderNames.Select(n => new MailFolder(n, Mail.IdOf("folder/" + n))).ToList();
            foreach (MailFolder f in h.Folders)
                if (Directory.Exists(Path.Combine(mailFolder, f.Name)))
                    foreach (string file in Directory.GetFiles(Path.Combine(mailFolder, f.Name), "*.eml").OrderBy(p => p))
                        h.File(Mail.Load(h, file, f), f);
            h.ModuleType = FindModuleType();
            foreach (MethodInfo m in h.ModuleType.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static))
                if (m.IsDefined(typeof(ComRegisterFunctionAttribute), false))
                    m.Invoke(null, new object[] { h.ModuleType });
            h.Explorer.CurrentFolder = h.Folder("Inbox");
            h.ExplorerWindow = new ExplorerWindow(h);
            h.ActiveWindow = h.Explorer;
            h.Open(h.ExplorerWindow);
            OBDELIXOutlookHost.ExplorerOpened(h.Explorer, h.ExplorerWindow, h.ExplorerWindow.PaneRegion);
            h.Module = OBDELIXOutlookHost.Connect(h.ModuleType, h.Application, h.MajorVersion, "Outlook", OfficeColorScheme.Colorful);
            h.RefreshCommands();
            return h;
        }

        public static Type FindModuleType()
        {
            Assembly addin = Assembly.Load("olSenderTimeZone");
            return addin.GetTypes().First(t => t.GetCustomAttributes(typeof(ProgIdAttribute), false).Cast<ProgIdAttribute>().Any(p => p.Value == ModuleProgId));
        }

        // Runs the message queue for the given time (the add-in posts messages to itself).
        public static void Pump(int ms)
        {
            Stopwatch sw = Stopwatch.StartNew();
            do
            {
                System.Windows.Forms.Application.DoEvents();
                Thread.Sleep(10);
            } while (sw.ElapsedMilliseconds < ms);
        }

        public MailFolder Folder(string name) { return Folders.First(f => f.Name == name); }
        public IEnumerable<Mail> AllMails { get { return Folders.SelectMany(f => f.Mails).Concat(Unfiled); } }
        public Mail Item(string subject) { return AllMails.First(m => m.Subject == subject); }

        public void SelectFolder(MailFolder folder)
        {
            Explorer.CurrentFolder = folder;
            Explorer.selected.Clear();
            ExplorerWindow.ShowFolder();
            RaiseSelection();
        }

        // Selects the items (switching to their folder) and raises SelectionChange.
        public void Select(params Mail[] items)
        {
            if (items.Length > 0 && items[0].Folder != Explorer.CurrentFolder && items[0].Folder != null)
            {
                Explorer.CurrentFolder = items[0].Folder;
                ExplorerWindow.ShowFolder();
            }
            Explorer.selected = items.ToList();
            ExplorerWindow.ShowSelection();
            RaiseSelection();
        }

        internal void RaiseSelection()
        {
            OBDELIXOutlookHost.SelectionChanged(Explorer);
            RefreshCommands();
        }

        public OutlookInspector OpenInspector(Mail item)
        {
            OutlookInspector insp = Inspectors.FirstOrDefault(i => i.CurrentItem == item);
            if (insp != null)
            {
                Activate(insp);
                return insp;
            }
            insp = new OutlookInspector(item, !item.Sent);
            Inspectors.Add(insp);
            InspectorWindow w = new InspectorWindow(this, insp);
            InspectorWindows[insp] = w;
            ActiveWindow = insp;
            Open(w);
            OBDELIXOutlookHost.InspectorOpened(insp, w, w.PaneRegion, insp.Composing, FolderName(item));
            RefreshCommands();
            return insp;
        }

        public void CloseInspector(OutlookInspector insp)
        {
            if (!Inspectors.Remove(insp))
                return;
            OBDELIXOutlookHost.InspectorClosed(insp);
            InspectorWindow w = InspectorWindows[insp];
            InspectorWindows.Remove(insp);
            if (ActiveWindow == insp)
                ActiveWindow = Explorer;
            if (!w.IsClosing)
                Close(w);
        }

        internal void CloseInspectorOf(Mail item)
        {
            OutlookInspector insp = Inspectors.FirstOrDefault(i => i.CurrentItem == item);
            if (insp != null)
                CloseInspector(insp);
        }

        // A window came to the front.
        public void Activate(object window)
        {
            if (ActiveWindow == window || quitting)
                return;
            ActiveWindow = window;
            if (window is OutlookInspector)
            {
                OBDELIXOutlookHost.InspectorActivated(window, FolderName((Mail)((OutlookInspector)window).CurrentItem));
                if (showWindows)
                    InspectorWindows[(OutlookInspector)window].Activate();
            }
            else
                OBDELIXOutlookHost.ExplorerActivated(window);
            RefreshCommands();
        }

        // Reply / Reply All: Outlook creates the response (raising the reply event) and shows it.
        public Mail Reply(Mail item, bool all)
        {
            Mail r = all ? item.ReplyAll() : item.Reply();
            OpenInspector(r);
            return r;
        }

        // Sends the item; false when an ItemSend handler cancelled.
        public bool Send(Mail item)
        {
            item.Send();
            if (item.Sent)
            {
                CloseInspectorOf(item);
                if (Explorer.ActiveInlineResponse == item)
                    CloseInline(false);
            }
            RefreshCommands();
            return item.Sent;
        }

        public Mail ReplyInline(Mail item)
        {
            Mail r = item.Reply();
            Explorer.ActiveInlineResponse = r;
            ExplorerWindow.ShowInline(r);
            OBDELIXOutlookHost.InlineResponse(Explorer, r);
            RefreshCommands();
            return r;
        }

        // Closes the inline response (Send or Discard).
        public void CloseInline(bool send)
        {
            Mail r = Explorer.ActiveInlineResponse as Mail;
            if (r == null)
                return;
            if (send)
            {
                Send(r);
                return;
            }
            Explorer.ActiveInlineResponse = null;
            ExplorerWindow.ShowInline(null);
            OBDELIXOutlookHost.InlineResponseClose(Explorer);
            RefreshCommands();
        }

        public void SetColorScheme(OfficeColorScheme scheme)
        {
            OBDELIXOutlookHost.ColorSchemeChanged(scheme);
            RefreshCommands();
        }

        // Outlook closes: inspectors first, then the add-in gets Quit and its shutdown sequence.
        public void Quit()
        {
            if (quitting)
                return;
            quitting = true;
            foreach (OutlookInspector insp in Inspectors.ToArray())
                CloseInspector(insp);
            OBDELIXOutlookHost.Quit();
            if (!ExplorerWindow.IsClosing)
                Close(ExplorerWindow);
            if (Current == this)
                Current = null;
        }

        // Re-reads the add-in's ribbon/command-bar controls into every window.
        public void RefreshCommands()
        {
            if (quitting)
                return;
            ExplorerWindow.RefreshCommands();
            foreach (InspectorWindow w in InspectorWindows.Values)
                w.RefreshCommands();
        }

        internal Mail NewMail()
        {
            Mail m = new Mail(this, Mail.IdOf(Guid.NewGuid().ToString()));
            m.SenderName = UserName;
            m.SenderEmailAddress = UserAddress;
            m.SentOn = m.ReceivedTime = Mail.Unsent;
            m.Folder = Folder("Drafts");
            Unfiled.Add(m);
            return m;
        }

        internal void File(Mail mail, MailFolder folder)
        {
            if (mail.Folder != null)
                mail.Folder.Mails.Remove(mail);
            Unfiled.Remove(mail);
            mail.Folder = folder;
            folder.Mails.Add(mail);
            if (ExplorerWindow != null && Explorer.CurrentFolder == folder)
                ExplorerWindow.ShowFolder();
        }

        // Hidden windows (tests) still get their handles, which the add-in asks for.
        private void Open(Form w)
        {
            if (showWindows)
                w.Show();
            else
                w.Handle.ToString();
        }

        private static void Close(Form w)
        {
            if (w.IsDisposed)
                return;
            w.Close();
            w.Dispose();
        }

        private static string FolderName(Mail item)
        {
            return item.Folder == null ? "" : item.Folder.Name;
        }
    }
}
