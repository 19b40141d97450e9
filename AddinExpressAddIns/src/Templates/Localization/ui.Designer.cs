using System.Resources;

namespace AddinExpress.AddIns.Templates.Localization {
    /// <summary>Strongly typed resource class.</summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("ReSharper", "InconsistentNaming")]
    public class ui {
        private static System.Resources.ResourceManager resourceMan;
        private static System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ui() {
        }
        
        /// <summary>Returns the cached ResourceManager instance used by this class.</summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("AddIns.Templates.Localization.ui", typeof(ui).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.</summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Making full backup copies doubles the size of your file..
        /// </summary>
        public static string BackupCheckBoxTooltip {
            get {
                return ResourceManager.GetString("BackupCheckBoxTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to About.
        /// </summary>
        public static string barBtnAbout {
            get {
                return ResourceManager.GetString("barBtnAbout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Learn more about the add-in.
        /// </summary>
        public static string barBtnAboutHint {
            get {
                return ResourceManager.GetString("barBtnAboutHint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Help.
        /// </summary>
        public static string barBtnHelp {
            get {
                return ResourceManager.GetString("barBtnHelp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Learn how to use the add-in.
        /// </summary>
        public static string barBtnHelpHint {
            get {
                return ResourceManager.GetString("barBtnHelpHint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Options.
        /// </summary>
        public static string barBtnOptions {
            get {
                return ResourceManager.GetString("barBtnOptions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configure the add-in to fit your own needs.
        /// </summary>
        public static string barBtnOptionsHint {
            get {
                return ResourceManager.GetString("barBtnOptionsHint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter Code.
        /// </summary>
        public static string barBtnReg {
            get {
                return ResourceManager.GetString("barBtnReg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter code to unlock full functionality.
        /// </summary>
        public static string barBtnRegHint {
            get {
                return ResourceManager.GetString("barBtnRegHint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Support.
        /// </summary>
        public static string barBtnSupport {
            get {
                return ResourceManager.GetString("barBtnSupport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contact IxneNex Support.
        /// </summary>
        public static string barBtnSupportHint {
            get {
                return ResourceManager.GetString("barBtnSupportHint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to IxneNex.com Add-ins.
        /// </summary>
        public static string barName {
            get {
                return ResourceManager.GetString("barName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        public static string buttonCancel {
            get {
                return ResourceManager.GetString("buttonCancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No.
        /// </summary>
        public static string buttonNo {
            get {
                return ResourceManager.GetString("buttonNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OK.
        /// </summary>
        public static string buttonOK {
            get {
                return ResourceManager.GetString("buttonOK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Click to select a range of cells with the mouse.
        /// </summary>
        public static string buttonSelectRangeTooltip {
            get {
                return ResourceManager.GetString("buttonSelectRangeTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Yes.
        /// </summary>
        public static string buttonYes {
            get {
                return ResourceManager.GetString("buttonYes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Don&apos;t show this message again.
        /// </summary>
        public static string DoNotShowThisMessageAgain {
            get {
                return ResourceManager.GetString("DoNotShowThisMessageAgain", resourceCulture);
            }
        }
    }
}
