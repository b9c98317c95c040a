using  TELVEVIO.CCW.MSP.PackageToolBase;

namespace TELVEVIO.CCW.MSP.PackageHelpMgr
{
    /// <summary>
    /// Adds or removes help content entries in the help system.
    /// </summary>
    public interface IHelpRegister
    {
        /// <summary>
        /// Registers the specified installed help detail.
        /// </summary>
        /// <param name="installHelpDetail">The installed help detail.</param>
        /// <param name="targetHelpDir">The target help dir.</param>
        /// <param name="isRestore">if set to <c>true</c> [is restore].</param>
        void Register(MSHAHelpFileDetailInfo installHelpDetail, string targetHelpDir, bool isRestore);

        /// <summary>
        /// Uns the register.
        /// </summary>
        /// <param name="installHelpDetail">The install help detail.</param>
        /// <param name="isRestore">if set to <c>true</c> [is restore].</param>
        void UnRegister(MSHAHelpFileDetailInfo installHelpDetail, bool isRestore);
    }
}
