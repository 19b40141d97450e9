using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using Microsoft.Office.Interop.Outlook;
using AddinExpress.AddIns.Common.OL;
using Exception = System.Exception;

namespace AddinExpress.AddIns.olSenderTimeZone
{
    /// <summary>
    /// Outlook item helpers (reply link, sender address, headers) and the registry time zones.
    /// Offsets are minutes east of UTC; the registry biases are minutes west.
    /// </summary>
    [ComVisible(false)]
    static class Utils
    {
        private const string PR_TRANSPORT_MESSAGE_HEADERS = "http://schemas.microsoft.com/mapi/proptag/0x007D001E";
        private const string PR_SMTP_ADDRESS = "http://schemas.microsoft.com/mapi/proptag/0x39FE001E";

        #region items
        /// <summary>
        /// Returns the 1-based index of the named user property, or 0 when the item has none.
        /// </summary>
        private static int indexOfUserProperty(UserProperties properties, string name)
        {
            for (int i = 1; i <= properties.Count; i++)
            {
                UserProperty property = properties[i];
                try
                {
                    if (string.Compare(property.Name, name, true) == 0)
                        return i;
                }
                finally
                {
                    Marshal.ReleaseComObject(property);
                }
            }
            return 0;
        }

        public static void DeleteUserPropertyFromItem(object item, string name)
        {
            MailItem mailItem = item as MailItem;
            if (mailItem == null)
                return;
            UserProperties properties = mailItem.UserProperties;
            try
            {
                int index = indexOfUserProperty(properties, name);
                if (index > 0)
                    properties.Remove(index);
            }
            finally
            {
                Marshal.ReleaseComObject(properties);
            }
        }

        /// <summary>
        /// Links a reply to its original: the original's EntryID is kept in a text user property
        /// of the response until the response is sent.
        /// </summary>
        public static void SetReplyedEntryID(string originalEntryId, object response)
        {
            MailItem mailItem = response as MailItem;
            if (mailItem == null || string.IsNullOrEmpty(originalEntryId))
                return;
            UserProperties properties = mailItem.UserProperties;
            UserProperty property = null;
            try
            {
                property = properties.Add(Consts.ReplyedMailPropertyEntryID, OlUserPropertyType.olText);
                property.Value = originalEntryId;
            }
            finally
            {
                if (property != null) Marshal.ReleaseComObject(property);
                Marshal.ReleaseComObject(properties);
            }
        }

        /// <summary>
        /// The original's EntryID stored by SetReplyedEntryID; null when the item is not a reply.
        /// </summary>
        public static string GetRepliedEntryID(object item)
        {
            MailItem mailItem = item as MailItem;
            if (mailItem == null)
                return null;
            UserProperties properties = mailItem.UserProperties;
            UserProperty property = null;
            try
            {
                int index = indexOfUserProperty(properties, Consts.ReplyedMailPropertyEntryID);
                if (index == 0)
                    return null;
                property = properties[index];
                return property.Value as string;
            }
            finally
            {
                if (property != null) Marshal.ReleaseComObject(property);
                Marshal.ReleaseComObject(properties);
            }
        }

        public static bool IsOutboxFolder(object explorer)
        {
            Explorer outlookExplorer = explorer as Explorer;
            if (outlookExplorer == null)
                return false;
            MAPIFolder folder = outlookExplorer.CurrentFolder;
            try
            {
                return folder != null && obdelixOutlookUtils.OutboxFoldersIDs.Contains(folder.EntryID);
            }
            finally
            {
                if (folder != null) Marshal.ReleaseComObject(folder);
            }
        }

        /// <summary>
        /// True for a mail the current user sent. Outlook marks received mail as sent too, so the
        /// sender's address is compared with the current user's.
        /// </summary>
        public static bool IsSentItem(object item)
        {
            MailItem mailItem = item as MailItem;
            if (mailItem == null || !mailItem.Sent)
                return false;
            _NameSpace session = null;
            Recipient currentUser = null;
            AddressEntry addressEntry = null;
            try
            {
                session = obdelixOutlookUtils.Application.outlookApp.Session;
                currentUser = session.CurrentUser;
                addressEntry = currentUser.AddressEntry;
                string userAddress = getSMTPAddress(addressEntry);
                return !string.IsNullOrEmpty(userAddress) && string.Compare(userAddress, GetSenderSMTPAddress(mailItem), true) == 0;
            }
            catch (Exception e)
            {
                AddinManager.Logger.AddException("Utils.IsSentItem", e);
                return false;
            }
            finally
            {
                if (addressEntry != null) Marshal.ReleaseComObject(addressEntry);
                if (currentUser != null) Marshal.ReleaseComObject(currentUser);
                if (session != null) Marshal.ReleaseComObject(session);
            }
        }

        /// <summary>
        /// Fails when the store has no item with that EntryID; null for an item that is not a mail.
        /// </summary>
        public static MailItem GetMailItemFromEntryID(string entryID)
        {
            _NameSpace session = obdelixOutlookUtils.Application.outlookApp.Session;
            try
            {
                return session.GetItemFromID(entryID) as MailItem;
            }
            finally
            {
                Marshal.ReleaseComObject(session);
            }
        }

        /// <summary>
        /// Exchange entries give their primary SMTP address; other entries their PR_SMTP_ADDRESS.
        /// </summary>
        private static string getSMTPAddress(AddressEntry addressEntry)
        {
            ExchangeUser exchangeUser = null;
            PropertyAccessor accessor = null;
            try
            {
                if (addressEntry.AddressEntryUserType == OlAddressEntryUserType.olExchangeUserAddressEntry ||
                    addressEntry.AddressEntryUserType == OlAddressEntryUserType.olExchangeRemoteUserAddressEntry)
                {
                    exchangeUser = addressEntry.GetExchangeUser();
                    if (exchangeUser != null)
                        return exchangeUser.PrimarySmtpAddress;
                }
                accessor = addressEntry.PropertyAccessor;
                return accessor.GetProperty(PR_SMTP_ADDRESS) as string;
            }
            finally
            {
                if (exchangeUser != null) Marshal.ReleaseComObject(exchangeUser);
                if (accessor != null) Marshal.ReleaseComObject(accessor);
            }
        }

        /// <summary>
        /// SenderEmailAddress, or for Exchange senders ("EX") the SMTP address of their address
        /// entry; "" when it cannot be read.
        /// </summary>
        public static string GetSenderSMTPAddress(MailItem mailItem)
        {
            string result = null;
            AddressEntry sender = null;
            try
            {
                if (mailItem.SenderEmailType == "EX")
                {
                    sender = mailItem.Sender;
                    if (sender != null)
                        result = getSMTPAddress(sender);
                }
                else
                    result = mailItem.SenderEmailAddress;
            }
            catch (Exception e)
            {
                AddinManager.Logger.AddException("Utils.GetSenderSMTPAddress", e);
            }
            finally
            {
                if (sender != null) Marshal.ReleaseComObject(sender);
            }
            return result ?? string.Empty;
        }

        /// <summary>
        /// The internet headers of a received mail; "" when the mail has none.
        /// </summary>
        public static string GetTransportHeader(MailItem mailItem)
        {
            PropertyAccessor accessor = null;
            try
            {
                accessor = mailItem.PropertyAccessor;
                return (accessor.GetProperty(PR_TRANSPORT_MESSAGE_HEADERS) as string) ?? string.Empty;
            }
            catch (Exception)
            {
                return string.Empty;
            }
            finally
            {
                if (accessor != null) Marshal.ReleaseComObject(accessor);
            }
        }
        #endregion

        #region time zones
        /// <summary>
        /// The list AddinManager loaded at start, or the registry's when there is no manager yet.
        /// </summary>
        private static List<TimeZoneInfo> systemTimeZones()
        {
            AddinManager manager = AddinManager.Getinstance();
            if (manager != null && manager.SystemTimeZones != null)
                return manager.SystemTimeZones;
            return GetSystemTimeZones();
        }

        /// <summary>
        /// Reads HKLM "Time Zones": one subkey per zone (Display, Std, Dlt and the binary TZI laid
        /// out as REG_TIME_ZONE_INFORMATION), sorted from west to east, then by display name.
        /// </summary>
        public static List<TimeZoneInfo> GetSystemTimeZones()
        {
            List<TimeZoneInfo> result = new List<TimeZoneInfo>();
            RegistryKey zonesKey = Registry.LocalMachine.OpenSubKey(Consts.TimeZonesRegistryKeyNT) ??
                Registry.LocalMachine.OpenSubKey(Consts.TimeZonesRegistryKey);
            if (zonesKey == null)
                return result;
            try
            {
                foreach (string id in zonesKey.GetSubKeyNames())
                {
                    using (RegistryKey zoneKey = zonesKey.OpenSubKey(id))
                    {
                        byte[] tzi = zoneKey.GetValue("TZI") as byte[];
                        if (tzi == null || tzi.Length < Marshal.SizeOf(typeof(REG_TIME_ZONE_INFORMATION)))
                            continue;
                        GCHandle handle = GCHandle.Alloc(tzi, GCHandleType.Pinned);
                        REG_TIME_ZONE_INFORMATION info;
                        try
                        {
                            info = (REG_TIME_ZONE_INFORMATION)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(REG_TIME_ZONE_INFORMATION));
                        }
                        finally
                        {
                            handle.Free();
                        }
                        TimeZoneInfo timeZone = new TimeZoneInfo();
                        timeZone.ID = id;
                        timeZone.Display = zoneKey.GetValue("Display", id) as string;
                        timeZone.StandardName = zoneKey.GetValue("Std", string.Empty) as string;
                        timeZone.DaylightName = zoneKey.GetValue("Dlt", string.Empty) as string;
                        timeZone.StandardAbbr = abbreviation(timeZone.StandardName);
                        timeZone.DaylightAbbr = abbreviation(timeZone.DaylightName);
                        timeZone.Bias = info.Bias;
                        timeZone.StandardBias = info.StandardBias;
                        timeZone.DaylightBias = info.DaylightBias;
                        timeZone.StandardDate = info.StandardDate;
                        timeZone.DaylightDate = info.DaylightDate;
                        timeZone.StandardBiasFull = info.Bias + info.StandardBias;
                        timeZone.DaylightBiasFull = info.Bias + info.DaylightBias;
                        result.Add(timeZone);
                    }
                }
            }
            catch (Exception e)
            {
                AddinManager.Logger.AddException("Utils.GetSystemTimeZones", e);
            }
            finally
            {
                zonesKey.Close();
            }
            result.Sort((a, b) => a.Bias != b.Bias ? b.Bias.CompareTo(a.Bias) : string.Compare(a.Display, b.Display));
            return result;
        }

        /// <summary>
        /// A one-word name is taken as it is ("CEST"); otherwise the initials of its words
        /// ("Pacific Daylight Time" gives "PDT").
        /// </summary>
        private static string abbreviation(string name)
        {
            if (string.IsNullOrEmpty(name) || name.IndexOf(' ') < 0)
                return name;
            string result = string.Empty;
            foreach (string word in name.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                if (char.IsLetter(word[0]))
                    result += char.ToUpperInvariant(word[0]);
            return result;
        }

        /// <summary>
        /// The local time at which a yearly rule applies in the given year: weekday wDayOfWeek of
        /// week wDay (5 = the last one) of month wMonth. A rule with a year is a fixed date.
        /// </summary>
        private static DateTime transitionDate(SYSTEMTIME rule, int year)
        {
            DateTime date;
            if (rule.wYear != 0)
                date = new DateTime(rule.wYear, rule.wMonth, rule.wDay);
            else
            {
                date = new DateTime(year, rule.wMonth, 1);
                date = date.AddDays((rule.wDayOfWeek - (int)date.DayOfWeek + 7) % 7 + (rule.wDay - 1) * 7);
                while (date.Month != rule.wMonth)
                    date = date.AddDays(-7);
            }
            return date.AddHours(rule.wHour).AddMinutes(rule.wMinute).AddSeconds(rule.wSecond).AddMilliseconds(rule.wMilliseconds);
        }

        /// <summary>
        /// Minutes east of UTC in the zone at the given UTC instant, daylight saving included; 0
        /// for no zone. DST begins at DaylightDate in standard time and ends at StandardDate in
        /// daylight time; in the southern hemisphere it spans the new year.
        /// </summary>
        public static int GetTimeZoneOffsetFromDate(TimeZoneInfo timeZone, DateTime utc)
        {
            if (timeZone == null)
                return 0;
            bool daylight = false;
            if (timeZone.StandardDate.wMonth != 0 && timeZone.DaylightDate.wMonth != 0)
            {
                DateTime standardTime = utc.AddMinutes(-timeZone.StandardBiasFull);
                DateTime daylightTime = utc.AddMinutes(-timeZone.DaylightBiasFull);
                DateTime daylightStart = transitionDate(timeZone.DaylightDate, standardTime.Year);
                DateTime daylightEnd = transitionDate(timeZone.StandardDate, standardTime.Year);
                if (daylightStart < daylightEnd)
                    daylight = standardTime >= daylightStart && daylightTime < daylightEnd;
                else
                    daylight = standardTime >= daylightStart || daylightTime < daylightEnd;
            }
            return -(daylight ? timeZone.DaylightBiasFull : timeZone.StandardBiasFull);
        }

        /// <summary>
        /// The system zone whose offset at the send time equals the header's (minutes east), the
        /// first one whose abbreviation matches the header's if any; null when none has it.
        /// </summary>
        public static TimeZoneInfo GetSenderTimeZoneFromUTCOffset(int offset, DateTime sent, string abbreviation)
        {
            DateTime sentUTC = sent.ToUniversalTime();
            TimeZoneInfo result = null;
            foreach (TimeZoneInfo timeZone in systemTimeZones())
            {
                if (GetTimeZoneOffsetFromDate(timeZone, sentUTC) != offset)
                    continue;
                if (!string.IsNullOrEmpty(abbreviation) &&
                    (string.Compare(timeZone.StandardAbbr, abbreviation, true) == 0 || string.Compare(timeZone.DaylightAbbr, abbreviation, true) == 0))
                    return timeZone;
                if (result == null)
                    result = timeZone;
            }
            return result;
        }

        /// <summary>
        /// The zone pinned to the address in the settings; null when there is none.
        /// </summary>
        public static TimeZoneInfo GetCustomTimeZoneFor(string smtpAddress)
        {
            if (string.IsNullOrEmpty(smtpAddress))
                return null;
            foreach (CustomTimeZone customTimeZone in AddinSettingsNew.CustomTimeZones)
                if (string.Compare(customTimeZone.Email, smtpAddress) == 0)
                    foreach (TimeZoneInfo timeZone in systemTimeZones())
                        if (timeZone.ID == customTimeZone.TimeZoneID)
                            return timeZone;
            return null;
        }

        public static TimeZoneInfo GetTimeZoneFromDisplayName(string displayName)
        {
            foreach (TimeZoneInfo timeZone in systemTimeZones())
                if (timeZone.Display == displayName)
                    return timeZone;
            return null;
        }
        #endregion
    }
}
