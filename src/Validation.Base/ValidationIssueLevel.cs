namespace TELVEVIO.CCW.MSP.Validation.Base
{
    /// <summary>
    /// The level of a validation issue.
    /// </summary>
    public enum ValidationIssueLevel
    {
        /// <summary>
        /// The issue stops the package step.
        /// </summary>
        Error
    }
}
