/*
 * Declares local COM interfaces for a few Outlook objects: the selection, user properties, address
 * entries and folders. The file also declares the user property type enum. Callers get these
 * objects from Outlook and cast them to these interfaces; members are bound by the GUIDs and
 * DispIds given here. UserProperties.Add takes an OlUserPropertyType, and the indexers take a
 * VARIANT index, so callers may pass either a position or a name where Outlook accepts both.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Microsoft.Office.Interop.Outlook {
	#region interfaces
	/// <summary>
	/// Local declarations; the GUIDs and DispIds must match the Outlook type
	/// library exactly or calls reach the wrong member.
	/// </summary>
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("00063087-0000-0000-C000-000000000046")]
	public interface Selection : System.Collections.IEnumerable {

		#region Outlook.Selection methods
		/// <summary>
		/// Outlook collections count from 1, so valid indexes for the indexer below run from 1 to
		/// Count.
		/// </summary>
		[DispId(80)]
		int Count { [DispId(80), MethodImpl(MethodImplOptions.InternalCall)] get; }

		// Indexed_property "Item" with DISPID = 0 must marked with DispidAttribute 
		// to aviod name doubling in Interop assemblies
		[DispId(0)]
		object this[[In, MarshalAs(UnmanagedType.Struct)] object Index] { [DispId(0), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.IDispatch)] get; }
		#endregion
	}

	/// <summary>
	/// DefaultMember names Value, the DispId 0 member, as the member reflection uses when it is
	/// given an empty member name.
	/// </summary>
	[ComImport]
	[Guid("00063042-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[DefaultMember("Value")]
	public interface UserProperty {

		#region Outlook.UserProperty methods

		[DispId(112)]
		string Name { [DispId(112), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; }

		/// <summary>
		/// Marshalled as a VARIANT both ways, so the boxed value's runtime type is whatever Outlook
		/// returns for the stored property.
		/// </summary>
		[DispId(0)]
		object Value {
			[DispId(0)]
			[MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Struct)] get;
			[DispId(0)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In, MarshalAs(UnmanagedType.Struct)]
			set;
		}
		#endregion
	}

	[ComImport]
	[Guid("0006303D-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface UserProperties : System.Collections.IEnumerable {

		#region Outlook.UserProperties methods

		[DispId(80)]
		int Count { [DispId(80), MethodImpl(MethodImplOptions.InternalCall)] get; }

		// Indexed_property "Item" with DISPID = 0 must marked with DispidAttribute 
		// to aviod name doubling in Interop assemblies
		[DispId(0)]
		UserProperty this[[In, MarshalAs(UnmanagedType.Struct)] object Index] { [DispId(0), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)] get; }

		/// <summary>
		/// Returns the new property; the two optional VARIANT arguments may be left out by the
		/// caller.
		/// </summary>
		[DispId(102)]
		[MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)]
		UserProperty Add([In][MarshalAs(UnmanagedType.BStr)] string Name, [In] OlUserPropertyType Type, [In, Optional][MarshalAs(UnmanagedType.Struct)] object AddToFolderFields,
			[In, Optional][MarshalAs(UnmanagedType.Struct)] object DisplayFormat);

		/// <summary>
		/// Takes a numeric position, unlike the indexer, which accepts any VARIANT.
		/// </summary>
		[DispId(82)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Remove([In] int Index);
		#endregion
	}

	[ComImport, InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[Guid("0006304B-0000-0000-C000-000000000046")]
	public interface AddressEntry {

		#region Outlook.AddressEntry methods

		/// <summary>
		/// Calls through this member only reach the right Outlook method while DispId 64241 matches
		/// the library.
		/// </summary>
		[DispId(64241)]
		[MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)]
		ExchangeUser GetExchangeUser();

		[DispId(64242)]
		OlAddressEntryUserType AddressEntryUserType { [DispId(64242), MethodImpl(MethodImplOptions.InternalCall)] get; }

		[DispId(64253)]
		PropertyAccessor PropertyAccessor { [DispId(64253), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)] get; }
		#endregion
	}

	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("00063006-0000-0000-C000-000000000046")]
	public interface MAPIFolder {
		#region Outlook.MAPIFolder methods

		/// <summary>
		/// The entry ID comes back as a BSTR and is marshalled to a .NET string.
		/// </summary>
		[DispId(61470)]
		string EntryID { [DispId(61470), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; }
		#endregion
	}
	#endregion

	#region enums

	/// <summary>
	/// Values must equal the Outlook constants, because Add passes them through unchanged; numbers
	/// skipped in between, such as 2 and 4, have to stay skipped.
	/// </summary>
	public enum OlUserPropertyType {
		olOutlookInternal = 0,
		olText = 1,
		olNumber = 3,
		olDateTime = 5,
		olYesNo = 6,
		olDuration = 7,
		olKeywords = 11,
		olPercent = 12,
		olCurrency = 14,
		olFormula = 18,
		olCombination = 19,
		olInteger = 20,
		olEnumeration = 21,
		olSmartFrom = 22
	}

	#endregion
}
