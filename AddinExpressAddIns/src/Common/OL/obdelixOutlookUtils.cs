using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Reflection;

using Outlook = Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Interop.Outlook;
using System.Diagnostics;
using Office = Microsoft.Office.Core;
using Microsoft.Win32;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Linq;

namespace AddinExpress.AddIns.Common.OL
{
    /// <summary>
    /// Provides information about the current Microsoft Outlook add-in.
    /// </summary>
    public sealed class obdelixOutlookUtils
    {
        /// <summary>
        /// The version of the COM Add-in Object Model implemented in this Microsoft Outlook add-in.
        /// </summary>
        public const string VersionCollectionOL = "1.0";
        /// <summary>
        /// A Microsoft Outlook operation was aborted by the user.
        /// </summary>
        public const int E_OUTLOOK_OPERATION_ABORTED = unchecked((int)0x80004004);
        /// <summary>
        /// The name of the Microsoft Outlook executable.
        /// </summary>
        public const string OUTLOOK_EXE_NAME = "Outlook.exe";
        /// <summary>
        /// 	<para>The language ID for U.S. English.</para>
        /// </summary>
        public const int ENGLISH_US_LCID = 0x0409;
        private Outlook._Application _outlookApp = null;
        private CultureInfo _outlookCulture = null;
        private CultureInfo _englishCulture = null;
        private OutlookVersion _appVersion = OutlookVersion.UNKNOWN;
        private sealed class HostServicePack
        {
            public OutlookVersion VersionMajorNumber { get; private set; }
            public int VersionBuildNumber { get; private set; }
            public string ServicePackName { get; private set; }
            public HostServicePack()
            {
            }
            public HostServicePack(OutlookVersion AVersionMajorNumber, int AVersionBuildNumber, string AServicePackName)
            {
                this.VersionMajorNumber = AVersionMajorNumber;
                this.VersionBuildNumber = AVersionBuildNumber;
                this.ServicePackName = AServicePackName;
            }
        }
        private static HostServicePack[] arrHostServicepacks = new HostServicePack[] {
			new HostServicePack(OutlookVersion.OUTLOOK_2000,  2720,  ""),
			new HostServicePack(OutlookVersion.OUTLOOK_2000,  3821,  "SR-1"),
			new HostServicePack(OutlookVersion.OUTLOOK_2000,  4402,  "SP-2"),
			new HostServicePack(OutlookVersion.OUTLOOK_2000,  6926,  "SP-3"),
			new HostServicePack(OutlookVersion.OUTLOOK_2002,  2614,  ""),
			new HostServicePack(OutlookVersion.OUTLOOK_2002,  3506,  "SP1"),
			new HostServicePack(OutlookVersion.OUTLOOK_2002,  4302,  "SP2"),
			new HostServicePack(OutlookVersion.OUTLOOK_2002,  6501,  "SP3"),
			new HostServicePack(OutlookVersion.OUTLOOK_2003,  5612,  ""),
			new HostServicePack(OutlookVersion.OUTLOOK_2003,  6355,  "SP1"),
			new HostServicePack(OutlookVersion.OUTLOOK_2003,  6560,  "SP2"),
			new HostServicePack(OutlookVersion.OUTLOOK_2003,  8169,  "SP3"),
			new HostServicePack(OutlookVersion.OUTLOOK_2007,  4518,  ""),
			new HostServicePack(OutlookVersion.OUTLOOK_2007,  6214,  "SP1"),
			new HostServicePack(OutlookVersion.OUTLOOK_2007,  6425,  "SP2"),
			new HostServicePack(OutlookVersion.OUTLOOK_2010,  0,  ""),
			new HostServicePack(OutlookVersion.OUTLOOK_2010,  6024,  "SP1"),
			new HostServicePack(OutlookVersion.OUTLOOK_2010,  7015,  "SP2"),
			new HostServicePack(OutlookVersion.OUTLOOK_2013,  0,  "")
		};
        private static obdelixOutlookUtils _Application;
        /// <summary>
        /// Returns an obdelixOutlookUtils object that represents the current Outlook Add-in.
        /// </summary>
        public static obdelixOutlookUtils Application
        {
            get { return obdelixOutlookUtils._Application; }
        }
        /// <summary>
        /// The only constructor is private, so instances are created solely by Initialize.
        /// </summary>
        private obdelixOutlookUtils(Outlook._Application AOutlookApplication)
        {
            this._outlookApp = AOutlookApplication;
            // Takes its culture from Outlook's UI language rather than the thread's. All
            // late-bound property reads below pass this culture.
            this._outlookCulture = new CultureInfo(this._outlookApp.LanguageSettings[Microsoft.Office.Core.MsoAppLanguageID.msoLanguageIDUI]);
            this._englishCulture = new System.Globalization.CultureInfo(ENGLISH_US_LCID);
            string majorVersion = this.Version;
            // Keeps the major number before the first dot, e.g. "14.0.0.7015" gives "14". A
            // version string without a dot makes Substring throw.
            majorVersion = majorVersion.Substring(0, majorVersion.IndexOf("."));
            _appVersion = OutlookVersion.UNKNOWN;
            Type enumType = _appVersion.GetType();
            // Enum.Parse accepts any numeric string, even one with no named member, so the
            // IsDefined check below turns such numbers into UNKNOWN.
            _appVersion = (OutlookVersion)Enum.Parse(enumType, majorVersion);
            if (!Enum.IsDefined(enumType, _appVersion))
            {
                _appVersion = OutlookVersion.UNKNOWN;
            }
            this.Is64bit = false;
            // The bitness lookup runs only from OUTLOOK_2010 onward; older hosts always report
            // 32-bit.
            if (_appVersion >= OutlookVersion.OUTLOOK_2010)
            {
				// The key path uses the major number as "major.0", e.g. Office\14.0\Outlook.
				RegistryKey key = Registry.LocalMachine.OpenSubKey(string.Format(@"Software\Microsoft\Office\{0}.0\Outlook", majorVersion), false);
				string registryValue = string.Empty;
				if (key != null)
				{
					// A key without a "Bitness" value counts as x86. A missing key leaves the
					// string empty, which also gives false.
					registryValue = (string)key.GetValue("Bitness", "x86");
					key.Close();
				}
				this.Is64bit = registryValue == "x64";
            }
            // Captured once at startup. It is not refreshed if the main window changes later.
            this.MainWindowHandle = Process.GetCurrentProcess().MainWindowHandle;
        }
        /// <summary>
        /// Maps the Microsoft Outlook error code to the MAPI error code.
        /// </summary>
        /// <returns>MAPI error code.</returns>
        /// <param name="AOutlookError">Microsoft Outlook error code.</param>
        public static int OutlookErrorToMAPIError(int AOutlookError)
        {
            // Keeps the severity bit and the low 20 bits and clears bits 20–30. For example,
            // 0x8FF40119 becomes 0x80040119.
            return AOutlookError & unchecked((int)0x800FFFFF);
        }
        /// <summary>
        /// Initialize environment variables for the whole add-in.
        /// </summary>
        public static void Initialize(Outlook._Application AOutlookApplication)
        {
            // Must run before Application is read, since Application stays null until then. A
            // second call replaces the shared instance.
            _Application = new obdelixOutlookUtils(AOutlookApplication);
        }
        /// <summary>
        /// Entry IDs of the Outbox folders, filled by Initialize(AOutlookApplication, profileName).
        /// </summary>
        public static List<string> OutboxFoldersIDs = new List<string>();
        /// <summary>
        /// Initialize, then keep the entry ID of the session's default Outbox folder. The profile
        /// name is the one the session runs under; the session already knows its folders.
        /// </summary>
        public static void Initialize(Outlook._Application AOutlookApplication, string profileName)
        {
            Initialize(AOutlookApplication);
            OutboxFoldersIDs.Clear();
            Outlook._NameSpace session = AOutlookApplication.Session;
            Outlook.MAPIFolder outbox = null;
            try
            {
                outbox = session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderOutbox);
                OutboxFoldersIDs.Add(outbox.EntryID);
            }
            finally
            {
                if (outbox != null) Marshal.ReleaseComObject(outbox);
                Marshal.ReleaseComObject(session);
            }
        }
        /// <summary>
        /// Application object: returns the top-level Microsoft Outlook object.
        /// </summary>
        public Outlook._Application outlookApp
        {
            get { return this._outlookApp; }
        }
        /// <summary>
        /// Returns an object with English as the main language.
        /// </summary>
        public CultureInfo EnglishCulture
        {
            get { return this._englishCulture; }
        }
        /// <summary>
        /// Returns a culture object of the Outlook version.
        /// </summary>
        public CultureInfo outlookCulture
        {
            get { return this._outlookCulture; }
        }
        /// <summary>
        /// Returns true, if the Outlook version is 64-bit.
        /// </summary>
        public bool Is64bit { get; private set; }
        /// <summary>
        /// Returns an OutlookVersion enum value.
        /// </summary>
        public OutlookVersion appVersion
        {
            get { return this._appVersion; }
        }
        /// <summary>
        /// Returns the main window handle of the current process.
        /// </summary>
        public IntPtr MainWindowHandle { get; private set; }
        private static string VersionName(OutlookVersion appVersion)
        {
            string retVal = String.Empty;
            string val = appVersion.ToString();
            // Takes the text after the first underscore, e.g. OUTLOOK_2010 gives "2010". A name
            // without an underscore gives an empty string.
            int idx = val.IndexOf("_");
            if (idx >= 0)
            {
                retVal = val.Substring(idx + 1);
            }
            return retVal;
        }
        /// <summary>
        /// Returns information about the product name.
        /// </summary>
        public string ProductName
        {
            get { return this._outlookApp.Name + " " + VersionName(this.appVersion); }
        }
        /// <summary>
        /// Returns information about the product version.
        /// </summary>
        public string ProductVersion
        {
            get { return this.Version; }
        }
        /// <summary>
        /// Returns information about the product service pack.
        /// </summary>
        public string ProductServicePack
        {
            get
            {
                string retVal = String.Empty;
                OutlookVersion versionMajorNumber = this.appVersion;
                int versionBuildNumber = this.Build;
                // Scans from the end, so the highest threshold the build reaches wins. This relies
                // on each version's rows being in ascending build order. For example, 2007 with
                // build 6300 matches 6214 and returns "SP1". A row with build 0 matches any build
                // of that version.
                for (int i = arrHostServicepacks.GetUpperBound(0); i >= arrHostServicepacks.GetLowerBound(0); i--)
                {
                    if (arrHostServicepacks[i].VersionMajorNumber == versionMajorNumber &&
                        versionBuildNumber >= arrHostServicepacks[i].VersionBuildNumber)
                    {
                        retVal = arrHostServicepacks[i].ServicePackName;
                        break;
                    }
                }
                return retVal;
            }
        }
        /// <summary>
        /// Returns a string containing the build version number for this edition of 
        /// Microsoft Outlook.
        /// </summary>
        public string Version
        {
            get
            {
                // Read by late binding with Outlook's culture, not through the typed interop
                // property.
                return (string)this._outlookApp.GetType().InvokeMember("Version", BindingFlags.GetProperty, null, this._outlookApp, null, this._outlookCulture);
            }
        }
        /// <summary>
        /// Returns an Integer whose value is the build number of Microsoft Outlook.
		/// </summary>
	    public int Build 
	    {
		    get 
	        {
				string versionString = (string)this._outlookApp.GetType().InvokeMember("Build", BindingFlags.GetProperty, null, 
					this._outlookApp, null, this._outlookCulture);
				// Strips everything up to the last dot and keeps only the final segment, e.g.
				// "12.0.6425" gives 6425.
				while (versionString.IndexOf(".") >= 0)
					versionString = versionString.Remove(0, versionString.IndexOf(".") + 1);				
				// Throws if that last segment is not an integer.
				return Convert.ToInt32(versionString);
			}
	    }
    
        /// <summary>
        /// Returns the path separator used by Microsoft Outlook.
        /// </summary>
        public string PathSeparator
        {
            get
            {
                return (string)this._outlookApp.GetType().InvokeMember("PathSeparator", BindingFlags.GetProperty, null, this._outlookApp, null, this._outlookCulture);
            }
        }
    }
}
