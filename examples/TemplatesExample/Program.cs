// Example: what an add-in of the family writes to use the shared library's parts that this add-in
// never calls: a task pane and an options dialog built on the templates with their command bar, the
// update check against an update site (here a local server on 127.0.0.1 that the example starts)
// with the download's progress window, and the banner with its dialog.
// --auto answers every dialog and closes the windows by itself.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using AddinExpress.AddIns.Common;
using Publish = AddinExpress.AddIns.Publish;
using AddinExpress.AddIns.Templates;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Microsoft.Win32;

namespace TemplatesExample
{
    // The add-in's side of the update check.
    class ExampleUpdate : INetworkUpdate
    {
        /// <summary>
        /// The site's root URL with a trailing slash; the file names below are appended to it
        /// directly.
        /// </summary>
        public string BaseUrl;
        /// <summary>
        /// Set by Main after construction, so LaunchMSIUpdates needs it assigned before the updater
        /// calls it.
        /// </summary>
        public Action<string> Launch;
        public string VersionInfoFilePath() { return BaseUrl + "version_info.xml"; }
        public string ProductName { get { return "Example Add-in"; } }
        public bool CheckForUpdatesAtStartup { get; set; } = true;
        public bool UpdateWhenOkClicked { get { return true; } }
        public string CheckForMSIUpdates(IWebProxy proxy) { return BaseUrl + "setup.exe"; }
        public void LaunchMSIUpdates(IWebProxy proxy, string updateUrl) { Launch(updateUrl); }
    }

    static class Program
    {
        /// <summary>
        /// Maps a request path, without its leading slash, to the bytes served for it. It is filled
        /// completely in StartSite before the listener starts and is only read by the server thread
        /// afterwards.
        /// </summary>
        static readonly Dictionary<string, byte[]> site = new Dictionary<string, byte[]>();
        /// <summary>
        /// Set in Main before the first Log call, so Log must not run earlier than that.
        /// </summary>
        static ListBox log;

        /// <summary>
        /// Echoes each line to the console and to the pane's list, then sets TopIndex to the last
        /// index so the newest line stays in view.
        /// </summary>
        static void Log(string text)
        {
            Console.WriteLine(text);
            log.Items.Add(text);
            log.TopIndex = log.Items.Count - 1;
        }

        // The update site: version_info.xml, version_addinfo.xml (written with the publish model) and the setup.
        static string StartSite()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string baseUrl = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            site["version_info.xml"] = Encoding.UTF8.GetBytes("<versions><version name=\"1.1.0\" installationUrl=\"" + baseUrl + "\"><messages>" +
                "<usermessage>Version 1.1.0 is out.</usermessage><updatelinkpage>" + baseUrl + "news.html</updatelinkpage></messages></version></versions>");
            var template = new Publish.Message { AddinCode = "ex-addin", LoaderFileName = "exsetup.exe", UserMessage = "Example Add-in {0} keeps the pane's width.",
                UpdateLinkPage = baseUrl + "news.html", UpdateLinkFile = baseUrl + "{0}", UpdateWhenOkClicked = true };
            var info = new Publish.VersionAdditionalInfo();
            info.Product.Versions.Add(new Publish.Version(info.Product, "1.1.0", "exaddin-1.1.0.zip", template) { Name = "1.1.0", InstallationUrl = baseUrl });
            var xml = new StringWriter();
            new XmlSerializer(typeof(Publish.VersionAdditionalInfo)).Serialize(xml, info);
            site["version_addinfo.xml"] = Encoding.UTF8.GetBytes(xml.ToString());
            // 1536 * 1024 = 1572864 zero bytes. Being over 4096 bytes, it is served as
            // octet-stream in 65536-byte chunks with a 120 ms pause each, which is 24 chunks and
            // about 2.9 s in all.
            site["1033/1.1.0/sydatiaAddinSetup.msi"] = new byte[1536 * 1024];
            var listener = new HttpListener();
            listener.Prefixes.Add(baseUrl);
            listener.Start();
            // Serves one request at a time in a loop that never ends; IsBackground lets the
            // process exit while GetContext is still waiting.
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext c = listener.GetContext();
                    byte[] data;
                    // "/version_info.xml" becomes the key "version_info.xml". A path that is not
                    // in the dictionary gets a bare 404 and the loop waits for the next request.
                    if (!site.TryGetValue(c.Request.Url.AbsolutePath.TrimStart('/'), out data)) { c.Response.StatusCode = 404; c.Response.Close(); continue; }
                    // Size alone tells the small XML documents apart from the large setup bytes.
                    c.Response.ContentType = data.Length < 4096 ? "text/xml; charset=utf-8" : "application/octet-stream";
                    c.Response.ContentLength64 = data.Length;
                    for (int i = 0; i < data.Length; i += 65536)
                    {
                        c.Response.OutputStream.Write(data, i, Math.Min(65536, data.Length - i));
                        if (data.Length >= 4096) Thread.Sleep(120); // slow enough for the progress window to show
                    }
                    c.Response.Close();
                }
            }) { IsBackground = true }.Start();
            return baseUrl;
        }

        /// <summary>
        /// Yields every descendant depth-first, each control before its own children. It is lazy,
        /// so callers take a ToList snapshot before changing anything.
        /// </summary>
        static IEnumerable<Control> All(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        /// <summary>
        /// Shows the options modally over the owner. Only Ok writes the check box back to
        /// update.CheckForUpdatesAtStartup; Cancel and the other buttons just log.
        /// </summary>
        static void ShowOptions(IWin32Window owner, ExampleUpdate update)
        {
            using (var form = new Form { Text = "Example Add-in Options", ClientSize = new Size(400, 170), FormBorderStyle = FormBorderStyle.FixedDialog, MaximizeBox = false, MinimizeBox = false, StartPosition = FormStartPosition.CenterScreen })
            {
                var options = new OptionsTemplate { Dock = DockStyle.Fill, ShowHelpButton = BarItemVisibility.Always };
                var check = new CheckEdit { Text = "Check for updates at startup", Checked = update.CheckForUpdatesAtStartup, Location = new Point(16, 16), AutoSize = true };
                options.InnerPanel.Controls.Add(check);
                options.ObdelixOkClick += (s, e) => { update.CheckForUpdatesAtStartup = check.Checked; Log("Options: Ok, check at startup = " + check.Checked); };
                options.ObdelixCancelClick += (s, e) => Log("Options: Cancel");
                options.ObdelixAboutClick += (s, e) => Log("Options: About clicked");
                options.ObdelixHelpClick += (s, e) => Log("Options: Help clicked");
                options.ObdelixSupportClick += (s, e) => Log("Options: Support clicked");
                options.ObdelixActivateClick += (s, e) => Log("Options: Activation clicked");
                form.Controls.Add(options);
                // Enter clicks Ok, and the auto-mode closer also clicks AcceptButton, so in auto
                // mode this dialog always ends through the Ok handler.
                form.AcceptButton = options.ButtonOK;
                form.CancelButton = options.ButtonCancel;
                form.ShowDialog(owner);
            }
        }

        [STAThread]
        static void Main(string[] args)
        {
            bool auto = args.Contains("--auto");
            ShellStandIn.ShellOpen.Patch();
            // The site must be running and BaseUrl known before anything below can trigger an
            // update check.
            var update = new ExampleUpdate { BaseUrl = StartSite() };
            var main = new Form { Text = "Example Add-in", ClientSize = new Size(330, 620), StartPosition = FormStartPosition.Manual, Location = new Point(20, 20) };
            var pane = new TaskPaneTemplate { Dock = DockStyle.Fill, ShowOptionsButton = BarItemVisibility.Always };
            pane.HeaderPanel.Controls.Add(new LabelControl { Text = "Example Add-in", Font = new Font("Segoe UI", 14F), Location = new Point(12, 20), AutoSize = true });
            log = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false, BorderStyle = BorderStyle.None };
            pane.InnerPanel.Controls.Add(log);
            pane.ObdelixAboutClick += (s, e) => Log("Pane: About clicked");
            pane.ObdelixHelpClick += (s, e) => Log("Pane: Help clicked");
            pane.ObdelixSupportClick += (s, e) => Log("Pane: Support clicked");
            pane.ObdelixActivateClick += (s, e) => Log("Pane: Activation clicked");
            pane.ObdelixOptionsClick += (s, e) => ShowOptions(main, update);
            pane.ObdelixLogoClick += (s, e) => Log("Pane: logo clicked");
            main.Controls.Add(pane);
            Log("Update site: " + update.BaseUrl);

            // The setup download: Updater.Update with its progress window.
            bool downloading = false;
            // BeginInvoke runs the download on the UI thread's message loop, whatever thread calls
            // Launch. The update is checked again there; if none is found nothing starts.
            // Otherwise downloading records whether Updater.Update left a download running, so a
            // later tick reports its outcome once.
            update.Launch = url => main.BeginInvoke(new Action(() =>
            {
                Log("Launch update: " + url);
                UpdateInfo info;
                if (!Updater.CheckForUpdates(out info, typeof(Program).Assembly, update))
                    return;
                Updater.Update(info);
                downloading = Updater.UpdateInProgress;
            }));

            // What the add-in does after start, one step a second; the auto mode answers the dialogs.
            int step = 0;
            bool busy = false;
            var steps = new System.Windows.Forms.Timer { Interval = 1000 };
            steps.Tick += (s, e) =>
            {
                // busy guards against re-entry: a modal dialog opened inside a step runs its own
                // message loop, which keeps firing this Tick. Ticks are also skipped while a
                // download runs.
                if (busy || Updater.UpdateInProgress) return;
                if (downloading)
                {
                    downloading = false;
                    // A null UpdateInfo after the download is reported as a cancel; otherwise the
                    // size of the saved file is read from disk.
                    Log(Updater.UpdateInfo == null ? "Download cancelled" : "Downloaded " + Updater.UpdateInfo.MsiPath + " (" + new FileInfo(Updater.UpdateInfo.MsiPath).Length +
                        " bytes); on Windows Updater.RunMSI(Updater.UpdateInfo) starts it");
                }
                busy = true;
                // step counts only ticks that got past the guards, so ticks 0, 2, 5 and 6 do
                // nothing. The startup check happens on the second such tick, about two seconds
                // after start.
                switch (step++)
                {
                    case 1:
                        Log("Version " + typeof(Program).Assembly.GetName().Version + ", check for updates at startup");
                        Updater.CheckForUpdatesAtStartup(update);
                        break;
                    case 3:
                        // The auto mode clicks each button of the pane's command bar.
                        if (auto)
                            foreach (ToolStrip bar in All(pane).OfType<ToolStrip>().ToList())
                                foreach (ToolStripItem button in bar.Items.Cast<ToolStripItem>().Where(b => b.Available).ToList())
                                    button.PerformClick();
                        break;
                    case 4:
                        var banner = new bnrFacebook { Dock = DockStyle.Bottom, Height = 48, BannerPicture = DPIImages.Logo };
                        banner.ObdelixBannerClick += () => Log("Banner clicked");
                        pane.InnerPanel.Controls.Add(banner);
                        Log(banner.Visible ? "Banner shown" : "Banner hidden: its page was visited");
                        // The dialog the banner shows on its tenth start.
                        Log("Banner dialog: " + new MessageBoxForm { CaptionOk = "Join now", CaptionCancel = "Join later" }.ShowDialog());
                        break;
                    case 7:
                        // Closing the main form ends Application.Run and with it the program.
                        if (auto) main.Close();
                        break;
                }
                busy = false;
            };
            if (auto)
            {
                // Records when each modal form was first seen. Entries are never removed.
                var opened = new Dictionary<Form, DateTime>();
                var closer = new System.Windows.Forms.Timer { Interval = 250 };
                closer.Tick += (s, e) =>
                {
                    // Every 250 ms, each modal form that has been open for at least 2 s is
                    // answered. Its AcceptButton is clicked if it has one; otherwise setting
                    // DialogResult closes it, with Cancel for a MessageBoxForm and OK for any
                    // other form. A form still open is answered again on later ticks.
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        if (!opened.ContainsKey(f)) opened[f] = DateTime.Now;
                        if ((DateTime.Now - opened[f]).TotalSeconds < 2) continue;
                        Log("Closing " + f.GetType().Name + ": " + f.Text);
                        if (f.AcceptButton != null) f.AcceptButton.PerformClick();
                        else f.DialogResult = f is MessageBoxForm ? DialogResult.Cancel : DialogResult.OK;
                    }
                };
                closer.Start();
            }
            // The closer is already running, so dialogs opened by the first steps are answered
            // too.
            steps.Start();
            Application.Run(main);
        }
    }
}
