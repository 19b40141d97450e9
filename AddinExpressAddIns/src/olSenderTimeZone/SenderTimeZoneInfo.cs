/*
 * Holds the sender-time-zone state for one Outlook mail item and turns it into display text.
 * Refresh takes an entry ID or a MailItem and first resets all state. It then reads the sent time
 * and the sender's SMTP address, looks up a custom zone for that address, and parses the offset
 * and optional parenthesized abbreviation from the Date line of the transport header to resolve a
 * zone. IsDataAvailable gates the Formatted properties, and those properties prefer CustomTimeZone
 * over SenderTimeZone whenever it is set. The unsupported-version and trial flags override all
 * other text.
 */
using System.Reflection;
using System;
using Microsoft.Office.Interop.Outlook;
using Exception = System.Exception;

namespace AddinExpress.AddIns.olSenderTimeZone
{
    [System.Runtime.InteropServices.ComVisible(false)]
    class SenderTimeZoneInfo
    {
        /// <summary>
        /// TimeZoneInfo here is the class declared in this namespace. Name lookup finds it before
        /// System.TimeZoneInfo, which is only imported by the using directive.
        /// </summary>
        public TimeZoneInfo SenderTimeZone = null;
        public TimeZoneInfo CustomTimeZone = null;
        public string SenderSMTPAddress = String.Empty;
        public bool ShowInformation = true;
        /// <summary>
        /// Refresh overwrites this with MailItem.SentOn. SenderSubmitTimeLocal converts it with
        /// ToUniversalTime, and FormattedTimeOffset subtracts it from DateTime.Now.
        /// </summary>
        public DateTime SenderSubmitTimeUTC = DateTime.Now;
        private eDateState dateState;
        public bool IsReplyingMessage = false;
        public bool UnknownOutlookVersion = false;
        /// <summary>
        /// Filled by extractTimeZone from a parenthesized field such as "(EST)" and passed on to
        /// the zone lookup. extractFields resets it before each parse, so no abbreviation carries
        /// over from an earlier message.
        /// </summary>
        public string SenderTimeZoneAbbreviation = "";
		/// <summary>
		/// Setting Empty also drops both zones and the address, which lets the constructor, Refresh
		/// and its error path clear state through this one assignment. Ready and Missing leave
		/// those fields untouched.
		/// </summary>
		public eDateState DateState
        {
            get
            {
                return dateState;  
            }
            set
            {
                dateState = value;
                if (dateState == eDateState.Empty)
                {
                    this.SenderTimeZone = null;
                    this.CustomTimeZone = null;
                    this.SenderSMTPAddress = string.Empty;
                }
            }
        }
        /// <summary>
        /// A custom zone counts as data on its own, so a sender with a custom zone gets times shown
        /// even when the header carried no usable offset.
        /// </summary>
        public bool IsDataAvailable
        {
            get
            {
                if ((DateState == eDateState.Ready) || (this.CustomTimeZone != null))
                    return true;
                return false;
            }
        }

        public string SenderCurrentTime
        {
            get
            {
                if (this.IsDataAvailable)
                    return this.SenderCurrentDateTime.ToString(AddinManager.Getinstance().ShortTimePattern);
                return "";
            }
        }

        /// <summary>
        /// Converts the stored sent time to UTC, then adds the zone's offset in minutes at that
        /// instant, with the custom zone taking priority. For example, a returned offset of 120
        /// turns 08:00 UTC into 10:00.
        /// </summary>
        public DateTime SenderSubmitTimeLocal
        {
            get
            {
                DateTime resultTime = this.SenderSubmitTimeUTC.ToUniversalTime();
                int minutes = 0;
                if (this.CustomTimeZone != null)
                    minutes = Utils.GetTimeZoneOffsetFromDate(this.CustomTimeZone, resultTime);
                else
                    minutes = Utils.GetTimeZoneOffsetFromDate(this.SenderTimeZone, resultTime);
                resultTime = resultTime.AddMinutes(minutes);
                return resultTime;
            }
        }

        /// <summary>
        /// Performs the same calculation as SenderSubmitTimeLocal but starts from the current UTC
        /// clock. Without data it returns the local DateTime.Now instead of querying a null zone.
        /// </summary>
        public DateTime SenderCurrentDateTime
        {
            get
            {
                if (this.IsDataAvailable)
                {
                    DateTime resultTime = DateTime.UtcNow;
                    int minutes = 0;
                    if (this.CustomTimeZone != null)
                        minutes = Utils.GetTimeZoneOffsetFromDate(this.CustomTimeZone, resultTime);
                    else
                        minutes = Utils.GetTimeZoneOffsetFromDate(this.SenderTimeZone, resultTime);
                    resultTime = resultTime.AddMinutes(minutes);
                    return resultTime;
                }
                return DateTime.Now;
            }
        }

        public string FormattedTimeZoneOffset
        {
            get
            {
                string offsetStr = String.Empty;
                if (this.IsDataAvailable)
                {
                    DateTime currentTimeUTC = DateTime.UtcNow;
					int destinationOffset = 0;
                    if (this.CustomTimeZone != null)
                        destinationOffset = Utils.GetTimeZoneOffsetFromDate(this.CustomTimeZone, currentTimeUTC);
                    else
                        destinationOffset = Utils.GetTimeZoneOffsetFromDate(this.SenderTimeZone, currentTimeUTC);
                    // This is the sender's offset minus this machine's current offset, both in
                    // minutes. A sender offset of -300 with a local offset of +60 gives -360,
                    // which selects TextAhead and prints 6 hours.
                    int localOffset = destinationOffset - Convert.ToInt32(TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).TotalMinutes);
                    string suffix = localOffset < 0 ? Localization.ui.TextAhead : Localization.ui.TextBehind;
                    if (localOffset < 0)
                        localOffset = localOffset * -1;
                    // A TimeSpan built from minutes alone normalizes them, so 390 minutes reads
                    // back as Hours 6 and Minutes 30.
                    TimeSpan ts = new TimeSpan(0, localOffset, 0);
                    offsetStr = @"(" + Localization.ui.TextYouAre + " ";
                    // Equal offsets print TextTheSame with no ahead or behind suffix.
                    if (localOffset == 0)
                        offsetStr = offsetStr + Localization.ui.TextTheSame;
                    else
                    {
                        if (ts.Hours > 0)
                            offsetStr = offsetStr + ts.Hours + @" " + (ts.Hours == 1 ? Localization.ui.TextHour : Localization.ui.TextHours);
                        if (ts.Minutes > 0)
                            offsetStr = offsetStr + (ts.Hours > 0 ? @" " : "") + ts.Minutes + @" " + (ts.Minutes == 1 ? Localization.ui.TextMinute : Localization.ui.TextMinutes);
                        offsetStr = offsetStr + " " + suffix;
                    }
                    offsetStr = offsetStr + ")";
                }
                return offsetStr;
            }
        }

        public string FormattedTimeOffset
        {
            get
            {
                string offsetStr = "";
                if (this.IsDataAvailable)
                {
                    TimeSpan ts = default(TimeSpan);
                    // Measures the time elapsed since sending against the local clock.
                    ts = DateTime.Now.Subtract(this.SenderSubmitTimeUTC);

                    // A zero or negative span, meaning a sent time that is not in the past, falls
                    // back to the absolute sent time instead of an "ago" text.
                    if (ts.TotalSeconds > 0)
                    {
                        if (ts.Days > 0)
                            offsetStr = offsetStr + ts.Days + @" " + (ts.Days == 1 ? Localization.ui.TextDay : Localization.ui.TextDays);
                        if (ts.Hours > 0)
                            offsetStr = offsetStr + @" " + ts.Hours + @" " + (ts.Hours == 1 ? Localization.ui.TextHour : Localization.ui.TextHours);
                        if (ts.Minutes > 0)
                            offsetStr = offsetStr + @" " + ts.Minutes + @" " + (ts.Minutes == 1 ? Localization.ui.TextMinute : Localization.ui.TextMinutes);
                        // Seconds appear only when the span is under one minute. For 1 day, 3
                        // hours, 0 minutes and 40 seconds, only the day and hour parts are printed
                        // before TextAgo.
                        if ((ts.Days == 0) && (ts.Hours == 0) && (ts.Minutes == 0) && (ts.Seconds > 0))
                            offsetStr = offsetStr + @" " + ts.Seconds + @" " + (ts.Seconds == 1 ? Localization.ui.TextSecond : Localization.ui.TextSeconds);
                        offsetStr = offsetStr + " " + Localization.ui.TextAgo;
                    }
                    else
                        offsetStr = GetSentString(SentViewType.SentTime, false);
                }
                return offsetStr;
            }
        }

        /// <summary>
        /// Builds the main line in this order of checks: the unsupported-version message, then the
        /// trial text when ShowInformation is false, then the current time with offset and elapsed
        /// text plus the custom zone's name. When there is no data, it shows a no-information text
        /// that names the sender's address if one is known.
        /// </summary>
        public string FormattedTimeZoneString
        {
            get
            {
                string str;

                if (UnknownOutlookVersion)
                {
                    string ver = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
                    return string.Format(Templates.Localization.messages.NotSupportVersionFormat,
                        Localization.strings.ProductNameShort, ver);
                }

                if (! ShowInformation)
                    return Localization.ui.TextTrialLeft;

                str = Localization.ui.TextNoInformation;
                if (this.IsDataAvailable)
                {
                    str = string.Format(Localization.ui.TextMainFormat, this.SenderCurrentTime,
                        this.FormattedTimeZoneOffset, this.FormattedTimeOffset);
                    if (this.CustomTimeZone != null)
                        str += string.Format(Localization.ui.TextCustomTimeZone, this.CustomTimeZone.Display);
                }
                else
                {
                    if (this.SenderSMTPAddress != string.Empty)
                        str = Localization.ui.TextNoInformation + ".    " +
                            string.Format(Localization.ui.TextToolTipFormat, this.SenderSMTPAddress);
                }
                return str;
            }
        }

        /// <summary>
        /// A shorter variant of FormattedTimeZoneString that shows only the sender's current time,
        /// using the same order of checks.
        /// </summary>
        public string FormattedSendersTimeString
        {
            get
            {
                string str;

                if (UnknownOutlookVersion)
                {
                    String ver = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
                    return String.Format(Templates.Localization.messages.NotSupportVersionFormat,
                        Localization.strings.ProductNameShort, ver);
                }

                if (!ShowInformation)
                    return Localization.ui.TextTrialLeft;

                str = Localization.ui.TextNoInformation;
                if (IsDataAvailable)
                    str = String.Format(Localization.ui.TextFormatSendersTime, this.SenderCurrentTime);
                else if (this.SenderSMTPAddress != string.Empty)
                    str = Localization.ui.TextNoInformation + ". " +
                        String.Format(Localization.ui.TextToolTipFormat, SenderSMTPAddress);

                return str;
            }
        }

        /// <summary>
        /// Returns only the relative-offset text, and an empty string in every case without data,
        /// including the version and trial cases.
        /// </summary>
        public string FormattedAheadString
        {
            get
            {
                if (UnknownOutlookVersion)
                    return String.Empty;

                if (!ShowInformation)
                    return string.Empty;

                string returnString = string.Empty;

                if (this.IsDataAvailable)
                    returnString = this.FormattedTimeZoneOffset;
                else if (this.SenderSMTPAddress != string.Empty)
                    returnString = string.Empty;

                return returnString;
            }
        }

        public string GetSentString(SentViewType type)
        {
            return this.GetSentString(type, false);
        }

        /// <summary>
        /// SentTime yields the sender-local sent date and time in the add-in's long date and short
        /// time patterns, optionally followed by a "(UTC+hhmm)" suffix. Any other view type returns
        /// the elapsed-time text.
        /// </summary>
        public string GetSentString(SentViewType type, bool includeOffset)
        {
            return (type == SentViewType.SentTime) ? 
                this.SenderSubmitTimeLocal.ToString(AddinManager.Getinstance().LongDatePattern) + ", " +
                this.SenderSubmitTimeLocal.ToString(AddinManager.Getinstance().ShortTimePattern) + 
                (includeOffset ? " " + this.SenderTimeZoneOffsetStr : "") : 
                this.FormattedTimeOffset;
        }

        /// <summary>
        /// Uses the view type from AddinSettingsNew.SentViewType. Returns an empty string when
        /// there is no data, the Outlook version is unsupported or ShowInformation is false.
        /// </summary>
        public string FormattedSentString
        {
            get
            {
                if (UnknownOutlookVersion)
                    return String.Empty;

                if (!ShowInformation)
                    return string.Empty;

                string returnString = string.Empty;
                if (this.IsDataAvailable)
                    returnString = GetSentString(AddinSettingsNew.SentViewType);
                else if (SenderSMTPAddress != string.Empty)
                    returnString = string.Empty;
                
                return returnString;
            }
        }

        public string SenderTimeZoneOffsetStr
        {
            get
            {

                int minutes = 0;
                // The offset lookup receives the sender-local sent time here, not the UTC value.
                DateTime submitTime = this.SenderSubmitTimeLocal;
                if (this.CustomTimeZone != null)
                    minutes = Utils.GetTimeZoneOffsetFromDate(this.CustomTimeZone, submitTime);
                else
                    minutes = Utils.GetTimeZoneOffsetFromDate(this.SenderTimeZone, submitTime);
                // Splits the signed minute offset into hours and remainder. 330 gives "05" and
                // "30", then the missing sign is added as "+", giving "(UTC+0530)". -300 gives
                // "-05" and "00", giving "(UTC-0500)".
                string offset = String.Format("{0}{1}", (minutes / Consts.MinutesPerHour).ToString("00"), ((minutes < 0) ? -minutes % Consts.MinutesPerHour : minutes % Consts.MinutesPerHour).ToString("00"));
                if ( !offset.StartsWith("-") )
                    offset = offset.Insert(0, "+");

                return String.Format("(UTC{0})", offset);
            }
        }

        /// <summary>
        /// Assigning Empty runs the clearing in the DateState setter, so a new instance starts with
        /// no zones and no address.
        /// </summary>
        public SenderTimeZoneInfo()
        {
            DateState = eDateState.Empty;
        }

        public void Destroy()
        {
            //nothing to do here at the moment
        }

        /// <summary>
        /// Resolves the entry ID to an Outlook item and delegates to the MailItem overload. Empty
        /// IDs, items that are not found and items that are not a MailItem all return false.
        /// Exceptions are logged and also return false.
        /// </summary>
        public bool Refresh(String entryID, bool reply)
        {
            object mailItemObj = null;
            try
            {
                if (String.IsNullOrEmpty(entryID))
                    return false;
                mailItemObj = Utils.GetMailItemFromEntryID(entryID);
                if (mailItemObj == null)
                    return false;
                if (!(mailItemObj is Microsoft.Office.Interop.Outlook.MailItem))
                    return false;
                Microsoft.Office.Interop.Outlook.MailItem mailItem = (mailItemObj as Microsoft.Office.Interop.Outlook.MailItem);
                return Refresh(mailItem, reply);

            }
            catch (Exception e)
            {
                AddinManager.Logger.AddException("fTimeZoneSettings.Refresh", e);
            }
            finally
            {
                // Releases the COM reference once the MailItem overload has finished with it, on
                // every path where an item was obtained.
                if (mailItemObj != null)
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(mailItemObj);
            }
            return false;
        }

        /// <summary>
        /// Clears every result first, so a failed refresh never shows data left over from the
        /// previously viewed message. Returns IsDataAvailable, which can be true from the custom
        /// zone alone.
        /// </summary>
        public bool Refresh(Microsoft.Office.Interop.Outlook.MailItem mailItem, bool reply)
        {
            this.SenderTimeZone = null;
            this.CustomTimeZone = null;
            SenderSMTPAddress = String.Empty;
            this.DateState = eDateState.Empty;
            IsReplyingMessage = reply;


            try
            {
                if (mailItem != null)
                {
                    try
                    {
                        // The sent time is read before parsing because extractFields passes it to
                        // the zone lookup.
                        this.SenderSubmitTimeUTC = mailItem.SentOn;
                        SenderSMTPAddress = Utils.GetSenderSMTPAddress(mailItem);
                        // The custom zone is set before header parsing, so it survives a Missing
                        // parse result.
                        this.CustomTimeZone = Utils.GetCustomTimeZoneFor(SenderSMTPAddress);
                        eDateState state = eDateState.Empty;
                        state = extractFields(mailItem);
                        this.DateState = state;
                    }
                    catch (Exception)
                    {
                        // Any failure sets Empty, which through the setter also discards the
                        // custom zone and address read above.
                        this.DateState = eDateState.Empty;
                    }
                }
            }
            catch (Exception e)
            {
                AddinManager.Logger.AddException("fTimeZoneSettings.Refresh", e);
            }
            return this.IsDataAvailable;
        }

        /// <summary>
        /// Returns the text after the first header line that starts with the Date prefix, compared
        /// case-insensitively, or an empty string when no such line exists. Lines are split on '\n'
        /// only, and the final Trim removes a trailing '\r'.
        /// </summary>
        private string extractDateField(string headerText)
        {
            string result = string.Empty;
            try
            {
                string[] headerLines = headerText.Split('\n');
                for (int i = 0, k = headerLines.Length; i < k; i++)
                    if (headerLines[i].StartsWith(Consts.XHeaderStringStartsWith, true, null))
                    {
                        result = headerLines[i].Substring(Consts.XHeaderStringStartsWith.Length);
                        break;
                    }
            }
            catch (Exception e)
            {
                AddinManager.Logger.AddException("fTimeZoneSettings.extractDateField", e);
            }

            return result.Trim();
        }


        /// <summary>
        /// Picks the offset token from the Date value by walking its space-separated fields from
        /// the end. Trailing fields in parentheses set the abbreviation, and the first other field
        /// is returned. For "10:00:00 -0500 (EST)" the result is "-0500" and the abbreviation is
        /// "EST". If every field is parenthesized, the whole Date value is returned.
        /// </summary>
        private string extractTimeZone(string HeaderText)
        {
            string result = string.Empty;
            try
            {
                if ((HeaderText != string.Empty) && (HeaderText != null))
                {
                    string val = extractDateField(HeaderText);
                    string[] fields = val.Split(Convert.ToChar(32));
                    for (int i = fields.Length - 1; i >= 0; i--)
                    {
                        if (fields[i].StartsWith(@"(") && fields[i].EndsWith(@")"))
                            this.SenderTimeZoneAbbreviation = fields[i].Substring(1, fields[i].Length - 2);
                        else
                        {
                            val = fields[i];
                            break;
                        }
                    }

                    if ((val != string.Empty) && (val != null))
                        result = val;
                }
            }
            catch (Exception e)
            {
                AddinManager.Logger.AddException("fTimeZoneSettings.extractTimeZone", e);
            }
            return result.Trim();
        }

        /// <summary>
        /// Returns Ready only when an offset token of at least four characters was parsed and a
        /// zone was found for it. Parse errors, such as non-digit characters reaching
        /// Convert.ToInt32, are logged and leave Missing.
        /// </summary>
        private eDateState extractFields(Microsoft.Office.Interop.Outlook.MailItem mailItem)
        {
            eDateState result = eDateState.Missing;
            try
            {
                string headerText = Utils.GetTransportHeader(mailItem);
                SenderTimeZoneAbbreviation = "";
                string senderTimeZone = extractTimeZone(headerText);
                if ((senderTimeZone != string.Empty) && (senderTimeZone != null) && (senderTimeZone.Length >= 4))
                {
                    int hours = 0;
                    int minutes = 0;
                    bool sign = false;
                    // A five-character token is read as a sign, two hour digits and two minute
                    // digits. Any other length reads the first four characters as hhmm with no
                    // sign.
                    if (senderTimeZone.Length == 5)
                    {
                        hours = Convert.ToInt32(senderTimeZone.Substring(1, 2));
                        minutes = Convert.ToInt32(senderTimeZone.Substring(3, 2));
                        if (senderTimeZone.StartsWith("+"))
                            sign = true;
                    }
                    else
                    {
                        hours = Convert.ToInt32(senderTimeZone.Substring(0, 2));
                        minutes = Convert.ToInt32(senderTimeZone.Substring(2, 2));
                    }
                    int offsetMinutes = hours * Consts.MinutesPerHour + minutes;
                    // "+0530" gives 330, which the sign turns into -330, and the call below
                    // negates it again so 330 is passed. "-0500" gives 300, and -300 is passed.
                    if (sign)
                        offsetMinutes = offsetMinutes * -1;
                    // The sent time and abbreviation are passed along with the offset. A null
                    // result leaves the state at Missing.
                    this.SenderTimeZone = Utils.GetSenderTimeZoneFromUTCOffset(offsetMinutes * -1, this.SenderSubmitTimeUTC, this.SenderTimeZoneAbbreviation);
                    if (this.SenderTimeZone != null)
                        result = eDateState.Ready;
                }
            }
            catch (Exception e)
            {
                AddinManager.Logger.AddException("fTimeZoneSettings.extractFields", e);
            }
            return result;
        }
    }
}
