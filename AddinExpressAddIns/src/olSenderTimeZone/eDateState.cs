/*
 * Three date states; Empty is zero, so it is the default value of the type.
 */
using System.Windows.Forms;
using AddinExpress.MSO;
using Outlook = Microsoft.Office.Interop.Outlook;
using AddinExpress.OL;
 
using AddinExpress.OL.Data;
using AddinExpress.OL.Data.UI;
using System.Runtime.InteropServices;

namespace AddinExpress.AddIns.olSenderTimeZone {
    [ComVisibleAttribute(false)]
	internal enum eDateState {
		Empty, Missing, Ready
	}
}
