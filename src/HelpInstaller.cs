using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using TELVEVIO.CCW.MSP.Globalization;
using TELVEVIO.CCW.Logger;
using TELVEVIO.CCW.MSP.PackageToolBase;
using TELVEVIO.CCW.MSP.Utilities;
using TELVEVIO.CCW.MSP.Validation.Base;
using Microsoft.Win32;

namespace TELVEVIO.CCW.MSP.PackageHelpMgr
{
    /// <summary>
    /// Installs, removes, backs up, restores and cleans package help for the current UI language
    /// only. Each help item is a file path relative to the package folder, with its
    /// helpcontentsetup.msha beside it. Errors that stop install or uninstall are gathered into
    /// ErrorIssues and thrown as one MSPPackageException; backup, restore and clean failures are
    /// only logged.
    /// </summary>
    public class HelpInstaller : IHelpInstaller
    {
        /// <summary>
        /// help directory in regDB
        /// </summary>
        private const string HELP_DIR_SUBKEY = @"SOFTWARE\Fenlevio Automation\Common\Help";

        /// <summary>
        /// help key in regDB
        /// </summary>
        private const string HELP_DIR_KEY = @"CCWINSTALLDIR";

        /// <summary>
        /// helpcontentsetup.msha
        /// </summary>
        private const string HELP_CONTENTSETUP = @"helpcontentsetup.msha";

        /// <summary>
        /// CCW UILanguage Sub Key
        /// </summary>
        private const string CCW_UILANGUAGE_SUBKEY = @"Software\Microsoft\AppEnv\9.0\Apps\VSShellStubTest_2f5298a3-96b6-4776-b8e2-2b429b2b9ab0\General";

        /// <summary>
        /// CCW UILanguage key
        /// </summary>
        private const string CCW_UILANGUAGE_KEY = @"UILanguage";

        /// <summary>
        /// Help backup folder
        /// </summary>
        private const string BACKUP_FOLDER = @"_BAK";

        /// <summary>
        /// CCW help install directory
        /// </summary>
        private string CCWHelpInstallDir;

        /// <summary>
        /// Declare MSP error issue container.
        /// </summary>
        private List<ValidationIssue> ErrorIssues;

        /// <summary>
        /// Logger  
        /// </summary>
        private ICCWLogger Logger { get; set; }

        /// <summary>
        /// The CCW  language name
        /// </summary>
        private string ccwLanguageName;

        /// <summary>
        /// Initializes a new instance of the <see cref="HelpInstaller"/> class.
        /// </summary>
        public HelpInstaller()
        {
            // The logger must be set before reading the registry, because GetHelpInstallDirectory
            // logs through it when the value is missing.
            Logger = MSPPkgLogger.GetInstallLogger();
            // Read once per instance. If the registry value is absent this stays null, and every
            // later Path.Combine on it throws ArgumentNullException.
            this.CCWHelpInstallDir = this.GetHelpInstallDirectory();
            // This list is never cleared, so an exception thrown later by this instance also
            // carries every issue added before it.
            ErrorIssues = new List<ValidationIssue>();
        }

        /// <summary>
        /// Gets the CCW  language name.
        /// </summary>
        /// <value>The CCW  language name.</value>
        private string CCWLanguageName
        {
            get
            {
                // The language is read lazily and cached. An empty or whitespace result is not
                // cached, so it is read again on the next access.
                if (string.IsNullOrWhiteSpace(ccwLanguageName))
                {
                    this.ccwLanguageName = GetCCWUILanguageName();
                }

                return ccwLanguageName;
            }
        }

        /// <summary>
        /// Installs the specified package install dir.
        /// </summary>
        /// <param name="packageInstallDir">The package install dir.</param>
        /// <param name="helpList">The help list.</param>
        /// <param name="cerFilePath">The cer file path.</param>
        /// <exception cref="System.ArgumentNullException">
        /// Installing help file list is null.
        /// or
        /// Installing directory is empty.
        /// </exception>
        public void Install(string packageInstallDir, List<string> helpList, string cerFilePath)
        {
            if (helpList == null)
            {
                // The text is passed as the parameter name, not as the message, because this
                // constructor takes only paramName.
                throw new ArgumentNullException("Installing help file list is null.");
            }
            
            if (string.IsNullOrWhiteSpace(packageInstallDir))
            {
                throw new ArgumentNullException("Installing directory is empty.");
            }

            // The certificate is imported before any help file is copied. A failed import throws,
            // so nothing is installed.
            ImportCertification(cerFilePath);

            // An empty list does nothing after the certificate import. The first item that throws
            // stops the loop, and items already installed stay in place.
            foreach (string helpItem in helpList)
            {
                InstallHelp(Path.Combine(packageInstallDir, helpItem));
            }
        }

        /// <summary>
        /// Uns the install.
        /// </summary>
        /// <param name="packageInstallDir">The package install dir.</param>
        /// <param name="helpList">The help list.</param>
        /// <param name="isCleanAll">if set to <c>true</c> [is clean all].</param>
        /// <exception cref="System.ArgumentNullException">
        /// Installing help file list is null.
        /// or
        /// Installing directory is empty.
        /// </exception>
        public void UnInstall(string packageInstallDir, List<string> helpList, bool isCleanAll)
        {
            if (helpList == null)
            {
                throw new ArgumentNullException("Installing help file list is null.");
            }

            if (string.IsNullOrWhiteSpace(packageInstallDir))
            {
                throw new ArgumentNullException("Installing directory is empty.");
            }

            foreach (string helpItem in helpList)
            {
                // Items are processed in list order. If one throws, the items after it are not
                // uninstalled.
                UninstallHelp(Path.Combine(packageInstallDir, helpItem), isCleanAll);
            }
        }

        /// <summary>
        /// Backups the specified package install dir.
        /// </summary>
        /// <param name="packageInstallDir">The package install dir.</param>
        /// <param name="helpList">The help list.</param>
        public void Backup(string packageInstallDir, List<string> helpList)
        {
            // Unlike Install, bad arguments here are only logged, so a failed backup never stops
            // the caller.
            if (helpList == null || string.IsNullOrWhiteSpace(packageInstallDir))
            {
                Logger.Error(MSPPackageHelpMgr.ERROR_PACKAGE_HELP_BACKUP);
                return;
            }

            foreach (string helpItem in helpList)
            {
                BackupHelp(Path.Combine(packageInstallDir, helpItem));
            }
        }

        /// <summary>
        /// Restores the specified package install dir.
        /// </summary>
        /// <param name="packageInstallDir">The package install dir.</param>
        /// <param name="helpList">The help list.</param>
        public void Restore(string packageInstallDir, List<string> helpList)
        {
            if (helpList == null || string.IsNullOrWhiteSpace(packageInstallDir))
            {
                Logger.Error(MSPPackageHelpMgr.ERROR_PACKAGE_HELP_RESTORE);
                return;
            }

            foreach (string helpItem in helpList)
            {
                RestoreHelp(Path.Combine(packageInstallDir, helpItem));
            }
        }

        /// <summary>
        /// Cleans the backup.
        /// </summary>
        /// <param name="packageInstallDir">The package install dir.</param>
        /// <param name="helpList">The help list.</param>
        public void CleanBackup(string packageInstallDir, List<string> helpList)
        {
            // There is no argument check here. A null helpList throws NullReferenceException, and
            // a null packageInstallDir passes to Path.Combine, which throws.
            foreach (string helpItem in helpList)
            {
                CleanBackupHelp(Path.Combine(packageInstallDir, helpItem));
            }
        }

        /// <summary>
        /// Installs the help.
        /// </summary>
        /// <param name="srcCabFileFullPath">The source cab file full path.</param>
        private void InstallHelp(string srcCabFileFullPath)
        {
            Logger.Info(string.Format(MSPPackageHelpMgr.INFO_START_HELP_INSTALL, srcCabFileFullPath));
            
            // Get helpContentSetup file path
            string helpContentSetupFilePath = Path.Combine(GetFileSystem().GetDirectoryParent(srcCabFileFullPath), HELP_CONTENTSETUP);
            // The setup file is read from the cab's own folder, not from the installed copy.
            MSHAHelpFileDetailInfo helpDetailInfo = GetHelpDetailInfo(helpContentSetupFilePath);
            if (helpDetailInfo == null)
            {
                this.AddErrorIssue(
                    MSPPackageHelpMgr.PACKAGE_HELP_INSTALL_TITLE,
                    string.Format(MSPPackageHelpMgr.ERROR_LOAD_HELPCONFIGFILE_FAILED, helpContentSetupFilePath),
                    MSPPackageHelpMgr.SOLUTION_LOAD_HELPCONFIGFILE_FAILED);

                throw new MSPPackageException(ErrorIssues);
            }

            // Help in any other locale is skipped silently. It is neither copied nor registered,
            // and no issue is raised. The comparison ignores case, so "en-US" matches "en-us".
            if (!string.Equals(CCWLanguageName, helpDetailInfo.Locale, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            // Copy help files
            CopyHelpFiles(srcCabFileFullPath, helpDetailInfo.Locale);

            // Registration runs only after the files are copied into the target folder it points
            // at.
            GetMSPHelpRegistrCmd().Register(helpDetailInfo, GetTargetHelpInstallDir(srcCabFileFullPath, helpDetailInfo.Locale), false);

            Logger.Info(MSPPackageHelpMgr.INFO_END_HELP_INSTALL);
        }

        /// <summary>
        /// Uninstalls the help.
        /// </summary>
        /// <param name="srcCabFileFullPath">The source cab file full path.</param>
        private void UninstallHelp(string srcCabFileFullPath, bool isCleanAll)
        {
            Logger.Info(string.Format(MSPPackageHelpMgr.INFO_START_HELP_UNINSTALL, srcCabFileFullPath));

            // Get helpContentSetup file path
            string helpContentSetupFilePath = Path.Combine(GetFileSystem().GetDirectoryParent(srcCabFileFullPath), HELP_CONTENTSETUP);
            MSHAHelpFileDetailInfo helpDetailInfo = GetHelpDetailInfo(helpContentSetupFilePath);
            if (helpDetailInfo == null)
            {
                this.AddErrorIssue(
                    MSPPackageHelpMgr.PACKAGE_HELP_UNINSTALL_TITLE,
                    string.Format(MSPPackageHelpMgr.ERROR_LOAD_HELPCONFIGFILE_FAILED, helpContentSetupFilePath),
                    MSPPackageHelpMgr.SOLUTION_LOAD_HELPCONFIGFILE_FAILED);

                throw new MSPPackageException(ErrorIssues);
            }

            if (!string.Equals(CCWLanguageName, helpDetailInfo.Locale, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            // UnRegister help file
            GetMSPHelpRegistrCmd().UnRegister(helpDetailInfo, false);

            RemoveHelpFiles(srcCabFileFullPath, helpDetailInfo.Locale, isCleanAll);
            Logger.Info(MSPPackageHelpMgr.INFO_END_HELP_UNINSTALL);
        }

        /// <summary>
        /// Backups the help.
        /// </summary>
        /// <param name="srcCabFileFullPath">The source cab file full path.</param>
        private void BackupHelp(string srcCabFileFullPath)
        {
            Logger.Info(string.Format(MSPPackageHelpMgr.INFO_START_HELP_BACKUP, srcCabFileFullPath));

            // Get helpContentSetup file path
            string helpContentSetupFilePath = Path.Combine(GetFileSystem().GetDirectoryParent(srcCabFileFullPath), HELP_CONTENTSETUP);
            MSHAHelpFileDetailInfo helpDetailInfo = GetHelpDetailInfo(helpContentSetupFilePath);
            if (helpDetailInfo == null)
            {
                Logger.ErrorFormat(MSPPackageHelpMgr.ERROR_LOAD_HELPCONFIGFILE_FAILED, helpContentSetupFilePath);
                return;
            }

            if (!string.Equals(CCWLanguageName, helpDetailInfo.Locale, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            // Backup help files
            BackupHelpFiles(srcCabFileFullPath, helpDetailInfo.Locale);

            Logger.Info(MSPPackageHelpMgr.INFO_END_HELP_INSTALL);
        }

        /// <summary>
        /// Restores the help.
        /// </summary>
        /// <param name="srcCabFileFullPath">The source cab file full path.</param>
        private void RestoreHelp(string srcCabFileFullPath)
        {
            Logger.Info(string.Format(MSPPackageHelpMgr.INFO_START_HELP_RESTORE, srcCabFileFullPath));

            // Get helpContentSetup file path
            string helpContentSetupFilePath = Path.Combine(GetFileSystem().GetDirectoryParent(srcCabFileFullPath), HELP_CONTENTSETUP);
            MSHAHelpFileDetailInfo helpDetailInfo = GetHelpDetailInfo(helpContentSetupFilePath);
            if (helpDetailInfo == null)
            {
                Logger.ErrorFormat(MSPPackageHelpMgr.ERROR_LOAD_HELPCONFIGFILE_FAILED, helpContentSetupFilePath);
                return;
            }

            if (!string.Equals(CCWLanguageName, helpDetailInfo.Locale, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            // Restore help files
            RestoreHelpFiles(srcCabFileFullPath, helpDetailInfo.Locale);

            // Re-Register help file
            try
            {
                // Registration is re-run against the restored folder. A failure here is only
                // logged, so a restore never throws from this step.
                GetMSPHelpRegistrCmd().Register(helpDetailInfo, GetTargetHelpInstallDir(srcCabFileFullPath, helpDetailInfo.Locale), false);
            }
            catch
            {
                Logger.Error(MSPPackageHelpMgr.ERROR_PACKAGE_HELP_BACKUP);
            }

            Logger.Info(MSPPackageHelpMgr.INFO_END_HELP_RESTORE);
        }

        /// <summary>
        /// Cleans the backup help.
        /// </summary>
        /// <param name="srcCabFileFullPath">The source cab file full path.</param>
        private void CleanBackupHelp(string srcCabFileFullPath)
        {
            Logger.Info(string.Format(MSPPackageHelpMgr.INFO_START_HELP_CLEANBACKUP, srcCabFileFullPath));

            // Get helpContentSetup file path
            string helpContentSetupFilePath = Path.Combine(GetFileSystem().GetDirectoryParent(srcCabFileFullPath), HELP_CONTENTSETUP);
            MSHAHelpFileDetailInfo helpDetailInfo = GetHelpDetailInfo(helpContentSetupFilePath);
            if (helpDetailInfo == null)
            {
                Logger.ErrorFormat(MSPPackageHelpMgr.ERROR_LOAD_HELPCONFIGFILE_FAILED, helpContentSetupFilePath);
                return;
            }

            if (!string.Equals(CCWLanguageName, helpDetailInfo.Locale, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            // Clean backup help files
            CleanBackupHelpFiles(srcCabFileFullPath, helpDetailInfo.Locale);

            Logger.Info(MSPPackageHelpMgr.INFO_END_HELP_CLEANBACKUP);
        }

        /// <summary>
        /// Gets the help installation directory.
        /// </summary>
        /// <returns>The help installation directory.</returns>
        private string GetHelpInstallDirectory()
        {
            // The value is read from HKEY_LOCAL_MACHINE.
            object helpDir = GetMSPRegisterSys().GetLocalMachinekeyValue(HELP_DIR_SUBKEY, HELP_DIR_KEY);
            if (helpDir == null)
            {
                Logger.Error(MSPPackageHelpMgr.ERROR_READ_CCW_HELP_INSTALL_DIR);
                return null;
            }

            return helpDir.ToString();
        }

        /// <summary>
        /// Gets the help detail information.
        /// </summary>
        /// <param name="helpContentSetupFilePath">The help content setup file path.</param>
        /// <returns>MSHAHelpFileDetailInfo.</returns>
        private MSHAHelpFileDetailInfo GetHelpDetailInfo(string helpContentSetupFilePath)
        {
            return this.GetHelpContentSetupParser().GetHelpMSHAFileDetailInfo(helpContentSetupFilePath);
        }

        /// <summary>
        /// Copies the help files.
        /// </summary>
        /// <param name="srcCabFileFullPath">The source cab file full path.</param>
        /// <param name="helpLocale">The help locale.</param>
        private void CopyHelpFiles(string srcCabFileFullPath, string helpLocale)
        {
            try
            {
                var helpInstallDir = GetTargetHelpInstallDir(srcCabFileFullPath, helpLocale);
                var fileSystem = GetFileSystem();
                if (!fileSystem.DirectoryExists(helpInstallDir))
                {
                    fileSystem.DirectoryCreate(helpInstallDir);
                }

                // Existing files are overwritten, so installing again replaces older help of the
                // same name.
                fileSystem.CopyFile(srcCabFileFullPath, Path.Combine(helpInstallDir, Path.GetFileName(srcCabFileFullPath)), true);
                // A copy of the setup file is kept next to the cab, so the installed folder holds
                // both files that restore and registration rely on.
                fileSystem.CopyFile(Path.Combine(fileSystem.GetDirectoryParent(srcCabFileFullPath), HELP_CONTENTSETUP), Path.Combine(helpInstallDir, HELP_CONTENTSETUP), true);
            }
            catch (Exception exp)
            {
                this.AddErrorIssue(
                    MSPPackageHelpMgr.PACKAGE_HELP_INSTALL_TITLE,
                    string.Format(MSPPackageHelpMgr.ERROR_COPYHELPFILES_FAILED, exp.Message),
                    string.Format(MSPPackageHelpMgr.SOLUTION_THROW_EXCEPTION, exp.Message));

                throw new MSPPackageException(ErrorIssues);
            }
        }

        /// <summary>
        /// Removes the help files.
        /// </summary>
        /// <param name="srcCabFileFullPath">The source cab file full path.</param>
        /// <param name="helpLocale">The help locale.</param>
        /// <param name="isCleanAll">if set to <c>true</c> [is clean all].</param>
        private void RemoveHelpFiles(string srcCabFileFullPath, string helpLocale, bool isCleanAll)
        {
            try
            {
                string helpInstallDir = GetTargetHelpInstallDir(srcCabFileFullPath, helpLocale);
                var fileSystem = GetFileSystem();
                // Only these two files are removed. The per-cab folder itself stays behind.
                fileSystem.FileDelete(Path.Combine(helpInstallDir, Path.GetFileName(srcCabFileFullPath)));
                fileSystem.FileDelete(Path.Combine(helpInstallDir, HELP_CONTENTSETUP));
            }
            catch (Exception exp)
            {
                // With isCleanAll set, delete failures are swallowed, so one stubborn file does
                // not stop a full clean-up.
                if (!isCleanAll)
                {
                    this.AddErrorIssue(
                        MSPPackageHelpMgr.PACKAGE_HELP_INSTALL_TITLE,
                        string.Format(MSPPackageHelpMgr.ERROR_REMOVEHELPFILES_FAILED, exp.Message),
                        string.Format(MSPPackageHelpMgr.SOLUTION_THROW_EXCEPTION, exp.Message));

                    throw new MSPPackageException(ErrorIssues);
                }
            }
        }

        /// <summary>
        /// Backups the help files.
        /// </summary>
        /// <param name="srcCabFileFullPath">The source cab file full path.</param>
        /// <param name="helpLocale">The help locale.</param>
        private void BackupHelpFiles(string srcCabFileFullPath, string helpLocale)
        {
            try
            {
                var fileSystem = GetFileSystem();
                // The backup sits beside the live folder, under the same LCID folder, with _BAK
                // appended to its name.
                var helpInstallDir = GetBackupTargetHelpInstallDir(srcCabFileFullPath, helpLocale);
                if (!fileSystem.DirectoryExists(helpInstallDir))
                {
                    fileSystem.DirectoryCreate(helpInstallDir);
                }

                fileSystem.CopyFile(srcCabFileFullPath, Path.Combine(helpInstallDir, Path.GetFileName(srcCabFileFullPath)), true);
                fileSystem.CopyFile(Path.Combine(fileSystem.GetDirectoryParent(srcCabFileFullPath), HELP_CONTENTSETUP), Path.Combine(helpInstallDir, HELP_CONTENTSETUP), true);
            }
            catch (Exception exp)
            {
                Logger.ErrorFormat(MSPPackageHelpMgr.ERROR_BACKUPHELPFILES_FAILED, exp.Message);
            }
        }

        /// <summary>
        /// Restores the help files.
        /// </summary>
        /// <param name="srcCabFileFullPath">The source cab file full path.</param>
        /// <param name="helpLocale">The help locale.</param>
        private void RestoreHelpFiles(string srcCabFileFullPath, string helpLocale)
        {
            try
            {
                var helpInstallDir = GetTargetHelpInstallDir(srcCabFileFullPath, helpLocale);
                var backupHelpInstallDir = GetBackupTargetHelpInstallDir(srcCabFileFullPath, helpLocale);
                var fileSystem = GetFileSystem();

                if (!fileSystem.DirectoryExists(helpInstallDir))
                {
                    fileSystem.DirectoryCreate(helpInstallDir);
                }

                // This reads from the backup folder. If no backup was made, the copy throws, and
                // the failure is only logged.
                fileSystem.CopyFile(Path.Combine(backupHelpInstallDir, Path.GetFileName(srcCabFileFullPath)), Path.Combine(helpInstallDir, Path.GetFileName(srcCabFileFullPath)), true);
                fileSystem.CopyFile(Path.Combine(backupHelpInstallDir, HELP_CONTENTSETUP), Path.Combine(helpInstallDir, HELP_CONTENTSETUP), true);
            }
            catch (Exception exp)
            {
                Logger.ErrorFormat(MSPPackageHelpMgr.ERROR_RESTOREHELPFILES_FAILED, exp.Message);
            }
        }

        /// <summary>
        /// Cleans the backup help files.
        /// </summary>
        /// <param name="srcCabFileFullPath">The source cab file full path.</param>
        /// <param name="helpLocale">The help locale.</param>
        private void CleanBackupHelpFiles(string srcCabFileFullPath, string helpLocale)
        {
            try
            {
                var backupHelpInstallDir = GetBackupTargetHelpInstallDir(srcCabFileFullPath, helpLocale);
                var fileSystem = GetFileSystem();

                if (fileSystem.DirectoryExists(backupHelpInstallDir))
                {
                    // The whole _BAK folder is deleted. Nothing checks whether a later restore
                    // still needs it.
                    fileSystem.DirectoryDelete(backupHelpInstallDir);
                }
            }
            catch (Exception exp)
            {
                Logger.ErrorFormat(MSPPackageHelpMgr.ERROR_CLEANBACKUPHELPFILES_FAILED, exp.Message);
            }
        }

        /// <summary>
        /// Adds the error issue.
        /// </summary>
        /// <param name="title">The title.</param>
        /// <param name="desc">The desc.</param>
        /// <param name="solution">The solution.</param>
        private void AddErrorIssue(string title, string desc, string solution)
        {
            // Every issue is recorded at Error level. The list keeps growing across calls on the
            // same instance.
            ValidationIssue issue = new ValidationIssue(title, desc, solution, ValidationIssueLevel.Error);
            ErrorIssues.Add(issue);

            if (Logger != null)
            {
                Logger.ErrorFormat("{0}: {1}", title, desc);
            }
        }

        /// <summary>
        /// Imports the certification.
        /// </summary>
        /// <param name="cerFilePath">The cer file path.</param>
        private void ImportCertification(string cerFilePath)
        {
            // A null or blank path skips the import, so installing without a certificate is
            // allowed.
            if (!string.IsNullOrWhiteSpace(cerFilePath))
            {
                try
                {
                    GetPkgCerMgr().Import(cerFilePath);
                }
                catch (Exception exc)
                {
                    this.AddErrorIssue(
                        MSPPackageHelpMgr.PACKAGE_HELP_INSTALL_TITLE,
                        string.Format(MSPPackageHelpMgr.ERROR_IMPORT_CER_FAILED, cerFilePath, exc.Message),
                        string.Format(MSPPackageHelpMgr.SOLUTION_THROW_EXCEPTION, exc.Message));

                    throw new MSPPackageException(this.ErrorIssues);
                }
            }
        }

        /// <summary>
        /// Gets the target help install dir.
        /// </summary>
        /// <param name="srcCabFileFullPath">The source cab file full path.</param>
        /// <param name="helpLocale">The help locale.</param>
        /// <returns>Help dir path.</returns>
        private string GetTargetHelpInstallDir(string srcCabFileFullPath, string helpLocale)
        {
            // The path is built as install dir / LCID / cab name without extension. For example,
            // en-US has LCID 1033, so the path ends in 1033\MyHelp for MyHelp.cab. An unknown
            // locale makes GetCultureInfo throw CultureNotFoundException.
            return Path.Combine(this.CCWHelpInstallDir, CultureInfo.GetCultureInfo(helpLocale).LCID.ToString(), Path.GetFileNameWithoutExtension(srcCabFileFullPath));
        }

        /// <summary>
        /// Gets the backup target help install dir.
        /// </summary>
        /// <param name="srcCabFileFullPath">The source cab file full path.</param>
        /// <param name="helpLocale">The help locale.</param>
        /// <returns>Help dir path.</returns>
        private string GetBackupTargetHelpInstallDir(string srcCabFileFullPath, string helpLocale)
        {
            // For example, MyHelp.cab gives MyHelp_BAK.
            string helpDirName = Path.GetFileNameWithoutExtension(srcCabFileFullPath) + BACKUP_FOLDER;
            return Path.Combine(this.CCWHelpInstallDir, CultureInfo.GetCultureInfo(helpLocale).LCID.ToString(), helpDirName);
        }

        /// <summary>
        /// Use MSPRegisterSystem to manage registry keys.
        /// </summary>
        /// <returns>MSP Regiser System</returns>
        protected virtual IMSPRegisterSystem GetMSPRegisterSys()
        {
            return new MSPRegisterSystem();
        }

        /// <summary>
        /// Use HelpMgr.HelpContentSetupParser to load helpContentSetup file.
        /// </summary>
        /// <returns>Help parser</returns>
        protected virtual IHelpContentSetupParser GetHelpContentSetupParser()
        {
            return new HelpContentSetupParser();
        }

        /// <summary>
        /// Gets the FileSystem of current OS.
        /// </summary>
        /// <returns>FileSystem of current OS.</returns>
        protected virtual IMSPFileSystem GetFileSystem()
        {
            return new MSPFileSystem();
        }

        /// <summary>
        /// Gets the MSP help registr CMD.
        /// </summary>
        /// <returns>MSP help command.</returns>
        protected virtual IHelpRegister GetMSPHelpRegistrCmd()
        {
            return new HelpRegister();
        }

        /// <summary>
        /// Gets the PKG cer MGR.
        /// </summary>
        /// <returns>PKG cer manager.</returns>
        protected virtual ICertificationMgr GetPkgCerMgr() 
        {
            return new HelpCertificationMgr();
        }
        
        /// <summary>
        /// Gets the name of the CCW UI language.
        /// </summary>
        /// <returns>The CCW UI language name.</returns>
        protected virtual string GetCCWUILanguageName()
        {
            return CCWVersion.GetCCWUILanguageInfo().Name;
        }
    }
}
