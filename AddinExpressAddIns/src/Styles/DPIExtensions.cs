namespace AddinExpress.AddIns.Styles
{
    public static class DPIExtensions
    {
        /// <summary>
        /// Scales a size given for 96 DPI to the DPI, e.g. 24.GetDPISize(144) is 36.
        /// </summary>
        public static int GetDPISize(this int size, int dpi)
        {
            return AddinExpress.AddIns.Common.DPIUtils.GetDPISize(size, dpi);
        }
    }
}
