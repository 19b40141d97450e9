/*
 * Drives the add-in's dialogs and task pane through the test host on the UI thread. Each dialog is
 * filled and confirmed from a callback. The tests then check the saved settings, the pane's text,
 * registry values and the addresses that ShellOpen recorded. Licensed and Launched set up the
 * licensed state and a fresh record of opened addresses, and Click fires control events without
 * mouse input. Settings that a test changes are put back in finally blocks, so that the next test
 * starts with the sent time view and no pinned zone for the sender constant.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using AddinExpress.AddIns.Common;
using AddinExpress.AddIns.olSenderTimeZone;
using DevExpress.XtraEditors;
using Microsoft.Win32;
using OutlookStandIn;
using ShellStandIn;
using Xunit;
using static olSenderTimeZone.Tests.TestHost;
using strings = AddinExpress.AddIns.olSenderTimeZone.Localization.strings;
using ui = AddinExpress.AddIns.olSenderTimeZone.Localization.ui;

namespace olSenderTimeZone.Tests
{
    // The customize dialog, the settings dialog, the pane menu, the trial and about dialogs, the old settings file.
    public class DialogTests
    {
        const string Anna = "anna.schmidt@example.de";

        /// <summary>
        /// Both handlers are protected, so they are reached by reflection. A LinkLabel goes through
        /// OnLinkClicked with its first link, or null when it has no links. Any other control gets
        /// OnClick with empty event args.
        /// </summary>
        static void Click(Control c)
        {
            if (c is LinkLabel)
                typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { new LinkLabelLinkClickedEventArgs(((LinkLabel)c).Links.Count > 0 ? ((LinkLabel)c).Links[0] : null) });
            else
                typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });
        }
        // Wall-clock text of a zone now (or a minute ago, should the minute turn during the test).
        static string[] Clock(int minutesEast, string pattern)
        {
            DateTime t = DateTime.UtcNow.AddMinutes(minutesEast);
            // The second entry covers a minute that turns between the code's read and this one.
            // For example, with minutesEast 540 (nine hours east of UTC) at 12:00:10 UTC, the two
            // strings are 21:00 and 20:59, formatted with the pattern.
            return new[] { t.ToString(pattern), t.AddMinutes(-1).ToString(pattern) };
        }

        // The state the licence check leaves when it passes, then the mail selected.
        static Host Licensed(string subject)
        {
            // A plain Start leaves the licence refusing. LicensedPath, the selection and the pump
            // all run inside the UI-thread call, like the other pane work.
            Host host = TestHost.Start();
            Ui.Do(() =>
            {
                TestHost.LicensedPath();
                host.Select(host.Item(subject));
                Host.Pump(300);
            });
            return host;
        }

        // What the shell stand-in was asked to open (URL, mailto), from this test on.
        static List<string> Launched()
        {
            // The static list is cleared and the same instance is returned, so the caller's
            // reference keeps collecting the addresses that the code under test opens later.
            ShellOpen.Opened.Clear();
            return ShellOpen.Opened;
        }

        [Fact]
        public void CustomizeDialogPinsZoneAndSentViewWithLiveClock()
        {
            Host host = Licensed("Meeting in Berlin");
            fTimeZoneInfo pane = Ui.Get(() => Pane(host.ExplorerWindow.PaneRegion));
            // Single throws if the zone ID is missing or appears more than once.
            var tokyo = Utils.GetSystemTimeZones().Single(z => z.ID == "asia-tokyo");
            string pattern = AddinManager.Getinstance().LongDatePattern + ", " + AddinManager.Getinstance().ShortTimePattern;
            string caption = null, clock = null;
            int views = 0;
            try
            {
                // The callback runs for each dialog opened during the action. The returned entries
                // start with the form's name, as the assertions below read them.
                var seen = Ui.WithDialogs(() => pane.RunCustomize(), f =>
                {
                    caption = Field<Label>(f, "labelCaption").Text;
                    var zone = Field<ComboBoxEdit>(f, "comboBoxTimeZone");
                    // The zone is chosen by its display text. Reading labelSenderTime only after
                    // this selection makes the clock show Tokyo time.
                    zone.SelectedIndex = zone.Properties.Items.IndexOf(tokyo.Display);
                    clock = Field<Label>(f, "labelSenderTime").Text;
                    var view = Field<ComboBoxEdit>(f, "comboBoxView");
                    views = view.Properties.Items.Count;
                    // The enum value is used as an index, so the combo's item order must match
                    // SentViewType.
                    view.SelectedIndex = (int)SentViewType.Period;
                    Click(Field<Control>(f, "buttonOK"));
                });
                Assert.StartsWith("fTimeZoneSettings", seen.Single());
                Assert.Equal(ui.TextSetTimeZone + " \"" + Anna + "\":", caption);
                Assert.Equal(2, views);
                // The dialog's clock uses the long date plus short time pattern, nine hours ahead
                // of UTC.
                Assert.Contains(clock, Clock(540, pattern));
                Assert.Equal("asia-tokyo", Utils.GetCustomTimeZoneFor(Anna).ID);
                Assert.Equal(SentViewType.Period, AddinSettingsNew.SentViewType);
                Ui.Do(() =>
                {
                    Assert.Contains(Clock(540, AddinManager.Getinstance().ShortTimePattern), t => Ui.Texts(pane).Contains(string.Format(ui.TextFormatSendersTime, t)));
                    Assert.EndsWith(ui.TextAgo, Field<string>(pane, "sentDate"));
                    // Selecting the mail without a Date line leaves the sender with no known zone
                    // for the next dialog.
                    host.Select(host.Item("Weekly digest (no Date line)"));
                });
                // A sender with no zone offers the sent time view alone, and OK saves that view.
                AddinSettingsNew.SentViewType = SentViewType.SentTime;
                // The saved view is set back to SentTime first, so the assertion after OK shows
                // the dialog keeps that view rather than leaving Period in place.
                Ui.WithDialogs(() => pane.RunCustomize(), f =>
                {
                    views = Field<ComboBoxEdit>(f, "comboBoxView").Properties.Items.Count;
                    Click(Field<Control>(f, "buttonOK"));
                });
                Assert.Equal(1, views);
                Assert.Equal(SentViewType.SentTime, AddinSettingsNew.SentViewType);
            }
            finally
            {
                // The pinned zone and the view are reset even when an assertion fails.
                AddinSettingsNew.RemoveCustomTimeZone(Anna);
                AddinSettingsNew.SentViewType = SentViewType.SentTime;
            }
        }

        [Fact]
        public void SettingsDialogSavesSentViewThatThePaneShows()
        {
            Host host = Licensed("Shipping schedule");
            fTimeZoneInfo pane = Ui.Get(() => Pane(host.ExplorerWindow.PaneRegion));
            try
            {
                // Period is saved before the mail is selected, so the pane's sentDate shows the
                // ago text from the start.
                AddinSettingsNew.SentViewType = SentViewType.Period;
                Ui.Do(() => { host.Select(host.Item("Meeting in Berlin")); Host.Pump(200); Assert.EndsWith(ui.TextAgo, Field<string>(pane, "sentDate")); });
                int shown = -1;
                string[] items = null;
                // ShowAddinSettings is reached through the IModule interface cast.
                var seen = Ui.WithDialogs(() => ((IModule)AddinManager.Getinstance()).ShowAddinSettings(), f =>
                {
                    var view = Field<ComboBoxEdit>(f, "comboBoxView");
                    shown = view.SelectedIndex;
                    items = view.Properties.Items.Cast<string>().ToArray();
                    view.SelectedIndex = (int)SentViewType.SentTime;
                    Click(Field<Control>(f, "buttonOK"));
                });
                Assert.StartsWith("SettingsForm", seen.Single());
                // The combo opens on the view saved in the settings.
                Assert.Equal((int)SentViewType.Period, shown);
                Assert.EndsWith(ui.TextAgo, items[0]);
                Assert.EndsWith("(UTC-0400)", items[1]);
                Assert.Equal(SentViewType.SentTime, AddinSettingsNew.SentViewType);
                Ui.Do(() =>
                {
                    // Selecting again makes the pane re-read the view saved by OK. The expected
                    // time and zone text come from that test mail.
                    host.Select(host.Item("Shipping schedule"));
                    Host.Pump(200);
                    var m = AddinManager.Getinstance();
                    Assert.Equal(new DateTime(2025, 7, 2, 9, 14, 58).ToString(m.LongDatePattern + ", " + m.ShortTimePattern), Field<string>(pane, "sentDate"));
                    Assert.Equal("(UTC-0500)", Field<string>(pane, "sentZone"));
                });
            }
            finally { AddinSettingsNew.SentViewType = SentViewType.SentTime; }
        }

        [Fact]
        public void PaneMenuOpensHelpHomeSupportAboutAndActivateShowsTrialDays()
        {
            Host host = Licensed("Meeting in Berlin");
            fTimeZoneInfo pane = Ui.Get(() => Pane(host.ExplorerWindow.PaneRegion));
            var launched = Launched();
            string[] items = null;
            Ui.Do(() =>
            {
                Click(Field<Control>(pane, "buttonMenu"));
                var menu = Field<ContextMenuStrip>(pane, "contextMenu");
                Assert.True(menu.Visible);
                // Hidden items and those without text, such as separators, are skipped.
                items = menu.Items.Cast<ToolStripItem>().Where(i => i.Available).Select(i => i.Text).Where(t => !string.IsNullOrEmpty(t)).ToArray();
                menu.Close();
                foreach (string n in new[] { "contextHelp", "contextHome", "contextSupport" })
                    Field<ToolStripItem>(pane, n).PerformClick();
            });
            Assert.Equal(new[] { "Ixnenex.com", "Help", "Support", "About" }, items);
            // The home entry opens ProductLogoLink. launched holds the addresses in click order.
            Assert.Equal(new[] { strings.ProductHelpLink, strings.ProductLogoLink }, launched.Take(2));
            Assert.StartsWith("mailto:support@vendor.example?subject=Need%20help%20with%20Sender%27s%20Time%20Zone%20version%20", launched[2]);
            // About's Support link closes it with Ignore, and the support mail opens.
            var seen = Ui.WithDialogs(() => Field<ToolStripItem>(pane, "contextAbout").PerformClick(), f => Click(Field<Control>(f, "linkSupport")));
            Assert.StartsWith("aboutForm", seen.Single());
            // Four addresses means opening the about dialog added nothing, and only its link added
            // the fourth.
            Assert.Equal(4, launched.Count);
            Assert.StartsWith("mailto:", launched[3]);
            // The key button: trial days as a badge, none when no day is left; it opens the about dialog.
            var badges = new List<int>();
            Ui.Do(() =>
            {
                var m = AddinManager.Getinstance();
                m.ShowActivateButton = true;
                foreach (int days in new[] { 7, 0 })
                {
                    m.TrialDays = days;
                    // A different mail is selected on each pass, so the pane reloads after
                    // TrialDays changes. Seven days shows a badge of 7, and zero days shows -1.
                    host.Select(host.Item(days > 0 ? "Shipping schedule" : "Meeting in Berlin"));
                    Host.Pump(300);
                    var key = Field<AddinExpress.AddIns.ObdelixControls.Button>(pane, "buttonActivate");
                    Assert.True(key.Visible);
                    badges.Add(key.Badge);
                }
            });
            Assert.Equal(new[] { 7, -1 }, badges);
            Assert.StartsWith("aboutForm", Ui.WithDialogs(() => Click(Field<Control>(pane, "buttonActivate"))).Single());
        }

        [Fact]
        public void TrialAndAboutDialogsShowLicenceStateRefuseKeysAndOpenPages()
        {
            // Without LicensedPath the licence refuses, so the ribbon's single button brings up
            // the trial dialog.
            Host host = TestHost.Start();
            var launched = Launched();
            bool trialStays = false, aboutStays = false;
            DialogResult about = DialogResult.None;
            // The refusing licence: the ribbon toggle offers the trial dialog.
            var seen = Ui.WithDialogs(() => Click(host.ExplorerWindow.Ribbon.Buttons.Single()), f =>
            {
                Click(Field<Control>(f, "buttonKey"));
                // Enter Code leaves DialogResult at None, meaning the dialog stays open.
                trialStays = f.DialogResult == DialogResult.None;
                Click(Field<Control>(f, "buttonBuy"));
            });
            // The dialog entry is the form name, a colon, and its texts joined by " | ".
            Assert.Equal("trialForm: " + strings.ProductName + " | " + strings.ProductName + " | The trial period of " + strings.ProductName
                + " has ended. Buy a licence to keep using it, or enter your licence key. | Buy now | Enter Code | Close", seen.Single());
            Assert.True(trialStays);
            Assert.Equal(new[] { strings.ProductBuyPage }, launched);
            // The about dialog is shown directly through a thread info object, which the using
            // block disposes. Its result is kept in about.
            seen = Ui.WithDialogs(() => { using (var ti = new ObdelixThreadInfo(Consts.GetThreadInfoProperties())) about = ti.ShowAboutForm(false); }, f =>
            {
                Click(Field<Control>(f, "buttonKey"));
                aboutStays = f.DialogResult == DialogResult.None;
                Click(Field<Control>(f, "linkHome"));
                Click(Field<Control>(f, "buttonOK"));
            });
            Assert.StartsWith("aboutForm: About " + strings.ProductName + " | " + strings.ProductName + " | Version "
                + typeof(AddinModule).Assembly.GetName().Version + " | The trial period of ", seen.Single());
            Assert.Contains("| Buy now | Enter Code | OK", seen.Single());
            Assert.True(aboutStays);
            Assert.Equal(DialogResult.OK, about);
            Assert.Equal(new[] { strings.ProductBuyPage, strings.ProductHomePage }, launched);
        }

        [Fact]
        public void OldSettingsFileIsMigratedIntoTheRegistryOnFirstRead()
        {
            TestEnv.Init();
            string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Sender's Time Zone for Microsoft Outlook", "custom-time-zones.xml");
            // made records whether the folder was missing, so finally removes it only if this test
            // created it.
            bool made = !Directory.Exists(Path.GetDirectoryName(file));
            try
            {
                // Before start, the old XML file is written, the registry value is deleted and the
                // cached list is nulled. The first read then has only the file to go on.
                Host host = TestHost.Start(beforeStart: () =>
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(file));
                    File.WriteAllText(file, "<?xml version=\"1.0\"?>\n<AddinSettings xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\n"
                        + "  <CustomTimeZones>\n    <CustomTimeZone>\n      <Email>" + Anna + "</Email>\n      <TimeZoneID>asia-tokyo</TimeZoneID>\n    </CustomTimeZone>\n  </CustomTimeZones>\n</AddinSettings>\n");
                    using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\" + strings.ProductProtKey))
                        key.DeleteValue("CustomTimeZones", false);
                    AddinSettingsNew.CustomTimeZones = null;
                });
                Ui.Do(() =>
                {
                    TestHost.LicensedPath();
                    host.Select(host.Item("Meeting in Berlin"));
                    Host.Pump(300);
                    Assert.Contains(Clock(540, AddinManager.Getinstance().ShortTimePattern), t => Ui.Texts(Pane(host.ExplorerWindow.PaneRegion)).Contains(string.Format(ui.TextFormatSendersTime, t)));
                });
                // After the read, the registry holds the migrated zone as one "email=zoneID"
                // string.
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\" + strings.ProductProtKey))
                    Assert.Equal(new[] { Anna + "=asia-tokyo" }, key.GetValue("CustomTimeZones"));
                // The last zone removed stays removed at the next start, though the old file is still there.
                AddinSettingsNew.RemoveCustomTimeZone(Anna);
                // Nulling the cache forces a fresh read. A null result shows that the old file was
                // not imported again.
                AddinSettingsNew.CustomTimeZones = null;
                Assert.Null(Utils.GetCustomTimeZoneFor(Anna));
            }
            finally
            {
                // The file, the folder created here and the pinned zone are cleaned up even on
                // failure.
                File.Delete(file);
                if (made) Directory.Delete(Path.GetDirectoryName(file));
                AddinSettingsNew.RemoveCustomTimeZone(Anna);
            }
        }
    }
}
