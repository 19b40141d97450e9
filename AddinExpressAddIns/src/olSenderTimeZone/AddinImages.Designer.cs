using AddinExpress.MSO;

namespace AddinExpress.AddIns.olSenderTimeZone
{
	/// <summary>
	///   Represents the strongly typed resource class.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), System.Diagnostics.DebuggerNonUserCodeAttribute()]
	internal class AddinImages
	{
		private static global::System.Resources.ResourceManager resourceMan;
		private static global::System.Globalization.CultureInfo resourceCulture;

		internal AddinImages()
		{
		}

		/// <summary>
		///   Returns the cached ResourceManager instance used by this class.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if ((object.ReferenceEquals(resourceMan, null)))
				{
					var temp = new global::System.Resources.ResourceManager("AddinExpress.AddIns.olSenderTimeZone.AddinImages", typeof(AddinImages).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}

		/// <summary>
		///   Overrides the current thread's CurrentUICulture property for all
		///   resource lookups using this strongly typed resource class.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture
		{
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static System.Drawing.Bitmap _3dot_menu_120
		{
			get
			{
				object obj = ResourceManager.GetObject("_3dot_menu_120", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static System.Drawing.Bitmap _3dot_menu_144
		{
			get
			{
				object obj = ResourceManager.GetObject("_3dot_menu_144", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static System.Drawing.Bitmap _3dot_menu_192
		{
			get
			{
				object obj = ResourceManager.GetObject("_3dot_menu_192", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static System.Drawing.Bitmap _3dot_menu_96
		{
			get
			{
				object obj = ResourceManager.GetObject("_3dot_menu_96", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static System.Drawing.Bitmap clock_20
		{
			get
			{
				object obj = ResourceManager.GetObject("clock_20", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static System.Drawing.Bitmap clock_25
		{
			get
			{
				object obj = ResourceManager.GetObject("clock_25", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static System.Drawing.Bitmap clock_30
		{
			get
			{
				object obj = ResourceManager.GetObject("clock_30", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static System.Drawing.Bitmap clock_35
		{
			get
			{
				object obj = ResourceManager.GetObject("clock_35", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static System.Drawing.Bitmap clock_40
		{
			get
			{
				object obj = ResourceManager.GetObject("clock_40", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Icon similar to (Icon).
		/// </summary>
		internal static System.Drawing.Icon senders_time_zone
		{
			get
			{
				object obj = ResourceManager.GetObject("senders_time_zone", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static System.Drawing.Bitmap senders_time_zone_bmp
		{
			get
			{
				object obj = ResourceManager.GetObject("senders_time_zone_bmp", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static System.Drawing.Bitmap sent_20
		{
			get
			{
				object obj = ResourceManager.GetObject("sent_20", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static System.Drawing.Bitmap sent_25
		{
			get
			{
				object obj = ResourceManager.GetObject("sent_25", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static System.Drawing.Bitmap sent_30
		{
			get
			{
				object obj = ResourceManager.GetObject("sent_30", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static System.Drawing.Bitmap sent_35
		{
			get
			{
				object obj = ResourceManager.GetObject("sent_35", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static System.Drawing.Bitmap sent_40
		{
			get
			{
				object obj = ResourceManager.GetObject("sent_40", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
	}
	[System.Runtime.InteropServices.ComVisible(false)]
	public static class AddinDPISprites
	{
		private static AddinExpress.AddIns.Styles.SpriteSet _clock;
		private static AddinExpress.AddIns.Styles.SpriteSet _sent;
		private static AddinExpress.AddIns.Styles.SpriteSet _menu;

		public static AddinExpress.AddIns.Styles.SpriteSet Clock
		{
			get
			{
				if (object.ReferenceEquals(_clock, null))
				{
					var temp = new AddinExpress.AddIns.Styles.SpriteSet();
					temp.Sprite100 = AddinImages.clock_20;
					temp.Sprite125 = AddinImages.clock_25;
					temp.Sprite150 = AddinImages.clock_30;
					temp.Sprite175 = AddinImages.clock_35;
					temp.Sprite200 = AddinImages.clock_40;
					_clock = temp;
				}
				return _clock;
			}
		}
		public static AddinExpress.AddIns.Styles.SpriteSet Sent
		{
			get
			{
				if (object.ReferenceEquals(_sent, null))
				{
					var temp = new AddinExpress.AddIns.Styles.SpriteSet();
					temp.Sprite100 = AddinImages.sent_20;
					temp.Sprite125 = AddinImages.sent_25;
					temp.Sprite150 = AddinImages.sent_30;
					temp.Sprite175 = AddinImages.sent_35;
					temp.Sprite200 = AddinImages.sent_40;
					_sent = temp;
				}
				return _sent;
			}
		}
		public static AddinExpress.AddIns.Styles.SpriteSet Menu
		{
			get
			{
				if (object.ReferenceEquals(_menu, null))
				{
					var temp = new AddinExpress.AddIns.Styles.SpriteSet();
					temp.Sprite100 = AddinImages._3dot_menu_96;
					temp.Sprite125 = AddinImages._3dot_menu_120;
					temp.Sprite150 = AddinImages._3dot_menu_144;
					temp.Sprite200 = AddinImages._3dot_menu_192;
					_menu = temp;
				}
				return _menu;
			}
		}
	}
}
