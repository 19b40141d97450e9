/*
 * Collects the add-in's shared constants and static values: the settings file name, names of
 * custom Outlook properties, Windows time-zone registry paths, the transport-header prefix used to
 * find the Date line, dark and light theme colors, and per-user application-data folders.
 * GetThreadInfoProperties builds a fresh properties object from the executing assembly's version,
 * the localized product strings, the help link and the product icon.
 */
using Microsoft.Office.Interop.Outlook;
using System.Drawing;
using System.Runtime.InteropServices;
using System;
using System.Reflection;

namespace AddinExpress.AddIns.olSenderTimeZone
{
    [System.Runtime.InteropServices.ComVisible(false)]
	class Consts
	{
		public const string SettingsPath = "";
        public const string SettingsFileName = "custom-time-zones.xml";

        /// <summary>
        /// Each call returns a new object. The version is the executing assembly's four-part
        /// version string, and the help link is passed through TryAddParams with no extra
        /// parameters.
        /// </summary>
        public static AddinExpress.AddIns.Common.ObdelixThreadInfoProperties GetThreadInfoProperties()
        {
            AddinExpress.AddIns.Common.ObdelixThreadInfoProperties threadInfoProperties = new AddinExpress.AddIns.Common.ObdelixThreadInfoProperties();
            string ver = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

            //set the new props values
            threadInfoProperties.InterfaceType = typeof(ObdelixSTZThread.STZThreadClass);
            threadInfoProperties.ProductVersion = ver;
            threadInfoProperties.ProductName = Localization.strings.ProductName;
            threadInfoProperties.ProductNameShort = Localization.strings.ProductNameShort;
            threadInfoProperties.ProductKeyPrefix = Localization.strings.ProductKeyPrefix;
            threadInfoProperties.ProductHomePage = Localization.strings.ProductHomePage;
            threadInfoProperties.ProductBuyPage = Localization.strings.ProductBuyPage;
            threadInfoProperties.HelpFilename =
                AddinExpress.AddIns.Common.obdelixHtmlHelp.TryAddParams(Localization.strings.ProductHelpLink, string.Empty);
            threadInfoProperties.ProductProtKey = Localization.strings.ProductProtKey;
            threadInfoProperties.ProductIcon = AddinImages.senders_time_zone;
            return threadInfoProperties;
        }
		public const string ContactPropertyTimeZoneDisplayName = "Sender's Time Zone";
		public const string ContactPropertyTimeZoneIDName = "SenderTimeZoneID";
		public const string ReplyedMailPropertyEntryID = "ParentMessageEntryID";
        public const string TimeZonesRegistryKeyNT = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Time Zones";
        public const string TimeZonesRegistryKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Time Zones";
		/// <summary>
		/// SenderTimeZoneInfo.extractDateField matches this case-insensitively at the start of a
		/// transport-header line. The trailing space belongs to the prefix, so the text cut off
		/// after it begins at the date itself.
		/// </summary>
		public const string XHeaderStringStartsWith = "DATE: ";
        /// <summary>
        /// Used both to split minute offsets into hours and minutes and to build minutes from
        /// parsed hours.
        /// </summary>
        public const int MinutesPerHour = 60;

        // DARK THEME
        public static Color DarkThemeTextColor = Color.FromArgb(255, 255, 255),
            DarkThemeTextColor2 = Color.FromArgb(240, 240, 240),
            DarkThemeTextColor3 = Color.FromArgb(255, 255, 255),
            DarkThemeBorderColor = Color.FromArgb(68, 68, 68),
            DarkThemeBackColor = Color.FromArgb(38, 38, 38);

        // LIGHT THEME
        public static Color LightThemeTextColor = Color.FromArgb(68, 68, 68),
            LightThemeTextColor2 = Color.FromArgb(102, 102, 102),
            LightThemeTextColor3 = Color.FromArgb(40, 40, 40),
            LightThemeBorderColor = Color.FromArgb(229, 229, 229),
            LightThemeBackColor = Color.White;

        public static string LocalAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        public static string RoamingAppData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        /// <summary>
        /// Static initializers run in textual order, so RoamingAppData must stay declared above
        /// this line. If it were declared below, it would still be null here, and Concat would
        /// return only the relative vendor folder.
        /// </summary>
        public static string AddinRoamingPath = string.Concat(RoamingAppData, "\\Example Vendor\\Sender Time Zone for Microsoft Outlook\\");
	}
}
