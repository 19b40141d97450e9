namespace AddinExpress.AddIns.olSenderTimeZone.Localization {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ui {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
		internal ui() {
		}
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("AddinExpress.AddIns.olSenderTimeZone.Localization.ui", typeof(ui).Assembly);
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

        internal static string obdelixIxnenexRibbonTab {
			get {
				return ResourceManager.GetString("obdelixIxnenexRibbonTab", resourceCulture);
			}
		}
		
		internal static string obdelixExplorerToolsMenu {
			get {
				return ResourceManager.GetString("obdelixExplorerToolsMenu", resourceCulture);
			}
		}
		
		internal static string ButtonCancel {
			get {
				return ResourceManager.GetString("ButtonCancel", resourceCulture);
			}
		}
		
		internal static string ButtonOK {
			get {
				return ResourceManager.GetString("ButtonOK", resourceCulture);
			}
		}
		
		internal static string captionRibbonGroup {
			get {
				return ResourceManager.GetString("captionRibbonGroup", resourceCulture);
			}
		}
		
		internal static string CommandBarButtonCaption {
			get {
				return ResourceManager.GetString("CommandBarButtonCaption", resourceCulture);
			}
		}
		
		internal static string FirstDropDownItem {
			get {
				return ResourceManager.GetString("FirstDropDownItem", resourceCulture);
			}
		}
		
		internal static string InspectorContactFormDropDownCaption {
			get {
				return ResourceManager.GetString("InspectorContactFormDropDownCaption", resourceCulture);
			}
		}
		
		internal static string LabelSent {
			get {
				return ResourceManager.GetString("LabelSent", resourceCulture);
			}
		}
		
		internal static string labelView {
			get {
				return ResourceManager.GetString("labelView", resourceCulture);
			}
		}
		
		internal static string lCurrentTimeLeft {
			get {
				return ResourceManager.GetString("lCurrentTimeLeft", resourceCulture);
			}
		}
		
		internal static string lSenderTimeLeft {
			get {
				return ResourceManager.GetString("lSenderTimeLeft", resourceCulture);
			}
		}
		
		internal static string RibbonButtonCaption {
			get {
				return ResourceManager.GetString("RibbonButtonCaption", resourceCulture);
			}
		}
		
		internal static string RibbonButtonScreenTip {
			get {
				return ResourceManager.GetString("RibbonButtonScreenTip", resourceCulture);
			}
		}
		
		internal static string RibbonButtonSuperTip {
			get {
				return ResourceManager.GetString("RibbonButtonSuperTip", resourceCulture);
			}
		}
		
		internal static string TextAgo {
			get {
				return ResourceManager.GetString("TextAgo", resourceCulture);
			}
		}
		
		internal static string TextAhead {
			get {
				return ResourceManager.GetString("TextAhead", resourceCulture);
			}
		}
		
		internal static string TextBehind {
			get {
				return ResourceManager.GetString("TextBehind", resourceCulture);
			}
		}
		
		internal static string TextCustomTimeZone {
			get {
				return ResourceManager.GetString("TextCustomTimeZone", resourceCulture);
			}
		}
		
		internal static string TextDay {
			get {
				return ResourceManager.GetString("TextDay", resourceCulture);
			}
		}
		
		internal static string TextDays {
			get {
				return ResourceManager.GetString("TextDays", resourceCulture);
			}
		}
		
		internal static string TextFormatSendersTime {
			get {
				return ResourceManager.GetString("TextFormatSendersTime", resourceCulture);
			}
		}
		
		internal static string TextHour {
			get {
				return ResourceManager.GetString("TextHour", resourceCulture);
			}
		}
		
		internal static string TextHours {
			get {
				return ResourceManager.GetString("TextHours", resourceCulture);
			}
		}
		
		internal static string TextMainFormat {
			get {
				return ResourceManager.GetString("TextMainFormat", resourceCulture);
			}
		}
		
		internal static string TextMinute {
			get {
				return ResourceManager.GetString("TextMinute", resourceCulture);
			}
		}
		
		internal static string TextMinutes {
			get {
				return ResourceManager.GetString("TextMinutes", resourceCulture);
			}
		}
		
		internal static string TextNoInformation {
			get {
				return ResourceManager.GetString("TextNoInformation", resourceCulture);
			}
		}
		
		internal static string TextPictureToolTip {
			get {
				return ResourceManager.GetString("TextPictureToolTip", resourceCulture);
			}
		}
		
		internal static string TextSecond {
			get {
				return ResourceManager.GetString("TextSecond", resourceCulture);
			}
		}
		
		internal static string TextSeconds {
			get {
				return ResourceManager.GetString("TextSeconds", resourceCulture);
			}
		}
		
		internal static string TextSentInfo {
			get {
				return ResourceManager.GetString("TextSentInfo", resourceCulture);
			}
		}
		
		internal static string TextSentReplyInfo {
			get {
				return ResourceManager.GetString("TextSentReplyInfo", resourceCulture);
			}
		}
		
		internal static string TextSetTimeZone {
			get {
				return ResourceManager.GetString("TextSetTimeZone", resourceCulture);
			}
		}
		
		internal static string TextTheSame {
			get {
				return ResourceManager.GetString("TextTheSame", resourceCulture);
			}
		}
		
		internal static string TextToolTipFormat {
			get {
				return ResourceManager.GetString("TextToolTipFormat", resourceCulture);
			}
		}
		
		internal static string TextTrialLeft {
			get {
				return ResourceManager.GetString("TextTrialLeft", resourceCulture);
			}
		}
		
		internal static string TextYouAre {
			get {
				return ResourceManager.GetString("TextYouAre", resourceCulture);
			}
		}
    }
}
