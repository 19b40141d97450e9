using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook {
	#region interfaces
	/// <summary>
	/// Local declarations of the Outlook objects the add-in walks through; only
	/// the members it calls. Version, Build, PathSeparator and ActiveInlineResponse are read
	/// late-bound and are not declared.
	/// </summary>
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("00063001-0000-0000-C000-000000000046")]
	public interface _Application {

		#region Outlook._Application methods
		[DispId(12289)]
		string Name { [DispId(12289), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; }

		[DispId(61451)]
		_NameSpace Session { [DispId(61451), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)] get; }

		[DispId(668)]
		Microsoft.Office.Core.LanguageSettings LanguageSettings { [DispId(668), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)] get; }

		/// <summary>
		/// Both return null when no such window is open.
		/// </summary>
		[DispId(273)]
		[MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)]
		Explorer ActiveExplorer();

		[DispId(274)]
		[MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)]
		Inspector ActiveInspector();
		#endregion
	}

	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("00063002-0000-0000-C000-000000000046")]
	public interface _NameSpace {

		#region Outlook._NameSpace methods
		[DispId(8449)]
		Recipient CurrentUser { [DispId(8449), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)] get; }

		/// <summary>
		/// Fails (COMException) when no item has that EntryID.
		/// </summary>
		[DispId(8457)]
		[MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.IDispatch)]
		object GetItemFromID([In][MarshalAs(UnmanagedType.BStr)] string EntryIDItem, [In, Optional][MarshalAs(UnmanagedType.Struct)] object EntryIDStore);

		[DispId(8459)]
		[MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)]
		MAPIFolder GetDefaultFolder([In] OlDefaultFolders FolderType);
		#endregion
	}

	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("00063003-0000-0000-C000-000000000046")]
	public interface Explorer {

		#region Outlook.Explorer methods
		[DispId(8449)]
		MAPIFolder CurrentFolder { [DispId(8449), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)] get; }

		[DispId(8452)]
		Selection Selection { [DispId(8452), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)] get; }
		#endregion
	}

	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("00063005-0000-0000-C000-000000000046")]
	public interface Inspector {

		#region Outlook.Inspector methods
		[DispId(8450)]
		object CurrentItem { [DispId(8450), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.IDispatch)] get; }
		#endregion
	}

	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("00063034-0000-0000-C000-000000000046")]
	public interface MailItem {

		#region Outlook.MailItem methods
		[DispId(61470)]
		string EntryID { [DispId(61470), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; }

		/// <summary>
		/// True for received mail as well as for mail the user sent; false for drafts and replies
		/// being composed.
		/// </summary>
		[DispId(62466)]
		bool Sent { [DispId(62466), MethodImpl(MethodImplOptions.InternalCall)] get; }

		[DispId(57)]
		DateTime SentOn { [DispId(57), MethodImpl(MethodImplOptions.InternalCall)] get; }

		[DispId(3103)]
		string SenderEmailAddress { [DispId(3103), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; }

		/// <summary>
		/// "EX" for Exchange senders, whose SenderEmailAddress is not an SMTP address.
		/// </summary>
		[DispId(3102)]
		string SenderEmailType { [DispId(3102), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; }

		[DispId(64209)]
		AddressEntry Sender { [DispId(64209), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)] get; }

		[DispId(63510)]
		UserProperties UserProperties { [DispId(63510), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)] get; }

		[DispId(64253)]
		PropertyAccessor PropertyAccessor { [DispId(64253), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)] get; }
		#endregion
	}

	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("00063045-0000-0000-C000-000000000046")]
	public interface Recipient {

		#region Outlook.Recipient methods
		[DispId(121)]
		AddressEntry AddressEntry { [DispId(121), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)] get; }
		#endregion
	}

	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("0006302D-0000-0000-C000-000000000046")]
	public interface PropertyAccessor {

		#region Outlook.PropertyAccessor methods
		/// <summary>
		/// SchemaName is a MAPI proptag URL; fails (COMException) when the property is missing.
		/// </summary>
		[DispId(64012)]
		[MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Struct)]
		object GetProperty([In][MarshalAs(UnmanagedType.BStr)] string SchemaName);
		#endregion
	}

	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("000630C6-0000-0000-C000-000000000046")]
	public interface ExchangeUser {

		#region Outlook.ExchangeUser methods
		[DispId(64266)]
		string PrimarySmtpAddress { [DispId(64266), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; }
		#endregion
	}
	#endregion

	#region enums

	public enum OlAddressEntryUserType {
		olExchangeUserAddressEntry = 0,
		olExchangeDistributionListAddressEntry = 1,
		olExchangePublicFolderAddressEntry = 2,
		olExchangeAgentAddressEntry = 3,
		olExchangeOrganizationAddressEntry = 4,
		olExchangeRemoteUserAddressEntry = 5,
		olOutlookContactAddressEntry = 10,
		olOutlookDistributionListAddressEntry = 11,
		olLdapAddressEntry = 20,
		olSmtpAddressEntry = 30,
		olOtherAddressEntry = 40
	}

	/// <summary>
	/// Only the mail folders; the values are the Outlook constants.
	/// </summary>
	public enum OlDefaultFolders {
		olFolderOutbox = 4,
		olFolderSentMail = 5,
		olFolderInbox = 6,
		olFolderDrafts = 16
	}

	#endregion
}
