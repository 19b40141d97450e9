using System.Net;

namespace AddinExpress.AddIns.Templates
{
    /// <summary>
    /// Exposes properties and methods to allow the update progress bar to control the form's behaviour.
    /// </summary>
    public interface IProgressFormUpdate
    {
        /// <summary>
        /// Sets the progress bar value.
        /// </summary>
        /// <param name="pValue">The position to assign to the Value property.</param>
        /// <param name="maxValue">Assigns the value to the maximum range of the progress bar.</param>
        void SetProgressValue(int pValue, int maxValue);

        /// <summary>
        /// The ProgressFormUpdate dialog handle, used to close the progress bar form when 
        /// the MSI package is downloaded completely or if the download is cancelled.
        /// </summary>
        void CloseDialog();

        /// <summary>
        /// The update status information shown directly under the progress bar. For example,
        /// Preparing to Download and When the download size is known, gets or sets a text box property for progress bar hint text.
        /// On the fly(download in progress), displays the size of the file being downloaded compared to the true size of the file.
        /// </summary>
        string HintText
        {
            // The text changes as the download moves on. It starts as a preparing message, and
            // once the size is known it compares the bytes received with the total.
            get;
            // Setting this replaces the whole hint, so each progress report has to supply the
            // complete text.
            set;
        }

        /// <summary>
        /// Only relevant when a mass upgrade is checked, gets or sets a text box property for progress bar title.
        /// The progress bar title describes what the update is about. For example: Preparing to upgrade.
        /// Following this are the Add-in collection stats phrased: Product x of n updated.
        /// For example: Please wait, preparing to upgrade.IxneNex.com Add-ins Collection Product 3 of 6 updated
        /// </summary>
        string Text
        { 
            // This title matters only for a mass upgrade. It carries the product count, as in
            // "Product 3 of 6 updated".
            get; 
            // Writers should rebuild the whole title each time, because the count is part of the
            // text.
            set; 
        }

        /// <summary>
        /// Gets or sets the WebClient instance to subscribe the progress bar form to its DownloadProgressChanged event.
        /// </summary>
        WebClient Client
        {           
            // Progress is reported only for the WebClient assigned here.
            get;
            // Assign the client before the download starts. DownloadProgressChanged events raised
            // before the form subscribes are never seen by it.
            set;
        }

        /// <summary>
        /// Displays the progress bar.
        /// </summary>
        void Show();
    }
}
