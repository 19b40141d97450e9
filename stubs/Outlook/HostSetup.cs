// Part of the Outlook stand-in: what Windows and the COM runtime would provide (time-zone registry key, ReleaseComObject).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using HarmonyLib;
using Microsoft.Win32;

namespace OutlookStandIn
{
    public static class HostSetup
    {
        public const string TimeZonesKey = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Time Zones";
        static readonly string[] areas = { "Africa", "America", "Antarctica", "Asia", "Atlantic", "Australia", "Europe", "Indian", "Pacific" };
        static bool patched;

        // Writes one subkey per zone of this machine's zone database when the key is missing or empty.
        public static bool FillTimeZoneRegistry()
        {
            using (RegistryKey existing = Registry.LocalMachine.OpenSubKey(TimeZonesKey))
                if (existing != null && existing.SubKeyCount > 0)
                    return false;
            using (RegistryKey root = Registry.LocalMachine.CreateSubKey(TimeZonesKey))
                foreach (TimeZoneInfo zone in TimeZoneInfo.GetSystemTimeZones().Where(z => z.Id != "UTC").Concat(new[] { TimeZoneInfo.Utc }))
                {
                    int slash = zone.Id.IndexOf('/');
                    if (zone.Id != "UTC" && (slash < 0 || !areas.Contains(zone.Id.Substring(0, slash))))
                        continue;
                    // A registry key name can't hold '/', so IANA ids are written with '-'.
                    using (RegistryKey key = root.CreateSubKey(zone.Id.Replace('/', '-')))
                    {
                        key.SetValue("Display", DisplayOf(zone));
                        key.SetValue("Std", zone.StandardName);
                        byte[] tzi = TziOf(zone, DateTime.Now.Year);
                        key.SetValue("Dlt", tzi[8] == 0 || string.IsNullOrEmpty(zone.DaylightName) ? zone.StandardName : zone.DaylightName);
                        key.SetValue("TZI", tzi, RegistryValueKind.Binary);
                    }
                }
            return true;
        }

        public static string DisplayOf(TimeZoneInfo zone)
        {
            if (zone.DisplayName.StartsWith("(UTC"))
                return zone.DisplayName;
            TimeSpan o = zone.BaseUtcOffset;
            string name = zone.DisplayName.Length > 6 ? zone.DisplayName : zone.Id.Replace('_', ' ');
            return string.Format("(UTC{0}{1:hh\\:mm}) {2}", o < TimeSpan.Zero ? "-" : "+", o.Duration(), name);
        }

        // REG_TIME_ZONE_INFORMATION: Bias, StandardBias, DaylightBias, SYSTEMTIME StandardDate, SYSTEMTIME DaylightDate.
        public static byte[] TziOf(TimeZoneInfo zone, int year)
        {
            var m = new MemoryStream();
            var w = new BinaryWriter(m);
            w.Write(-(int)zone.BaseUtcOffset.TotalMinutes);
            w.Write(0);
            TimeZoneInfo.AdjustmentRule rule = zone.GetAdjustmentRules().FirstOrDefault(r => r.DaylightDelta != TimeSpan.Zero
                && r.DateStart.Year <= year && r.DateEnd.Year >= year);
            w.Write(rule == null ? 0 : -(int)rule.DaylightDelta.TotalMinutes);
            WriteSystemTime(w, rule == null ? (TimeZoneInfo.TransitionTime?)null : rule.DaylightTransitionEnd, rule == null ? year : rule.DateEnd.Year);
            WriteSystemTime(w, rule == null ? (TimeZoneInfo.TransitionTime?)null : rule.DaylightTransitionStart, rule == null ? year : rule.DateStart.Year);
            return m.ToArray();
        }

        // SYSTEMTIME as a transition rule: wMonth, wDayOfWeek, wDay = week 1..5 (5 = last), wHour, wMinute; all 0 without DST.
        static void WriteSystemTime(BinaryWriter w, TimeZoneInfo.TransitionTime? transition, int year)
        {
            short[] st = new short[8];
            if (transition.HasValue)
            {
                TimeZoneInfo.TransitionTime t = transition.Value;
                // Rules read from tzdata end at hh:59:59; Windows keeps the whole minute.
                int minutes = Math.Min((int)Math.Ceiling(t.TimeOfDay.TimeOfDay.TotalMinutes), 24 * 60 - 1);
                st[1] = (short)t.Month;
                if (t.IsFixedDateRule)
                {
                    DateTime date = new DateTime(year, t.Month, Math.Min(t.Day, DateTime.DaysInMonth(year, t.Month)));
                    st[2] = (short)date.DayOfWeek;
                    st[3] = (short)(date.Day + 7 > DateTime.DaysInMonth(year, t.Month) ? 5 : (date.Day - 1) / 7 + 1);
                }
                else
                {
                    st[2] = (short)t.DayOfWeek;
                    st[3] = (short)t.Week;
                }
                st[4] = (short)(minutes / 60);
                st[5] = (short)(minutes % 60);
            }
            foreach (short s in st)
                w.Write(s);
        }

        // Marshal.ReleaseComObject throws on Mono for objects that are not COM objects; the stand-in's
        // Outlook objects are plain objects, so the patched call returns 0 for them.
        public static void PatchReleaseComObject()
        {
            if (patched)
                return;
            new Harmony("OutlookStandIn.ReleaseComObject").Patch(typeof(Marshal).GetMethod("ReleaseComObject", new[] { typeof(object) }),
                prefix: new HarmonyMethod(typeof(HostSetup).GetMethod(nameof(ReleasePrefix), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)));
            patched = true;
        }

        static bool ReleasePrefix(object __0, ref int __result)
        {
            if (__0 != null && Marshal.IsComObject(__0))
                return true;
            __result = 0;
            return false;
        }
    }
}
