using System;
using System.Runtime.InteropServices;

namespace AddinExpress.AddIns.Common.OL
{
    /// <summary>
    /// Extended MAPI (mapi32.dll) declarations used by MAPIFunctions; SPropValue holds the fields
    /// that 32-bit and 64-bit layouts share, and MAPIFunctions reads the rest by IntPtr.Size.
    /// </summary>
    public static class MAPI
    {
        public const int S_OK = 0;

        public const uint PR_BODY = 0x1000001E;
        public const uint PR_TRANSPORT_MESSAGE_HEADERS = 0x007D001E;
        public const uint PR_ENTRYID = 0x0FFF0102;

        public const uint MAPI_NEW_SESSION = 0x00000002;
        public const uint MAPI_EXTENDED = 0x00000020;
        public const uint MAPI_USE_DEFAULT = 0x00000040;
        public const uint AB_NO_DIALOG = 0x00000001;

        public const string IID_IMAPIPROP = "00020303-0000-0000-C000-000000000046";

        /// <summary>
        /// A property tag and the first 8 bytes of its value: the value itself, or a pointer, or the
        /// count of a binary or multi-valued property, whose pointer follows at 8 + IntPtr.Size.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct SPropValue
        {
            public uint ulPropTag;
            public uint dwAlignPad;
            public long Value;
        }

        /// <summary>
        /// The vtable gaps skip the IMAPIProp methods and the IAddrBook methods not called.
        /// </summary>
        [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("00020309-0000-0000-C000-000000000046")]
        public interface IAddrBook
        {
            void _VtblGap1_11();

            [PreserveSig]
            int OpenEntry(uint cbEntryID, IntPtr lpEntryID, IntPtr lpInterface, uint ulFlags, out uint lpulObjType, out IntPtr lppUnk);

            void _VtblGap2_5();

            [PreserveSig]
            int ResolveName(uint ulUIParam, uint ulFlags, [MarshalAs(UnmanagedType.LPStr)] string lpszNewEntryTitle, IntPtr lpAdrList);
        }

        [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("00020300-0000-0000-C000-000000000046")]
        public interface IMAPISession
        {
            void _VtblGap1_3();

            [PreserveSig]
            int OpenAddressBook(uint ulUIParam, IntPtr lpInterface, uint ulFlags, out IntPtr lppAdrBook);
        }

        [DllImport("mapi32.dll", EntryPoint = "HrGetOneProp@12")]
        private static extern int HrGetOneProp32(IntPtr pmp, uint ulPropTag, out IntPtr ppprop);

        // A 64-bit mapi32.dll exports the name without the 32-bit "@12" decoration.
        [DllImport("mapi32.dll", EntryPoint = "HrGetOneProp")]
        private static extern int HrGetOneProp64(IntPtr pmp, uint ulPropTag, out IntPtr ppprop);

        public static int HrGetOneProp(IntPtr pmp, uint ulPropTag, out IntPtr ppprop)
        {
            return IntPtr.Size == 8 ? HrGetOneProp64(pmp, ulPropTag, out ppprop) : HrGetOneProp32(pmp, ulPropTag, out ppprop);
        }

        [DllImport("mapi32.dll")]
        public static extern int MAPIFreeBuffer(IntPtr lpBuffer);

        [DllImport("mapi32.dll")]
        public static extern int MAPIInitialize(IntPtr lpMapiInit);

        [DllImport("mapi32.dll")]
        public static extern void MAPIUninitialize();

        [DllImport("mapi32.dll", CharSet = CharSet.Ansi)]
        public static extern int MAPILogonEx(uint ulUIParam, string lpszProfileName, string lpszPassword, uint flFlags, out IntPtr lppSession);
    }
}
