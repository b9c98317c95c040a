namespace TELVEVIO.CCW.MSP.PackageToolBase
{
    /// <summary>
    /// The details of a help book, read from the details div of its .msha file.
    /// </summary>
    public class MSHAHelpFileDetailInfo
    {
        /// <summary>
        /// Gets or sets the vendor.
        /// </summary>
        public string Vendor { get; set; }

        /// <summary>
        /// Gets or sets the product.
        /// </summary>
        public string Product { get; set; }

        /// <summary>
        /// Gets or sets the locale, such as en-us.
        /// </summary>
        public string Locale { get; set; }

        /// <summary>
        /// Gets or sets the book name.
        /// </summary>
        public string Name { get; set; }
    }
}
