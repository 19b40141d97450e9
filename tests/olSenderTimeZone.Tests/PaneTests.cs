/*
 * Drives the add-in's pane through selection, opened read windows, replies, reply all and send,
 * inline responses, pinned zones and colour schemes. Each test starts a fresh host with the pane
 * setting already on, then reads the pane's private fields by reflection on the UI thread.
 * Expected texts are rebuilt from the localized ui strings and the manager's own date patterns, so
 * they match any culture. Pinned zones are also checked in the per-user registry.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AddinExpress.AddIns.olSenderTimeZone;
using AddinExpress.AddIns.Templates.CustomControls;
using AddinExpress.MSO;
using Microsoft.Win32;
using OutlookStandIn;
using Xunit;
using static olSenderTimeZone.Tests.TestHost;
using ui = AddinExpress.AddIns.olSenderTimeZone.Localization.ui;

namespace olSenderTimeZone.Tests
{
    // The pane (fTimeZoneInfo) in the explorer and inspector windows: selected and opened mail, replies, pinned zones, colour scheme.
    public class PaneTests
    {
        // Starts the host and leaves what the licensed path would: pane setting on, information shown.
        static Host StartWithPane()
        {
            Host host = TestHost.Start();
            Ui.Do(TestHost.LicensedPath);
            return host;
        }

        /// <summary>
        /// The time button's caption holds either the sender's time line or the no-information
        /// text.
        /// </summary>
        static string Time(fTimeZoneInfo pane) { return Field<CustomButton>(pane, "buttonTime").Text; }

        // The three parts the sent label paints, or null when the label is hidden.
        static string Sent(fTimeZoneInfo pane)
        {
            if (!Field<Control>(pane, "labelSent").Visible) return null;
            // The parts are joined with single spaces, matching what SentAt builds.
            return Field<string>(pane, "sentText") + " " + Field<string>(pane, "sentDate") + " " + Field<string>(pane, "sentZone");
        }

        /// <summary>
        /// Formats a wall-clock time in the sender's zone with the manager's long date and short
        /// time patterns. For example, 2025-07-01 10:31 with "(UTC+0530)" gives the text, the long
        /// date, ", ", 10:31 in the short pattern, then the zone.
        /// </summary>
        static string SentAt(int y, int mo, int d, int h, int mi, string text, string zone)
        {
            var t = new DateTime(y, mo, d, h, mi, 0);
            return text + " " + t.ToString(AddinManager.Getinstance().LongDatePattern) + ", " + t.ToString(AddinManager.Getinstance().ShortTimePattern) + " " + zone;
        }

        // "Sender's time: hh:mm (You are ... ahead/behind)" for a sender at the given minutes east of UTC.
        static string[] SenderTime(int east)
        {
            // d is the sender's offset minus the local one, in minutes. On a UTC machine with east
            // = 330, d is 330, so "5 hours 30 minutes" and then the behind text.
            int d = east - (int)System.TimeZoneInfo.Local.GetUtcOffset(DateTime.UtcNow).TotalMinutes;
            var ts = TimeSpan.FromMinutes(Math.Abs(d));
            // Zero parts are filtered out, so a 60-minute gap reads only "1" with the singular
            // hour word. A gap of 0 uses the same-time text instead.
            string ahead = d == 0 ? ui.TextTheSame : string.Join(" ", new[] {
                ts.Hours > 0 ? ts.Hours + " " + (ts.Hours == 1 ? ui.TextHour : ui.TextHours) : null,
                ts.Minutes > 0 ? ts.Minutes + " " + (ts.Minutes == 1 ? ui.TextMinute : ui.TextMinutes) : null,
                d < 0 ? ui.TextAhead : ui.TextBehind }.Where(s => s != null));
            // Two candidates, the current minute and the one before, so an assertion made just
            // after a minute turns still matches the pane's text.
            return new[] { 0, 1 }.Select(m => string.Format(ui.TextFormatSendersTime, DateTime.UtcNow.AddMinutes(east - m).ToString(AddinManager.Getinstance().ShortTimePattern))
                + " (" + ui.TextYouAre + " " + ahead + ")").ToArray();
        }

        static string[] PaneErrors()
        {
            // Tests compare this count before and after a step rather than expecting an empty log.
            return Directory.GetFiles(TestEnv.Root, "*.log", SearchOption.AllDirectories)
                .SelectMany(f => File.ReadAllLines(f)).Where(l => l.Contains("ERROR fTimeZoneInfo")).ToArray();
        }

        [Fact]
        public void SelectedReceivedMailShowsSenderTimeAheadAndSentTime_RefreshedByTimer()
        {
            Host host = StartWithPane();
            // Counted before any selection, so only errors raised by this test's steps change the
            // total.
            int errors = PaneErrors().Length;
            Ui.Do(() =>
            {
                fTimeZoneInfo pane = Pane(host.ExplorerWindow.PaneRegion);
                host.Select(host.Item("Quarterly figures"));
                Assert.True(pane.Visible);
                Assert.Contains(Time(pane), SenderTime(330));
                Assert.Equal(SentAt(2025, 7, 1, 10, 31, ui.LabelSent, "(UTC+0530)"), Sent(pane));

                // While a mail with sender information is shown, the refresh timer must run every
                // 10 seconds.
                var timer = Field<Timer>(pane, "timeZoneRefreshInfoTimer");
                Assert.True(timer.Enabled);
                Assert.Equal(10000, timer.Interval);
                // Blanking the caption means the next check passes only if the tick handler wrote
                // it again.
                Field<CustomButton>(pane, "buttonTime").Text = "";
                // The private tick handler is invoked directly rather than waiting 10 seconds.
                pane.GetType().GetMethod("onTimerTick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(pane, new object[] { timer, EventArgs.Empty });
                Assert.Contains(Time(pane), SenderTime(330));
            });
            // The panes existed (hidden) before the setting was switched on: nothing failed on the way.
            Assert.Equal(errors, PaneErrors().Length);
        }

        [Fact]
        public void OutboxOwnSentItemAndEmptySelectionClearThePane_MailWithoutDateOffersAZone()
        {
            Host host = StartWithPane();
            Ui.Do(() =>
            {
                fTimeZoneInfo pane = Pane(host.ExplorerWindow.PaneRegion);
                // First selects a mail that fills the sent label. Then it makes the given
                // selection, which must reset the pane to the no-information text with the label
                // hidden. The case name is added to the failure message.
                Action<Action, string> cleared = (select, what) =>
                {
                    host.Select(host.Item("Meeting in Berlin"));
                    Assert.NotNull(Sent(pane));
                    select();
                    Assert.True(Time(pane) == ui.TextNoInformation && Sent(pane) == null, what + ": " + Time(pane));
                };
                cleared(() => host.Select(host.Item("Invoice 2025-117")), "outbox item");
                cleared(() => host.Select(host.Item("RE: Quarterly figures")), "own sent item");
                cleared(() => host.Select(), "empty selection");

                // A mail without a Date line still has a sender address, so the text adds the
                // tooltip prompt naming it and shows no sent line.
                host.Select(host.Item("Weekly digest (no Date line)"));
                Assert.Equal(ui.TextNoInformation + ". " + string.Format(ui.TextToolTipFormat, "news@example.org"), Time(pane));
                Assert.Null(Sent(pane));
            });
        }

        [Fact]
        public void InspectorShowsOpenedMail_AndAReplyBeingWrittenShowsTheOriginalSender()
        {
            Host host = StartWithPane();
            Ui.Do(() =>
            {
                // Opening a read window docks a separate pane in that window's pane region.
                OutlookInspector read = host.OpenInspector(host.Item("Shipping schedule"));
                fTimeZoneInfo pane = Pane(host.InspectorWindows[read].PaneRegion);
                // Only the prefix is compared, because the time part changes with the clock.
                Assert.StartsWith(string.Format(ui.TextFormatSendersTime, ""), Time(pane));
                Assert.Equal(SentAt(2025, 7, 2, 9, 14, ui.LabelSent, "(UTC-0500)"), Sent(pane));

                Mail reply = host.Reply(host.Item("Quarterly figures"), false);
                // The compose window is found through the inspector whose current item is the
                // reply.
                fTimeZoneInfo replyPane = Pane(host.InspectorWindows[host.Inspectors.Single(i => i.CurrentItem == reply)].PaneRegion);
                Assert.Contains(Time(replyPane), SenderTime(330));
                // A reply shows the original sender's time and sent date, worded with the reply
                // text instead of the sent label.
                Assert.Equal(SentAt(2025, 7, 1, 10, 31, ui.TextSentReplyInfo, "(UTC+0530)"), Sent(replyPane));

                // A reply to one of the user's own sent items leaves the explorer pane empty, not on the mail before it.
                Mail toOwn = host.Reply(host.Item("RE: Quarterly figures"), false);
                fTimeZoneInfo explorerPane = Pane(host.ExplorerWindow.PaneRegion);
                // Filling the explorer pane first proves that selecting the reply cleared it
                // rather than left it unchanged.
                host.Select(host.Item("Meeting in Berlin"));
                host.Select(toOwn);
                Assert.Equal(ui.TextNoInformation, Time(explorerPane));
                Assert.Null(Sent(explorerPane));
            });
        }

        [Fact]
        public void ReplyAllLinksTheOriginal_SendStripsIt_InlineResponseFillsThenRestoresThePane()
        {
            Host host = StartWithPane();
            Ui.Do(() =>
            {
                Mail original = host.Item("Meeting in Berlin");
                Mail reply = host.Reply(original, true);
                // Reply all records the original's EntryID in a ParentMessageEntryID user
                // property.
                Assert.Equal(original.EntryID, reply.UserProperties["ParentMessageEntryID"].Value);
                // Send must succeed and remove the property, so the sent reply shows no
                // information when selected.
                Assert.True(host.Send(reply));
                Assert.Null(reply.UserProperties["ParentMessageEntryID"]);
                fTimeZoneInfo pane = Pane(host.ExplorerWindow.PaneRegion);
                host.Select(reply);
                Assert.Equal(ui.TextNoInformation, Time(pane));

                host.Select(host.Item("Quarterly figures"));
                // An inline reply replaces the selected mail's information with that of the mail
                // being answered.
                host.ReplyInline(host.Item("Meeting in Berlin"));
                Assert.Equal(SentAt(2025, 7, 3, 8, 45, ui.TextSentReplyInfo, "(UTC+0200)"), Sent(pane));
                host.CloseInline(false);
                // Once the inline response is closed, the selected mail's information comes back.
                Assert.Equal(SentAt(2025, 7, 1, 10, 31, ui.LabelSent, "(UTC+0530)"), Sent(pane));
            });
        }

        /// <summary>
        /// Clicks the time button, requires the zone popup to be open, selects the given display
        /// text and invokes the popup's private choose handler.
        /// </summary>
        static void PickZone(fTimeZoneInfo pane, string item)
        {
            Field<CustomButton>(pane, "buttonTime").PerformClick();
            object popup = Field<object>(pane, "popupTimeZones");
            Assert.True((bool)popup.GetType().GetProperty("PopupOpened").GetValue(popup));
            Field<ListBox>(popup, "listItems").SelectedItem = item;
            popup.GetType().GetMethod("choose", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(popup, null);
        }

        static string[] StoredZones()
        {
            // Pinned zones are a per-user multi-string of address=zone-ID entries under the
            // product key; a missing value reads as an empty list.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey("Software\\" + AddinExpress.AddIns.olSenderTimeZone.Localization.strings.ProductProtKey))
                return key.GetValue("CustomTimeZones") as string[] ?? new string[0];
        }

        [Fact]
        public void ZonePinnedFromThePopupIsStoredAndShownInExplorerPanes_FirstEntryRemovesIt()
        {
            Host host = StartWithPane();
            Ui.Do(() =>
            {
                Mail digest = host.Item("Weekly digest (no Date line)");
                host.Select(digest);
                fTimeZoneInfo explorerPane = Pane(host.ExplorerWindow.PaneRegion);
                fTimeZoneInfo inspectorPane = Pane(host.InspectorWindows[host.OpenInspector(digest)].PaneRegion);
                // A system zone with a bias of -540 minutes and no daylight rule (month 0), so its
                // offset of 9 hours east does not change with the date.
                var tokyo = AddinManager.Getinstance().SystemTimeZones.First(z => z.Bias == -540 && z.DaylightDate.wMonth == 0);

                // A zone pinned from the inspector must also reach the explorer pane, whose sent
                // label then ends with the zone's offset.
                PickZone(inspectorPane, tokyo.Display);
                Assert.Contains("news@example.org=" + tokyo.ID, StoredZones());
                Assert.Contains(Time(inspectorPane), SenderTime(540));
                Assert.Contains(Time(explorerPane), SenderTime(540));
                Assert.EndsWith("(UTC+0900)", Sent(explorerPane));

                // The first dropdown entry unpins the address. The stored entry goes and the pane
                // returns to the no-information text with the prompt.
                PickZone(explorerPane, ui.FirstDropDownItem);
                Assert.DoesNotContain(StoredZones(), z => z.StartsWith("news@example.org="));
                Assert.Equal(ui.TextNoInformation + ". " + string.Format(ui.TextToolTipFormat, "news@example.org"), Time(explorerPane));
                Assert.Null(Sent(explorerPane));
            });
        }

        [Fact]
        public void ClickOnThePaneTextOpensTheCustomizeDialog()
        {
            Host host = StartWithPane();
            Ui.Do(() => host.Select(host.Item("Quarterly figures")));
            // The label is fetched on the UI thread; its protected OnClick then runs inside
            // WithDialogs, so the settings dialog is recorded and closed.
            Control label = Ui.Get(() => Field<Control>(Pane(host.ExplorerWindow.PaneRegion), "labelSent"));
            var seen = Ui.WithDialogs(() => label.GetType().GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(label, new object[] { EventArgs.Empty }));
            // Recorded entries begin with the form's type name.
            Assert.Contains(seen, d => d.StartsWith("fTimeZoneSettings"));
        }

        [Fact]
        public void ColourSchemeChangeRecoloursEveryPane()
        {
            Host host = StartWithPane();
            Ui.Do(() =>
            {
                host.Select(host.Item("Quarterly figures"));
                // One explorer pane and one inspector pane, both of which must follow every scheme
                // change.
                var panes = new[] { Pane(host.ExplorerWindow.PaneRegion), Pane(host.InspectorWindows[host.OpenInspector(host.Item("Shipping schedule"))].PaneRegion) };
                foreach (var scheme in new[] { OfficeColorScheme.Black, OfficeColorScheme.White, OfficeColorScheme.DarkGray, OfficeColorScheme.Colorful })
                {
                    host.SetColorScheme(scheme);
                    // Black and DarkGray use the dark constants; White and Colorful use the light
                    // ones.
                    bool dark = scheme == OfficeColorScheme.Black || scheme == OfficeColorScheme.DarkGray;
                    foreach (fTimeZoneInfo pane in panes)
                    {
                        Assert.Equal(dark ? Consts.DarkThemeTextColor2 : Consts.LightThemeTextColor2, Field<Control>(pane, "labelSent").ForeColor);
                        Assert.Equal(dark ? Consts.DarkThemeTextColor : Consts.LightThemeTextColor, Field<CustomButton>(pane, "buttonTime").AdditionalCaptionColor);
                        Assert.Equal(dark ? Consts.DarkThemeBorderColor : Consts.LightThemeBorderColor, Field<Control>(pane, "lineControlBottom").ForeColor);
                        // The text is painted on the form's and the panel's background, which follow the scheme too.
                        Color back = dark ? Consts.DarkThemeBackColor : Consts.LightThemeBackColor;
                        Assert.Equal(new[] { back, back }, new[] { pane.BackColor, Field<Control>(pane, "panelControls").BackColor });
                        // The text colours must differ from the background so the text stays
                        // readable.
                        Assert.NotEqual(back, pane.ForeColor);
                        Assert.NotEqual(back, Field<Control>(pane, "labelSent").ForeColor);
                    }
                }
            });
        }
    }
}
