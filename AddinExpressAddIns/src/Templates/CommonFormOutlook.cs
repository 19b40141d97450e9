namespace AddinExpress.AddIns.Templates
{
    /// <summary>
    /// Base of the add-ins' dialogs in Outlook: a DPI-following dialog kept out of the taskbar.
    /// </summary>
    public class CommonFormOutlook : CustomControls.AdvancedForm
    {
        public CommonFormOutlook()
        {
            this.ShowInTaskbar = false;
        }
    }
}
