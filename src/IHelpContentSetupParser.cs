using  TELVEVIO.CCW.MSP.PackageToolBase;

namespace TELVEVIO.CCW.MSP.PackageHelpMgr
{
    /// <summary>
    /// Help content setup file parser.
    /// </summary>
    public interface IHelpContentSetupParser
    {
        /// <summary>
        /// Gets the help MSHA file detail info.
        /// </summary>
        /// <param name="helpContentSetupFullPath">The help content setup full path.</param>
        /// <returns>MSHAHelpFileDetailInfo.</returns>
        MSHAHelpFileDetailInfo GetHelpMSHAFileDetailInfo(string helpContentSetupFullPath);

        /// <summary>
        /// Gets the help package detail info.
        /// </summary>
        /// <param name="helpContentSetupFullPath">The help content setup full path.</param>
        /// <returns>Help detail info.</returns>
        MshaHelp GetHelpPackageDetailInfo(string helpContentSetupFullPath);
    }
}
