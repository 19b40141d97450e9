using System;
using System.Runtime.InteropServices;

namespace AddinExpress.AddIns.olSenderTimeZone {
    /// <summary>
    /// Win32 SYSTEMTIME as stored in the TZI value. In a transition rule wYear is 0, wDay is the
    /// week of the month (1..5, 5 = last) and wDayOfWeek the weekday; wMonth 0 means no DST.
    /// </summary>
    [ComVisibleAttribute(false)]
    [StructLayout(LayoutKind.Sequential)]
    public struct SYSTEMTIME {
        public Int16 wYear;
        public Int16 wMonth;
        public Int16 wDayOfWeek;
        public Int16 wDay;
        public Int16 wHour;
        public Int16 wMinute;
        public Int16 wSecond;
        public Int16 wMilliseconds;
    }
}
