using System.Net;

namespace AddinExpress.AddIns.Templates
{
    /// <summary>
    /// Supports the interaction with the webupdate.exe application 
    /// to allow automatically updating the product package.
    /// </summary>
    public interface INetworkUpdate
    {
        /// <summary>
        /// Checks for the MSI updates.
        /// </summary>
        /// <param name="proxy">The proxy server details.
        /// If you leave it null, a default proxy server will be used.</param>
        /// <returns>A string that contains the newly available version of the product.</returns>
        string CheckForMSIUpdates(IWebProxy proxy);

        /// <summary>
        /// Downloads the remote MSI package and launches the update.
        /// </summary>
        /// <param name="proxy">The proxy server details.
        /// If you leave it null, a default proxy server will be used.</param>
        /// <param name="updateUrl">A Url to open if the user clicks the link to read more about the update.</param>
        void LaunchMSIUpdates(IWebProxy proxy, string updateUrl);

        /// <summary>
        /// Returns a string that contains the path to the file with the version information. 
        /// The remote file must be of the following format: versionmajor.versionminor.buildandrevision (for example, 7.1.0000).
        /// </summary>
        /// <returns>AThe path to the file with the version information.</returns>
        string VersionInfoFilePath();

        /// <summary>
        /// Retrieves the name of your product and assigns it to the MSI Product Name.
        /// </summary>
        string ProductName
        {
            // Read-only, so the product name comes from the implementation and callers cannot
            // override it. It is the name matched against the MSI Product Name, so it must stay in
            // step with the installed package.
            get;
        }

        /// <summary>
        /// Checks and sets Automatically Check for Updates at Startup.
        /// true. Checks and sets Automatically check for updates at startup to "on".
        /// false. Checks and sets Automatically check for updates at startup to "off".
        /// </summary>
        bool CheckForUpdatesAtStartup
        {
            // This is the only update setting here that callers can write. It stores the startup
            // check choice so it persists for the next session.
            get; set;
        }

        /// <summary>
        /// Checks and sets Update Now option on the Update tab of the Options dialog box.
        /// true. Process upgrades according to the value of the Automatically Check for Updates at Startup option.I.e Check if the application is on and check for updates automatically if set.
        /// false. Do not automatically check for application update.
        /// </summary>
        bool UpdateWhenOkClicked
        {
            // Read-only. When false, clicking OK in the Options dialog triggers no update check,
            // whatever the startup setting is.
            get;
        }
    }
}
