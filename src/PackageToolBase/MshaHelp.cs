namespace TELVEVIO.CCW.MSP.PackageToolBase
{
    /// <summary>
    /// A help package of an .msha file's package list.
    /// </summary>
    public class MshaHelp
    {
        /// <summary>
        /// Gets or sets the text of the package's span.
        /// </summary>
        public string SpanClassValue { get; set; }

        /// <summary>
        /// Gets or sets the href of the package's anchor.
        /// </summary>
        public string AClassHrefAttribute { get; set; }

        /// <summary>
        /// Gets or sets the text of the package's anchor.
        /// </summary>
        public string AClassValue { get; set; }
    }
}
