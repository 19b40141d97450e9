/*
 * Checks whether a host Office application's major version falls within the supported range, and
 * formats the localized not-supported text. The three-argument check adds a notice to the user and
 * opens the download page when the host is too new.
 */
using System;
using System.Diagnostics;
using Microsoft.Win32;
using System.Windows.Forms;
using System.IO.Compression;


namespace AddinExpress.AddIns.Common
{
    public static class obdelixOfficeUtils
    {
        private const int OFFICE_2000 = 9;
        private const int OFFICE_2002 = 10;
        private const int OFFICE_2003 = 11;
        private const int OFFICE_2007 = 12;
        private const int OFFICE_2010 = 14;
        private const int OFFICE_2013 = 15;
        private const int OFFICE_2016 = 16;
        /// <summary>
        /// Upper bound for the host major version. A host reporting 16 passes every check below,
        /// and one reporting 17 fails.
        /// </summary>
        private const int OFFICE_LATEST_SUPPORTED_VERSION = OFFICE_2016;

        private const string urlIxnenexAddInDownload = "http://www.ixnenex.com/downloads/";
        private const string urlIxnenexAddInDownloadDisplayText = "www.ixnenex.com";

        public static string GetNotSupportedVersionMessage(string productNameShort, string productVersion)
        {
            // Both message builders fill slots 0 and 1 of the same localized template.
            return string.Format(AddinExpress.AddIns.Templates.Localization.messages.NotSupportVersionFormat,
                productNameShort, productVersion);
        }

        public static string GetNotSupportedVersionCollectionMessage(string collectionName, string collectionVersion)
        {
            return string.Format(AddinExpress.AddIns.Templates.Localization.messages.NotSupportVersionFormat,
                collectionName, collectionVersion);
        }

        public static bool CheckSupportedOfficeVersion(AddinExpress.MSO.OBDELIXAddinModule addinModule)
        {
            return (addinModule.HostMajorVersion <= OFFICE_LATEST_SUPPORTED_VERSION);
        }

        public static bool CheckSupportedOfficeVersion(int hostMajorVersion)
        {
            return (hostMajorVersion <= OFFICE_LATEST_SUPPORTED_VERSION);
        }

        public static bool CheckSupportedOfficeVersion(AddinExpress.MSO.OBDELIXAddinModule addinModule, String productNameShort, String message)
        {
            bool res = CheckSupportedOfficeVersion(addinModule);
            // The notice and the download page appear only when the check fails and a non-empty
            // message is given; a null or empty message makes this a silent check.
            if (!res && !string.IsNullOrEmpty(message))
            {
                Messages.ShowInformation(message, productNameShort);
                // Runs after the notice and hands the download address to the shell.
                Process.Start(urlIxnenexAddInDownload);
            }
            return res;
        }
    }

}
