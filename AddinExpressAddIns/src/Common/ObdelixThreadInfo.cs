/*
 * Wraps a protection object created by reflection from a configured type, reads its licence state
 * through late-bound properties, and builds the about form, trial form and support mail request
 * from that state and the product settings. The constructor creates the object and calls its
 * Method1 with the product protection key and key prefix; the state properties, the public
 * Method2, Method3 and Method5 wrappers and Dispose all work on that one instance afterwards. The
 * support mail text and the buy page link feed RegistratorInfo, which both forms receive along
 * with the protection object. Dispose calls Method3 on the object and then releases it as a COM
 * object.
 */
using System;
using System.Windows.Forms;

using System.Reflection;
using System.Runtime.InteropServices;

using Microsoft.Win32;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Globalization;
using AddinExpress.AddIns.Templates;
using AddinExpress.AddIns.Common.OL;
using AddinExpress.AddIns.Common.Windows;
using Office = Microsoft.Office.Core;

namespace AddinExpress.AddIns.Common
{
    public class ObdelixThreadInfo : IDisposable
    {
        /// <summary>
        /// Public field holding the product settings; GenerateSupportMail can write
        /// ProductNameShort back into it.
        /// </summary>
        public ObdelixThreadInfoProperties Properties;

        /// <summary>
        /// Null when no interface type was configured or creating it threw; most members check for
        /// null before calling into it.
        /// </summary>
        private object appObject;
        /// <summary>
        /// Keyed by ActivatedVersion and appended to the product version in the support mail, so an
        /// activated copy shows "R" after the version and any other copy shows "T".
        /// </summary>
        public readonly static Dictionary<bool, String> RegSuffixes = new Dictionary<bool, string>() { { false, "T" }, { true, "R" } };

        public object AppObject { get { return appObject; } }

        public String InfRec
        {
            // Does not check appObject for null, so callers must make sure the object exists
            // first, as WorkingVersion does.
            get { return (String)appObject.GetType().InvokeMember("Property5", BindingFlags.GetProperty, null, appObject, null); }
        }

        public String DataPtr
        {
            get { return (String)appObject.GetType().InvokeMember("Property6", BindingFlags.GetProperty, null, appObject, null); }
        }

        public bool ActivatedVersion
        {
            // Reads Property4 late-bound and unboxes it as bool, so the member must return a
            // boolean or the cast throws.
            get { return appObject != null && (bool)(appObject.GetType().InvokeMember("Property4", BindingFlags.GetProperty, null, appObject, null)); }
        }

        /// <summary>
        /// True when the protection object exists and has handed over its licence data (InfRec
        /// and DataPtr).
        /// </summary>
        public bool WorkingVersion
        {
            // The null check comes first because InfRec and DataPtr would otherwise be read on a
            // null object.
            get { return appObject != null && !String.IsNullOrEmpty(InfRec) && !String.IsNullOrEmpty(DataPtr); }
        }

        public bool RegisteredVersion
        {
            get { return appObject != null && (bool)(appObject.GetType().InvokeMember("Property3", BindingFlags.GetProperty, null, appObject, null)); }
        }

        public int TrialDays
        {
            // Falls back to 0 when there is no protection object; getBuyPageUrl turns 0 into the
            // number 20.
            get { return appObject != null ? (int)(appObject.GetType().InvokeMember("Property7", BindingFlags.GetProperty, null, appObject, null)) : 0; }
        }

        public ObdelixThreadInfo(ObdelixThreadInfoProperties properties)
        {
            try
            {
                this.Properties = properties;
                // A null InterfaceType leaves appObject null without showing an error, unlike a
                // failed creation.
                if (properties.InterfaceType != null)
                {
                    this.appObject = Activator.CreateInstance(properties.InterfaceType);
                }
            }
            catch (Exception)
            {
                // Any exception from Activator.CreateInstance is reported once and the instance
                // keeps working with no protection object.
                Messages.ShowError(Templates.Localization.messages.ThreadError, properties.ProductName);
                this.appObject = null;
            }
            if (this.appObject != null)
            {
                // Runs outside the try block, so an exception from Method1 reaches the caller of
                // the constructor.
                this.appObject.GetType().InvokeMember("Method1", BindingFlags.InvokeMethod, null, appObject, new object[]
                                                                                             {
                                                                                                 properties.ProductProtKey,
                                                                                                 properties.ProductKeyPrefix
                                                                                             });
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Explicit implementation, so it runs only through an IDisposable reference or a using
        /// block.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (appObject == null) { return; }
            // Method3 is called before ReleaseComObject, so the object still exists when it is
            // told to finish.
            this.appObject.GetType().InvokeMember("Method3", BindingFlags.InvokeMethod, null, appObject, null);
            obdelixUtils.ReleaseComObject(this.appObject);
        }

        #endregion

        public string GenerateSupportMail()
        {
            // Side effect: an empty short name is replaced by the full product name in Properties,
            // which later calls then see.
            if (Properties.ProductNameShort.Length == 0) { Properties.ProductNameShort = Properties.ProductName; }

            string productName = Properties.ProductCollectionName.Length > 0 ? Properties.ProductName + " (" + Properties.ProductCollectionName + ")" : Templates.Localization.strings.CompanyName + " " + Properties.ProductName;

            var regSuffix = ActivatedVersion;

            // The localized format receives the support address, then the subject and body, each
            // passed through Uri.EscapeDataString. For version "1.2", an activated copy and an
            // empty state suffix, both carry "1.2R".
            return String.Format(AddinExpress.AddIns.Templates.Localization.strings.SupportEmailRequestURIFormat,
                Templates.Localization.strings.SupportMailAddress,
                Uri.EscapeDataString(String.Format("Need help with {0} version {1}",
                                        Properties.ProductNameShort,
                                        Properties.ProductVersion + RegSuffixes[regSuffix] + Properties.ProductCollection_StateSuffixName)),
                Uri.EscapeDataString(String.Format("Hello,\n\nPlease see my technical details below:\n{0} version {1}\n{2}{3} ({4}) {5}, {6}Locale - {7}\n{8}, User locale - {9}",
                                            Properties.ProductNameShort,
                                            Properties.ProductVersion + RegSuffixes[regSuffix] + Properties.ProductCollection_StateSuffixName,
                                            obdelixOutlookUtils.Application.ProductName,
                                            obdelixOutlookUtils.Application.Is64bit ? " 64-bit" : String.Empty,
                                            obdelixOutlookUtils.Application.ProductVersion,
                                            String.Empty,
                                            (obdelixOutlookUtils.Application.outlookApp.LanguageSettings[Office.MsoAppLanguageID.msoLanguageIDInstall] != obdelixOutlookUtils.Application.outlookApp.LanguageSettings[Office.MsoAppLanguageID.msoLanguageIDUI])
                                                ? "MUI Pack "
                                                : String.Empty,
                                            obdelixOutlookUtils.Application.outlookCulture.EnglishName,
                                            Environment.OSVersion.VersionString,
                                            new CultureInfo(WinAPI.GetUserDefaultLCID()).EnglishName)
                    ));
        }

        /// <summary>
        /// Opens the support request (GenerateSupportMail) in the mail program.
        /// </summary>
        public void OpenSupportEmail()
        {
            // Process.Start hands the generated request string to the shell, which opens it with
            // the program registered for it.
            System.Diagnostics.Process.Start(GenerateSupportMail());
        }

        public String GenerateSupportMailCollection()
        {
            String result = String.Empty;

            Assembly exeAssembly = Assembly.GetExecutingAssembly();

            String version = exeAssembly.GetName().Version.ToString();

            var regSuffix = ActivatedVersion;

            return result;
        }

        /// <summary>
        /// Same as ShowAboutForm(firstStartCl) but forces the about form into its free version
        /// mode.
        /// </summary>
        public DialogResult ShowAboutFormFreeVersion(bool firstStartCl)
        {
            return ShowAboutForm(firstStartCl, false, false, null, true);
        }

        public DialogResult ShowAboutForm(bool firstStartCl)
        {
            return ShowAboutForm(firstStartCl, false, false, null, false);
        }

        public DialogResult ShowAboutForm(bool firstStartCl, System.Windows.Forms.Control centerInControl)
        {
            return ShowAboutForm(firstStartCl, false, false, centerInControl, false);
        }
        public DialogResult ShowAboutForm(bool firstStartCl, bool floatingPane)
        {
            return ShowAboutForm(firstStartCl, floatingPane, false, null, false);
        }

        public DialogResult ShowAboutForm(bool firstStartCl, bool isCollection, System.Windows.Forms.Control centerInControl)
        {
            return ShowAboutForm(firstStartCl, false, isCollection, centerInControl, false);
        }

        private object getActiveSelectionManager()
        {
            // Wraps the window that is active for the calling thread and looks it up among this
            // process's Windows Forms controls.
            Win32WindowAdapter activeWindow = new Win32WindowAdapter(AddinExpress.AddIns.Common.Windows.WinAPI.GetActiveWindow());
            object selectionManager = null;

            try
            {
                Control ctrl = Control.FromHandle(activeWindow.Handle);
                // Control.FromHandle gives null for windows that are not Windows Forms controls of
                // this process, and the method then returns null.
                if (ctrl != null)
                {
                    // The SelectionManager property is found by name, so any control type that has
                    // it qualifies.
                    var selectionManagerProperty = ctrl.GetType().GetProperty("SelectionManager");
                    if (selectionManagerProperty != null)
                    {
                        selectionManager = ctrl.GetType().InvokeMember("SelectionManager",
                             BindingFlags.GetProperty, null, ctrl, new object[] { });
                    }
                }
            }
            catch (Exception)
            {
            }

            return selectionManager;
        }

        private String getBuyPageUrl(bool isAbout)
        {
            String buyPageUrl = String.Empty;
            // Only a URL template containing "{0}" gets a prefix. For the about form with
            // TrialDays 5 the prefix is "about_15" (20 - 5, padded to two digits). With TrialDays
            // 0 the trial form gets "nag_20".
            if (Properties.ProductBuyPage.Contains("{0}"))
            {
                String pref = (isAbout) ? "about_" : "nag_";
                pref = pref + 
                    (20 - TrialDays).ToString("D2");
                buyPageUrl = String.Format(Properties.ProductBuyPage, pref);
            }
            else
            {
                buyPageUrl = Properties.ProductBuyPage;
            }
            return buyPageUrl;
        }

        public DialogResult ShowAboutForm(bool firstStartCl, bool floatingPane, bool isCollection, System.Windows.Forms.Control centerInControl, bool freeVersion)
        {
            RegistratorInfo regsInfo = new RegistratorInfo(
              String.IsNullOrEmpty(Properties.ProductCollectionName) ? Properties.ProductName : Properties.ProductCollectionName,

                isCollection ? this.GenerateSupportMailCollection() : this.GenerateSupportMail(),

                Properties.ProductHomePage,
                getBuyPageUrl(true),
                Properties.ProductVersion,
                Properties.HelpFilename,
                this.appObject, Properties.ProductIcon);

            if (freeVersion) {
                // this will always show the Free Version mode of about form
                regsInfo.IsFree = true;
            }

            AddinExpress.AddIns.Templates.aboutForm aboutFormObject = null;

            // A center control takes priority; floatingPane is looked at only when no control is
            // given.
            if (centerInControl != null)
            {
                aboutFormObject = new AddinExpress.AddIns.Templates.aboutForm(regsInfo, centerInControl);
            }
            else
            {
                if (floatingPane)
                {
                    aboutFormObject = new AddinExpress.AddIns.Templates.aboutForm(regsInfo, true);
                }
                else
                {
                    aboutFormObject = new AddinExpress.AddIns.Templates.aboutForm(regsInfo);
                }
            }

            DialogResult res = DialogResult.Cancel;
            
            // Disable or Enable the selection manager
            object selectionManager = null;
            // Defaults to true so that the restore in the finally block has a boolean to unbox
            // even when no selection manager was found.
            var selectionManagerEnabled = (object)true;

            try
            {
                selectionManager = getActiveSelectionManager();
                if (selectionManager != null)
                {
                    selectionManagerEnabled = selectionManager.GetType().InvokeMember("Enabled",
                                    BindingFlags.GetProperty, null, selectionManager, null);                    
                    // The manager is switched off only if it was on, so a manager that was already
                    // off is not touched again later.
                    if ((bool)selectionManagerEnabled)
                    {
                        selectionManager.GetType().InvokeMember("Enabled",
                                        BindingFlags.SetProperty, null, selectionManager, new object[] { false });
                    }
                }

                // Modal call; the selection manager stays disabled until the dialog closes.
                res = aboutFormObject.ShowDialog();

                if (aboutFormObject != null)
                {
                    aboutFormObject.Dispose();
                    aboutFormObject = null;
                }
            }
            finally
            {
                // Runs even if showing the dialog throws, and turns the manager back on only when
                // it was on before the dialog.
                if (selectionManager != null && (bool)selectionManagerEnabled)
                {
                    selectionManager.GetType().InvokeMember("Enabled",
                                        BindingFlags.SetProperty, null, selectionManager, new object[] { selectionManagerEnabled });
                }
            }
            return res;
        }

        private string getProductUninstallCode()
        {
            string sProductCode = "";

            RegistryKey pKey = null;

            try
            {
                // CreateSubKey opens HKEY_CURRENT_USER\Software\<ProductProtKey>, creating the key
                // when it is missing; any exception gives an empty result.
                pKey = Registry.CurrentUser.CreateSubKey("Software\\" + Properties.ProductProtKey);
            }
            catch
            {
                pKey = null;
            }

            if (pKey != null)
            {
                // A missing ProductCode value yields the empty string.
                sProductCode = pKey.GetValue("ProductCode", "").ToString();
            }

            return sProductCode;
        }

        public DialogResult ShowTrialForm()
        {           
            // Unlike ShowAboutForm, the trial form gets the "nag_" buy page link and the uninstall
            // product code in the argument slot where the about form gets the product version.
            RegistratorInfo regsInfo = new RegistratorInfo(
              String.IsNullOrEmpty(Properties.ProductCollectionName) ? Properties.ProductName : Properties.ProductCollectionName,
                this.GenerateSupportMail(),

                Properties.ProductHomePage,
                getBuyPageUrl(false),
                this.getProductUninstallCode(),
                Properties.HelpFilename, 
                this.appObject, Properties.ProductIcon);

            // The trial form is disposed after it is shown, as the about form is.
            AddinExpress.AddIns.Templates.trialForm trialObject = new AddinExpress.AddIns.Templates.trialForm(regsInfo);
            
            // Modal call; its result is returned after the form is disposed.
            DialogResult res = trialObject.ShowDialog();

            if (trialObject != null)
            {
                trialObject.Dispose();
                trialObject = null;
            }

            return res;

        }

        /// <summary>
        /// Returns false without a protection object; otherwise the result of Method2 must be a
        /// boolean or the cast throws.
        /// </summary>
        public bool Method2(string productName, string helpFileName, string hostName)
        {
            if (this.AppObject == null)
                return false;

            return (bool)this.AppObject.GetType().InvokeMember("Method2", BindingFlags.InvokeMethod, null, this.appObject, new object[] { productName, helpFileName, hostName });
        }

        public object Method5(string addr)
        {
            // Without a protection object the boxed value false is returned in place of the
            // member's result.
            if (this.AppObject == null)
                return false;

            return this.AppObject.GetType().InvokeMember("Method5", BindingFlags.InvokeMethod, null, this.appObject, new object[] { addr });
        }

        /// <summary>
        /// Calls Method3 on the protection object but, unlike Dispose, does not release it, so the
        /// instance can still be used afterwards.
        /// </summary>
        public void Method3()
        {
            if (this.AppObject == null)
                return;

            this.AppObject.GetType().InvokeMember("Method3", BindingFlags.InvokeMethod, null, this.AppObject, null);
            return;
        }
    }
}
