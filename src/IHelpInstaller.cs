using System.Collections.Generic;

namespace TELVEVIO.CCW.MSP.PackageHelpMgr
{
    /// <summary>
    /// Manages the help files listed for a package. Each list entry is a path relative to
    /// packageInstallDir.
    /// </summary>
    public interface IHelpInstaller
    {
        /// <summary>
        /// Installs the specified package install dir.
        /// </summary>
        /// <param name="packageInstallDir">The package install dir.</param>
        /// <param name="helpList">The help list.</param>
        /// <param name="cerFilePath">The cer file path.</param>
        void Install(string packageInstallDir, List<string> helpList, string cerFilePath);

        /// <summary>
        /// Uns the install.
        /// </summary>
        /// <param name="packageInstallDir">The package install dir.</param>
        /// <param name="helpList">The help list.</param>
        /// <param name="isCleanAll">if set to <c>true</c> [is clean all].</param>
        void UnInstall(string packageInstallDir, List<string> helpList, bool isCleanAll);

        /// <summary>
        /// Backups the specified package install dir.
        /// </summary>
        /// <param name="packageInstallDir">The package install dir.</param>
        /// <param name="helpList">The help list.</param>
        void Backup(string packageInstallDir, List<string> helpList);

        /// <summary>
        /// Restores the specified package install dir.
        /// </summary>
        /// <param name="packageInstallDir">The package install dir.</param>
        /// <param name="helpList">The help list.</param>
        void Restore(string packageInstallDir, List<string> helpList);

        /// <summary>
        /// Cleans the backup.
        /// </summary>
        /// <param name="packageInstallDir">The package install dir.</param>
        /// <param name="helpList">The help list.</param>
        void CleanBackup(string packageInstallDir, List<string> helpList);
    }
}
