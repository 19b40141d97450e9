/*
 * Checks how the add-in derives a sender's time zone, using mail objects built by reflection and
 * an environment prepared by TestEnv.Init, which every test calls first.
 * SenderTimeZoneInfo.Refresh reads a mail's Date: header and sent time to give a date state, the
 * sender zone, the sender's local submit time and the pane's offset text. The other tests check
 * Utils against the loaded zone list and System.TimeZoneInfo, and check that per-address custom
 * zones are stored and removed through AddinSettingsNew.
 */
using System;
using System.Linq;
using System.Reflection;
using AddinExpress.AddIns.olSenderTimeZone;
using OutlookStandIn;
using Xunit;
using Tzi = AddinExpress.AddIns.olSenderTimeZone.TimeZoneInfo;
using ui = AddinExpress.AddIns.olSenderTimeZone.Localization.ui;

namespace olSenderTimeZone.Tests
{
    // The rules the pane rests on: header Date: offsets, registry TZI zones and their daylight saving, custom zones.
    public class TimeZoneRulesTests
    {
        static Mail NewMail(string headers, DateTime sentOn)
        {
            // Mail has no public constructor, so Activator is asked for a non-public instance
            // constructor taking null and "rules"; the properties are then set through reflection
            // rather than by direct assignment.
            var m = (Mail)Activator.CreateInstance(typeof(Mail), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { null, "rules" }, null);
            typeof(Mail).GetProperty("Headers").SetValue(m, headers);
            typeof(Mail).GetProperty("SentOn").SetValue(m, sentOn);
            typeof(Mail).GetProperty("SenderEmailAddress").SetValue(m, "rules@example.org");
            return m;
        }

        /// <summary>
        /// Each row gives a Date: header line, the UTC instant it denotes, the expected offset in
        /// minutes, the zone text and an expected abbreviation. For example, 10:00 at +0530 is
        /// 04:30 UTC with offset 330. The header name matches without regard to case, while a null
        /// offset marks lines expected to give Missing: no space after the colon, a GMT name
        /// instead of a numeric offset, or no Date: line at all.
        /// </summary>
        [Theory]
        [InlineData("Date: Tue, 1 Jul 2025 10:00:00 +0530", "2025-07-01T04:30:00Z", 330, "(UTC+0530)", null)]
        [InlineData("date: Wed, 15 Jan 2025 10:00:00 -0330 (NST)", "2025-01-15T13:30:00Z", -210, "(UTC-0330)", null)]
        [InlineData("Date: Tue, 1 Jul 2025 10:00:00 -0500 (EST)", "2025-07-01T15:00:00Z", -300, "(UTC-0500)", "EST")]
        [InlineData("Date: Tue, 1 Jul 2025 10:00:00 -0500 (CDT)", "2025-07-01T15:00:00Z", -300, "(UTC-0500)", "CDT")]
        [InlineData("Date:Tue, 1 Jul 2025 10:00:00 +0200", "2025-07-01T08:00:00Z", null, null, null)]
        [InlineData("Date: Tue, 1 Jul 2025 10:00:00 GMT", "2025-07-01T10:00:00Z", null, null, null)]
        [InlineData("Subject: no date line", "2025-07-01T10:00:00Z", null, null, null)]
        public void HeaderDateGivesSenderZoneOffsetAndLocalSentTime(string dateLine, string utc, int? offset, string zoneText, string abbr)
        {
            TestEnv.Init();
            DateTime sentUtc = DateTime.Parse(utc).ToUniversalTime();
            var info = new SenderTimeZoneInfo();
            // SentOn is given in machine local time, so the same UTC instant is described whatever
            // zone the test machine uses.
            info.Refresh(NewMail("From: x <rules@example.org>\r\n" + dateLine + "\r\nTo: y\r\n", sentUtc.ToLocalTime()), false);
            if (offset == null)
            {
                Assert.Equal(eDateState.Missing, info.DateState);
                Assert.Equal("", info.FormattedTimeZoneOffset);
                return;
            }
            Assert.Equal(eDateState.Ready, info.DateState);
            // The offset is read at the sent instant, so a daylight zone chosen by abbreviation
            // must give the header's offset at that moment.
            Assert.Equal(offset, Utils.GetTimeZoneOffsetFromDate(info.SenderTimeZone, sentUtc));
            if (abbr != null)
                Assert.Contains(abbr, new[] { info.SenderTimeZone.StandardAbbr, info.SenderTimeZone.DaylightAbbr });
            // The sender's wall clock is the one in the header, and the pane's zone text matches it.
            Assert.Equal(new DateTime(sentUtc.Year, sentUtc.Month, sentUtc.Day, 10, 0, 0), info.SenderSubmitTimeLocal);
            Assert.Equal(zoneText, info.SenderTimeZoneOffsetStr);
            // diff is the sender offset minus the machine offset, both taken now. With a +0530
            // sender on a UTC machine, diff is 330, so the text must end with " 5 " + TextHours +
            // " 30 " + TextMinutes + " " + TextBehind + ")". When diff is 0, the suffix is not
            // checked.
            int diff = Utils.GetTimeZoneOffsetFromDate(info.SenderTimeZone, DateTime.UtcNow) - (int)DateTimeOffset.Now.Offset.TotalMinutes;
            if (diff != 0)
                Assert.EndsWith(" " + Math.Abs(diff) / 60 + " " + (Math.Abs(diff) / 60 == 1 ? ui.TextHour : ui.TextHours) + (Math.Abs(diff) % 60 == 0 ? "" : " " + Math.Abs(diff) % 60 + " " + ui.TextMinutes) + " " + (diff < 0 ? ui.TextAhead : ui.TextBehind) + ")", info.FormattedTimeZoneOffset);
        }

        [Fact]
        public void RegistryZonesReadTziLayoutAndSortWestToEast()
        {
            TestEnv.Init();
            var zones = Utils.GetSystemTimeZones();
            Tzi berlin = zones.Single(z => z.ID == "europe-berlin"), kolkata = zones.Single(z => z.ID == "asia-kolkata");
            // Bias is minutes west of UTC, the negated offset, so Berlin at UTC+1 holds -60, and
            // -120 in daylight time.
            Assert.Equal(new[] { -60, -60, -120 }, new[] { berlin.Bias, berlin.StandardBiasFull, berlin.DaylightBiasFull });
            // Daylight from the last Sunday of March 02:00, standard from the last Sunday of October 03:00.
            Assert.Equal(new short[] { 3, 0, 5, 2, 10, 0, 5, 3 }, new[] { berlin.DaylightDate.wMonth, berlin.DaylightDate.wDayOfWeek, berlin.DaylightDate.wDay, berlin.DaylightDate.wHour,
                berlin.StandardDate.wMonth, berlin.StandardDate.wDayOfWeek, berlin.StandardDate.wDay, berlin.StandardDate.wHour });
            Assert.Equal(new[] { "CET", "CEST" }, new[] { berlin.StandardAbbr, berlin.DaylightAbbr });
            Assert.Contains("Berlin", berlin.Display);
            Assert.Equal(-330, kolkata.StandardBiasFull);
            // A wMonth of 0 means the zone has no daylight transition.
            Assert.Equal(0, kolkata.DaylightDate.wMonth);
            // Each pair of neighbours must have a Bias that does not rise, which orders the list
            // from west to east while allowing equal offsets.
            Assert.True(zones.Zip(zones.Skip(1), (a, b) => a.Bias >= b.Bias).All(x => x));
        }

        // Every half hour of this year (the registry holds this year's rules) against the zone database.
        [Theory]
        [InlineData("Europe/Berlin")]
        [InlineData("America/New_York")]
        [InlineData("America/St_Johns")]
        [InlineData("Australia/Sydney")]
        [InlineData("Asia/Kolkata")]
        public void OffsetFollowsDaylightSavingRulesAllYear(string id)
        {
            TestEnv.Init();
            // An IANA ID maps to the list's ID by turning '/' into '-' and lowering the case, so
            // Europe/Berlin becomes europe-berlin.
            Tzi zone = Utils.GetSystemTimeZones().Single(z => z.ID == id.Replace('/', '-').ToLowerInvariant());
            System.TimeZoneInfo system = System.TimeZoneInfo.FindSystemTimeZoneById(id);
            int year = DateTime.Now.Year;
            // Stepping 30 minutes through the year in UTC gives 17520 checks, or 17568 in a leap
            // year, which covers each transition instant.
            for (DateTime t = new DateTime(year, 1, 1, 0, 0, 0, DateTimeKind.Utc); t.Year == year; t = t.AddMinutes(30))
                Assert.True((int)system.GetUtcOffset(t).TotalMinutes == Utils.GetTimeZoneOffsetFromDate(zone, t), id + " at " + t.ToString("u"));
            // A null zone gives an offset of 0.
            Assert.Equal(0, Utils.GetTimeZoneOffsetFromDate(null, DateTime.UtcNow));
        }

        [Fact]
        public void UtcOffsetMatchPrefersHeaderAbbreviation()
        {
            TestEnv.Init();
            DateTime july = new DateTime(DateTime.Now.Year, 7, 1, 12, 0, 0, DateTimeKind.Utc);
            Assert.Equal("EST", Utils.GetSenderTimeZoneFromUTCOffset(-300, july, "EST").StandardAbbr);
            // The lowercase "cdt" still matches the CDT daylight name.
            Assert.Equal("CDT", Utils.GetSenderTimeZoneFromUTCOffset(-300, july, "cdt").DaylightAbbr);
            // Berlin is +0200 in July: a +0100 header must not give it.
            Assert.Equal(60, Utils.GetTimeZoneOffsetFromDate(Utils.GetSenderTimeZoneFromUTCOffset(60, july, "CET"), july));
            // No zone has an offset of 17 minutes, so the lookup gives null.
            Assert.Null(Utils.GetSenderTimeZoneFromUTCOffset(17, july, ""));
        }

        [Fact]
        public void CustomZonesRoundTripThroughRegistry()
        {
            TestEnv.Init();
            var zones = Utils.GetSystemTimeZones();
            Tzi tokyo = zones.Single(z => z.ID == "asia-tokyo"), berlin = zones.Single(z => z.ID == "europe-berlin");
            // Setting the list to null makes the getter load it again, so stored() shows what was
            // persisted as email=id pairs joined by ';'.
            Func<string> stored = () => { AddinSettingsNew.CustomTimeZones = null; return string.Join(";", AddinSettingsNew.CustomTimeZones.Select(c => c.Email + "=" + c.TimeZoneID)); };
            // Entries already present are recorded so that only the tail is checked and the end
            // state can be compared with the start.
            string before = stored();
            AddinSettingsNew.AddCustomTimeZone(tokyo, "a@rules.example");
            AddinSettingsNew.AddCustomTimeZone(berlin, "news=b@rules.example");
            // Adding an address again replaces its zone and moves it to the end, which is why
            // tokyo is gone and a@ follows news=b@.
            AddinSettingsNew.AddCustomTimeZone(berlin, "a@rules.example");
            Assert.EndsWith("news=b@rules.example=europe-berlin;a@rules.example=europe-berlin", stored());
            Assert.Equal("europe-berlin", Utils.GetCustomTimeZoneFor("a@rules.example").ID);
            AddinSettingsNew.RemoveCustomTimeZone("a@rules.example");
            Assert.EndsWith("news=b@rules.example=europe-berlin", stored());
            Assert.Null(Utils.GetCustomTimeZoneFor("a@rules.example"));
            AddinSettingsNew.RemoveCustomTimeZone("news=b@rules.example");
            // Removing both test addresses restores the stored list to its state before the test.
            Assert.Equal(before, stored());
        }
    }
}
