/*
 * Two ways to present sent information: a period or a sent time.
 */
using System.Runtime.InteropServices;

namespace AddinExpress.AddIns.olSenderTimeZone {
    [ComVisibleAttribute(false)]
	public enum SentViewType {
		Period, SentTime
	}
}
