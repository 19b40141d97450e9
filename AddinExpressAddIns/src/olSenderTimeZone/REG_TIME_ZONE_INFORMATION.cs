/*
 * Holds time zone bias values and the standard and daylight change dates as SYSTEMTIME fields.
 */
using System;
using System.Runtime.InteropServices;

namespace AddinExpress.AddIns.olSenderTimeZone {
    [ComVisibleAttribute(false)]
    public struct REG_TIME_ZONE_INFORMATION {
        public Int32 Bias;
        public Int32 StandardBias;
        public Int32 DaylightBias;
        public SYSTEMTIME StandardDate;
        public SYSTEMTIME DaylightDate;
    }
}
