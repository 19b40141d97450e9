#pragma warning disable 1591

namespace AddinExpress.AddIns.Templates.Localization {
    
    // Create a strongly typed resource class for looking up localized strings, etc.
    
    // StronglyTypedResourceBuilder class was used to generate this file. In Visual Studio .NET you can edit strings in the .resx files,
    // add new items, or remove de-localized items. After making any such changes, simply
    // rerun StronglyTypedResourceBuilder to regenerate this file.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal strings() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("AddIns.Templates.Localization.strings", typeof(strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static string CompanyName {
            get {
                return ResourceManager.GetString("CompanyName", resourceCulture);
            }
        }
        
        public static string SupportEmailRequestURIFormat {
            get {
                return ResourceManager.GetString("SupportEmailRequestURIFormat", resourceCulture);
            }
        }
        
        public static string SupportMailAddress {
            get {
                return ResourceManager.GetString("SupportMailAddress", resourceCulture);
            }
        }
    }
}

#pragma warning restore 1591
