using System.Diagnostics.CodeAnalysis;


namespace AddinExpress.AddIns.Common.OL
{
    /// <summary>
    /// Contains information about the IxneNex.com Add-ins Collection
    /// </summary>
    public static class CollectionInfoStd
    {
        /// <summary>
        /// Contains the main information about the collection.
        /// </summary>
        public const string CollectionName = "IxneNex.com Add-ins Collection";
        /// <summary>
        /// Contains the full name of the product.
        /// </summary>
        public const string CollectionNameFull = "IxneNex.com Add-ins Collection for Microsoft Outlook";

        /// <summary>
        /// Contains the product collection name.
        /// </summary>
        public const string ProductCollection_Name = "IxneNex.com Add-ins Collection for Microsoft Outlook";

        /// <summary>
        /// Contains the key under which information about the product is stored in the registry.
        /// </summary>
        public const string ProtKey = "Add-in Express\\Outlook Add-ins Collection";
        /// <summary>
        /// Contains the product key prefix.
        /// </summary>
        public const string ProductKeyPrefix = "EACL2";
        /// <summary>
        /// Contains the link to the product purchase page.
        /// </summary>
        public const string ProductBuyPage = "http://www.ixnenex.com/purchase/index.php?r1=purchase&r2=excel-collection&r3=about";
        /// <summary>
        /// Contains the link to the product home page.
        /// </summary>
        public const string ProductHomePage = "http://www.ixnenex.com/excel-addins-collection/index.php";
        /// <summary>
        /// Contains the product uninstall code.
        /// </summary>
        public const string ProductUninstallCode = "{AA3C0565-C5BC-4643-8108-B0AD44C39298}";

        /// <summary>
        /// Contains the product help file name.
        /// </summary>
        public const string ProductHelpFile = "help_cl.chm";
    }
}
