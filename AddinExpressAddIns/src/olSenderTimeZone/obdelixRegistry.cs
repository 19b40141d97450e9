/*
 * Wraps a writable Settings subkey under the current user's hive at the given path and exposes a
 * FirstStart flag stored there as a DWORD. The constructor opens the path key, creates or opens
 * Settings below it and then closes the path key, keeping only Settings.
 */
using System;
using Microsoft.Win32;
using Exception = System.Exception;

namespace AddinExpress.AddIns.olSenderTimeZone
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class obdelixRegistry
    {
        private RegistryKey RegKey;

        /// <summary>
        /// Settings is opened only when the key at the given path already exists, and FirstStart
        /// depends on it.
        /// </summary>
        public obdelixRegistry(string ARegistryPath)
        {
            RegistryKey AddinRegKey = Registry.CurrentUser.OpenSubKey(ARegistryPath, true);
            if (AddinRegKey != null)
            {
                RegKey = AddinRegKey.CreateSubKey("Settings");
                AddinRegKey.Close();
            }
        }
        #region REG_SZ
        // @FirstStart property
        public bool FirstStart
        {
            // A missing value reads as 1, so FirstStart is true until false is written as 0.
            get { return Convert.ToBoolean(RegKey.GetValue("FirstStart", Convert.ToInt16(true))); }
            set { RegKey.SetValue("FirstStart", Convert.ToInt16(value), RegistryValueKind.DWord); }
        }
        #endregion
    }
}
