using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core {
	#region PIA interfaces

	/// <summary>
	/// Minimal local declaration of the Office interface, matched to the real one by its GUID.
	/// </summary>
	[ComImport, InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("000C0353-0000-0000-C000-000000000046")]
	public interface LanguageSettings : _IMsoDispObj {
		/// <summary>
		/// The indexer is exposed as LanguageID; DispId 1 must match the COM member for late-bound
		/// calls to work.
		/// </summary>
		[IndexerName("LanguageID")]
		[DispId(1)]
		int this[[In] MsoAppLanguageID Id] { [DispId(1), MethodImpl(MethodImplOptions.InternalCall)] get; }
	}

	/// <summary>
	/// Base of the Office objects; no member is called.
	/// </summary>
	[ComImport, InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("000C0300-0000-0000-C000-000000000046")]
	public interface _IMsoDispObj {
	}

	#endregion

	#region enums

	/// <summary>
	/// These values must equal the Office constants because they are passed to COM as-is.
	/// </summary>
	public enum MsoAppLanguageID {
		msoLanguageIDInstall = 1,
		msoLanguageIDUI = 2,
		msoLanguageIDHelp = 3,
		msoLanguageIDExeMode = 4,
		msoLanguageIDUIPrevious = 5
	}

	#endregion
}
