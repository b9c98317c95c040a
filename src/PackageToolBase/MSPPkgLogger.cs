using TELVEVIO.CCW.Logger;

namespace TELVEVIO.CCW.MSP.PackageToolBase
{
    /// <summary>
    /// Hands out the loggers of the package tools.
    /// </summary>
    public static class MSPPkgLogger
    {
        /// <summary>
        /// The logger of package installs.
        /// </summary>
        private static readonly ICCWLogger InstallLogger = new CCWLogger();

        /// <summary>
        /// Gets the logger of package installs.
        /// </summary>
        /// <returns>The install logger.</returns>
        public static ICCWLogger GetInstallLogger()
        {
            return InstallLogger;
        }
    }
}
