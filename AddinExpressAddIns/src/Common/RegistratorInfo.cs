using System.Drawing;

namespace AddinExpress.AddIns.Common
{
    /// <summary>
    /// What the about and trial dialogs show and link to for one product.
    /// </summary>
    public class RegistratorInfo
    {
        public RegistratorInfo(string productName, string supportMail, string homePage, string buyPage,
            string productVersion, string helpLink, object threadObject, Icon productIcon)
        {
            this.ProductName = productName;
            this.SupportMail = supportMail;
            this.HomePage = homePage;
            this.BuyPage = buyPage;
            this.ProductVersion = productVersion;
            this.HelpLink = helpLink;
            this.ThreadObject = threadObject;
            this.ProductIcon = productIcon;
        }

        public string ProductName { get; private set; }

        /// <summary>
        /// The mailto: link of a support request, subject and body filled in.
        /// </summary>
        public string SupportMail { get; private set; }

        public string HomePage { get; private set; }

        public string BuyPage { get; private set; }

        /// <summary>
        /// The trial dialog gets the product's uninstall code here instead of its version.
        /// </summary>
        public string ProductVersion { get; private set; }

        public string HelpLink { get; private set; }

        /// <summary>
        /// The licence protection object (late-bound), or null when it could not be created.
        /// </summary>
        public object ThreadObject { get; private set; }

        /// <summary>
        /// May be null.
        /// </summary>
        public Icon ProductIcon { get; private set; }

        /// <summary>
        /// Shows the about dialog in its free-version mode.
        /// </summary>
        public bool IsFree { get; set; }
    }
}
