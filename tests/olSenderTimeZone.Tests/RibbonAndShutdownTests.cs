/*
 * Drives the add-in's commands and lifecycle through the Outlook host. It covers ribbon toggles in
 * explorer, read and compose windows, the Tools menu and toolbar on version 12.0, and the refused
 * toggle that opens the trial form. It also covers the private show/hide routine with its
 * highlight limit, the start-up warning for an unknown version, and shutdown on quit. Modal
 * windows are recorded and closed through Ui.WithDialogs or Ui.CloseDialogs, and private members
 * of the manager and logger are reached by reflection.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AddinExpress.AddIns.Common;
using AddinExpress.AddIns.olSenderTimeZone;
using AddinExpress.MSO;
using OutlookStandIn;
using Xunit;
using static olSenderTimeZone.Tests.TestHost;
using messages = AddinExpress.AddIns.Templates.Localization.messages;
using strings = AddinExpress.AddIns.olSenderTimeZone.Localization.strings;
using ui = AddinExpress.AddIns.olSenderTimeZone.Localization.ui;

namespace olSenderTimeZone.Tests
{
    public class RibbonAndShutdownTests
    {
        /// <summary>
        /// Unlike Ui.Texts, this skips hidden child controls, so a dialog reads as the user sees
        /// it. Empty texts are dropped before joining with " | ".
        /// </summary>
        static string Shown(Control c)
        {
            return string.Join(" | ", new[] { c.Text }.Concat(c.Controls.Cast<Control>().Where(x => x.Visible).Select(Shown)).Where(t => !string.IsNullOrEmpty(t)));
        }

        // The code the licence check guards after a pressed toggle: every pane shown or hidden.
        static void ShowOrHideForms()
        {
            // showOrHideForms is private on the manager's singleton.
            typeof(AddinManager).GetMethod("showOrHideForms", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(AddinManager.Getinstance(), null);
        }

        [Fact]
        public void RibbonToggleOnExplorerAndOnOpenReadAndComposeWindows()
        {
            var host = TestHost.Start();
            Ui.Do(() =>
            {
                // On the default version, the explorer ribbon holds exactly one toggle, captioned
                // with the ribbon text.
                Assert.Equal(ui.RibbonButtonCaption, host.ExplorerWindow.Ribbon.Buttons.Single().Text);
                var read = host.InspectorWindows[host.OpenInspector(host.Item("Quarterly figures"))];
                Mail reply = host.Reply(host.Item("Quarterly figures"), false);
                var compose = host.InspectorWindows[host.Inspectors.Single(i => i.CurrentItem == reply)];
                foreach (var w in new[] { read, compose })
                {
                    Assert.True(w.Ribbon.Visible);
                    Assert.Equal(ui.RibbonButtonCaption, w.Ribbon.Buttons.Single().Text);
                }
                // The inspector ribbons leave the explorer tab with its one group.
                host.RefreshCommands();
                // After the refresh, the explorer ribbon must still have exactly one panel.
                Assert.Single(host.ExplorerWindow.Ribbon.Controls.OfType<Panel>());
            });
        }

        [Fact]
        public void ClassicToolsMenuAndToolbarButtonEndInOneState()
        {
            // On 12.0 the explorer has no visible ribbon, so the command is offered as a Tools
            // menu item and a toolbar button.
            var host = TestHost.Start("12.0");
            ToolStripMenuItem menuItem = null;
            ToolStripButton toolbarButton = null;
            Ui.Do(() =>
            {
                Assert.False(host.ExplorerWindow.Ribbon.Visible);
                var tools = host.ExplorerWindow.MainMenuStrip.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == ui.obdelixExplorerToolsMenu);
                menuItem = tools.DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == ui.CommandBarButtonCaption);
                toolbarButton = host.ExplorerWindow.Controls.OfType<ToolStrip>().Where(s => !(s is MenuStrip) && s.Visible)
                    .SelectMany(s => s.Items.OfType<ToolStripButton>()).Single(b => b.Text == ui.CommandBarButtonCaption);
                // Both down, as a licensed session with the pane on leaves them.
                foreach (var c in OBDELIXOutlookHost.CommandBars().SelectMany(b => b.Controls))
                    foreach (var b in ((c as OBDELIXCommandBarPopup)?.Controls ?? new List<OBDELIXCommandBarControl> { c }).OfType<OBDELIXCommandBarButton>())
                        b.State = OBDELIXMsoButtonState.msoButtonDown;
                // The refresh copies the command bar buttons' down state onto the menu item and
                // the toolbar button.
                host.RefreshCommands();
                Assert.True(menuItem.Checked && toolbarButton.Checked);
            });
            // Each control is clicked in turn. The refused licence check opens the trial form once
            // per click.
            foreach (ToolStripItem clicked in new ToolStripItem[] { menuItem, toolbarButton })
            {
                var dialogs = Ui.WithDialogs(() => clicked.PerformClick());
                Assert.Single(dialogs, d => d.StartsWith("trialForm"));
                // Either click must leave the menu item, the toolbar button and the saved pane
                // setting all off.
                Ui.Do(() => Assert.False(menuItem.Checked || toolbarButton.Checked || AddinSettingsNew.PaneVisible));
            }
        }

        [Fact]
        public void ToggleRefusedShowsTrialAndForcesBothTogglesOff()
        {
            var host = TestHost.Start();
            InspectorWindow read = null;
            Ui.Do(() => read = host.InspectorWindows[host.OpenInspector(host.Item("Shipping schedule"))]);
            // A click on the open mail's toggle, as its ribbon makes it.
            var dialogs = Ui.WithDialogs(() => { OBDELIXOutlookHost.RibbonTabs(OBDELIXRibbons.msrOutlookMailRead).Single().Controls.Single().Controls.Single().DoClick(); host.RefreshCommands(); });
            // Exactly one trial form for the one refused click.
            Assert.Single(dialogs, d => d.StartsWith("trialForm"));
            Ui.Do(() =>
            {
                Assert.False(AddinSettingsNew.PaneVisible);
                Assert.False(read.Ribbon.Buttons.Single().Checked || host.ExplorerWindow.Ribbon.Buttons.Single().Checked);
                // The read window may have no pane, so a missing pane counts as not visible.
                Assert.False(Pane(read.PaneRegion)?.Visible ?? false);
            });
        }

        [Fact]
        public void ToggleLicensedShowsOrHidesEveryPaneAndHighlightsTheActiveOneAtMostFiveTimes()
        {
            var host = TestHost.Start();
            Ui.Do(() =>
            {
                host.Select(host.Item("Meeting in Berlin"));
                var read = host.InspectorWindows[host.OpenInspector(host.Item("Shipping schedule"))];
                // Four highlights already counted, so this show is allowed one more.
                AddinSettingsNew.HighlightsCount = 4;
                AddinSettingsNew.PaneVisible = true;
                ShowOrHideForms();
                Assert.True(Pane(host.ExplorerWindow.PaneRegion).Visible && Pane(read.PaneRegion).Visible);
                // The highlight is attached to the pane of the read window opened last.
                Assert.Same(Pane(read.PaneRegion), Application.OpenForms.OfType<HighlightForm>().Single().ParentPane);
                // The pump lets the highlight close; the next show must open none, with the count
                // left at five.
                Host.Pump(1200);
                ShowOrHideForms();
                Assert.Empty(Application.OpenForms.OfType<HighlightForm>());
                Assert.Equal(5, AddinSettingsNew.HighlightsCount);
                AddinSettingsNew.PaneVisible = false;
                ShowOrHideForms();
                // With the setting off, the same routine hides the panes in both windows.
                Assert.False(Pane(host.ExplorerWindow.PaneRegion).Visible || Pane(read.PaneRegion).Visible);
            });
        }

        [Fact]
        public void UnknownOutlookVersionWarnsAtStartAndPaneSaysNotSupported()
        {
            // The warning comes during start-up: its closer starts before the host.
            var dialogs = new List<string>();
            Timer closer = null;
            // beforeStart runs on the UI thread before the host starts, so the closer is already
            // running when the start-up warning appears.
            var host = TestHost.Start("99.0", () => closer = Ui.CloseDialogs(dialogs, Shown));
            // The warning text is the format filled with the short product name and the add-in
            // assembly's version.
            string notSupported = string.Format(messages.NotSupportVersionFormat, strings.ProductNameShort, typeof(AddinModule).Assembly.GetName().Version);
            Ui.Do(() =>
            {
                // Disposed first, so no later modal window is added to the list.
                closer.Dispose();
                // The warning box: caption, text and its one button.
                Assert.Equal("obdelixMessageBoxForm: " + strings.ProductNameShort + " | " + notSupported + " | OK", dialogs.Single());
                // Behind the licence check: the pane on and the information allowed.
                TestHost.LicensedPath();
                host.Select(host.Item("Quarterly figures"));
                // Ui.Texts gathers hidden texts too, so this finds the message anywhere in the
                // pane.
                Assert.Contains(notSupported, Ui.Texts(Pane(host.ExplorerWindow.PaneRegion)));
            });
        }

        [Theory]
        [InlineData("16.0")]
        [InlineData("12.0")]
        public void QuitReleasesEventsAndClosesTheLog(string version)
        {
            var host = TestHost.Start(version);
            Ui.Do(() =>
            {
                // The events singleton exists while the add-in is running.
                Assert.NotNull(obdelixOutlookEvents.Instance);
                // 16.0: Quit runs BeginShutdown and Finalize (dependent shutdown); 12.0: the host raises them.
                host.Quit();
                // Quitting clears the events singleton.
                Assert.Null(obdelixOutlookEvents.Instance);
                // A null private writer means the logger has closed its log.
                Assert.Null(typeof(Logger).GetField("writer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AddinManager.Logger));
            });
        }
    }
}
