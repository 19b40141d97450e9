namespace AddinExpress.AddIns.Common.OL
{
 #pragma warning disable 612,618
    /// <summary>
    /// Identifies the version of the Microsoft Outlook application.
    /// </summary>
    public enum OutlookVersion
    {
        /// <summary>
        /// Microsoft Outlook 2000
        /// </summary>
        OUTLOOK_2000 = 9,

        /// <summary>
        /// Microsoft Outlook 2002
        /// </summary>
        OUTLOOK_2002 = 10,

        /// <summary>
        /// Microsoft Outlook 2003
        /// </summary> 
        OUTLOOK_2003 = 11,

        /// <summary>
        /// Microsoft Outlook 2007
        /// </summary>
        OUTLOOK_2007 = 12,

        /// <summary>
        /// Microsoft Outlook 2010
        /// </summary>
        OUTLOOK_2010 = 14,

        /// <summary>
        /// Microsoft Outlook 2013
        /// </summary>
        OUTLOOK_2013 = 15,

        /// <summary>
        /// Microsoft Outlook 2016
        /// </summary>
        OUTLOOK_2016 = 16,

        /// <summary>
        /// Unknown version
        /// </summary>
        UNKNOWN = 0,

        /// <summary>
        /// The name the add-in uses for UNKNOWN.
        /// </summary>
        UnknownVersion = UNKNOWN
    }
#pragma warning restore 612,618
}
