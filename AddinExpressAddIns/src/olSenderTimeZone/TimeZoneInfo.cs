/*
 * Plain data holder for one time-zone definition: identifier, display text, standard and daylight
 * names, abbreviations, transition dates and biases, used for SenderTimeZone and CustomTimeZone.
 */
namespace AddinExpress.AddIns.olSenderTimeZone
{
    [System.Runtime.InteropServices.ComVisible(false)]
	public class TimeZoneInfo
	{
		public string ID;
		public int Bias;
        
		public string Display;

		public string StandardName;
		public string StandardAbbr;
		public SYSTEMTIME StandardDate;
		public int StandardBias;
		public string DaylightName;
		public string DaylightAbbr;
		public SYSTEMTIME DaylightDate;
		public int DaylightBias;

		public int DaylightBiasFull;
		public int StandardBiasFull;
	}
}
