/*
 * Holds product names, version, key, page and help-file strings, all starting empty, plus an
 * interface type, a network-update object and an icon. These are public fields that callers fill
 * in and read. The class has no behavior of its own.
 */
using System;
using AddinExpress.AddIns.Templates;


namespace AddinExpress.AddIns.Common
{
    public class ObdelixThreadInfoProperties
    {
        public string
            ProductCollectionName = string.Empty,
            ProductName = string.Empty,
            ProductNameShort = string.Empty,
            ProductVersion = string.Empty,
            ProductKeyPrefix = string.Empty,
            ProductCollection_StateSuffixName = string.Empty,
            ProductHomePage = string.Empty,
            ProductBuyPage = string.Empty,
            HelpFilename = string.Empty,
            ProductProtKey = string.Empty;

        /// <summary>
        /// InterfaceType, NetworkUpdateObject and ProductIcon start as null until a caller sets them.
        /// </summary>
        public Type InterfaceType;

        /// <summary>
        /// Typed as the INetworkUpdate interface, so any implementation of it can be assigned.
        /// </summary>
        public INetworkUpdate NetworkUpdateObject;

        public System.Drawing.Icon ProductIcon;

        public ObdelixThreadInfoProperties()
        {}
    }
}
