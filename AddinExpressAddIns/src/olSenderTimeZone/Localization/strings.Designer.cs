namespace AddinExpress.AddIns.olSenderTimeZone.Localization {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
		internal strings() {
		}
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("AddinExpress.AddIns.olSenderTimeZone.Localization.strings", typeof(strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string ProductBuyPage {
			get {
				return ResourceManager.GetString("ProductBuyPage", resourceCulture);
			}
		}
		
		internal static string ProductHelpLink {
			get {
				return ResourceManager.GetString("ProductHelpLink", resourceCulture);
			}
		}
		
		internal static string ProductHomePage {
			get {
				return ResourceManager.GetString("ProductHomePage", resourceCulture);
			}
		}
		
		internal static string ProductKeyPrefix {
			get {
				return ResourceManager.GetString("ProductKeyPrefix", resourceCulture);
			}
		}
		
		internal static string ProductLogoLink {
			get {
				return ResourceManager.GetString("ProductLogoLink", resourceCulture);
			}
		}
		
		internal static string ProductName {
			get {
				return ResourceManager.GetString("ProductName", resourceCulture);
			}
		}
		
		internal static string ProductNameShort {
			get {
				return ResourceManager.GetString("ProductNameShort", resourceCulture);
			}
		}
		
		internal static string ProductProtKey {
			get {
				return ResourceManager.GetString("ProductProtKey", resourceCulture);
			}
		}
    }
}
