namespace TELVEVIO.CCW.MSP.Globalization
{
    /// <summary>
    /// The titles and messages of the package help manager.
    /// </summary>
    public static class MSPPackageHelpMgr
    {
        /// <summary>
        /// Title of the issues of installing package help.
        /// </summary>
        public const string PACKAGE_HELP_INSTALL_TITLE = "Install package help";

        /// <summary>
        /// Title of the issues of uninstalling package help.
        /// </summary>
        public const string PACKAGE_HELP_UNINSTALL_TITLE = "Uninstall package help";

        /// <summary>
        /// Title of the issues of the help register and unregister commands.
        /// </summary>
        public const string PACKAGE_HELP_COMMAND_TITLE = "Help library manager command";

        /// <summary>
        /// Format argument {0}: the help file.
        /// </summary>
        public const string INFO_START_HELP_INSTALL = "Start installing help {0}.";

        /// <summary>
        /// End installing help.
        /// </summary>
        public const string INFO_END_HELP_INSTALL = "End installing help.";

        /// <summary>
        /// Format argument {0}: the help file.
        /// </summary>
        public const string INFO_START_HELP_UNINSTALL = "Start uninstalling help {0}.";

        /// <summary>
        /// End uninstalling help.
        /// </summary>
        public const string INFO_END_HELP_UNINSTALL = "End uninstalling help.";

        /// <summary>
        /// Format argument {0}: the help file.
        /// </summary>
        public const string INFO_START_HELP_BACKUP = "Start backing up help {0}.";

        /// <summary>
        /// Format argument {0}: the help file.
        /// </summary>
        public const string INFO_START_HELP_RESTORE = "Start restoring help {0}.";

        /// <summary>
        /// End restoring help.
        /// </summary>
        public const string INFO_END_HELP_RESTORE = "End restoring help.";

        /// <summary>
        /// Format argument {0}: the help file.
        /// </summary>
        public const string INFO_START_HELP_CLEANBACKUP = "Start cleaning the backup of help {0}.";

        /// <summary>
        /// End cleaning the backup of help.
        /// </summary>
        public const string INFO_END_HELP_CLEANBACKUP = "End cleaning the backup of help.";

        /// <summary>
        /// Backing up the package help failed.
        /// </summary>
        public const string ERROR_PACKAGE_HELP_BACKUP = "Backing up the package help failed.";

        /// <summary>
        /// Restoring the package help failed.
        /// </summary>
        public const string ERROR_PACKAGE_HELP_RESTORE = "Restoring the package help failed.";

        /// <summary>
        /// Format argument {0}: the help content setup file.
        /// </summary>
        public const string ERROR_LOAD_HELPCONFIGFILE_FAILED = "Loading the help content setup file {0} failed.";

        /// <summary>
        /// Check that the package holds a valid helpcontentsetup.msha beside each help file.
        /// </summary>
        public const string SOLUTION_LOAD_HELPCONFIGFILE_FAILED = "Check that the package holds a valid helpcontentsetup.msha beside each help file.";

        /// <summary>
        /// Reading the help install directory from the registry failed.
        /// </summary>
        public const string ERROR_READ_CCW_HELP_INSTALL_DIR = "Reading the help install directory from the registry failed.";

        /// <summary>
        /// Format argument {0}: the error message.
        /// </summary>
        public const string ERROR_COPYHELPFILES_FAILED = "Copying the help files failed: {0}";

        /// <summary>
        /// Format argument {0}: the error message.
        /// </summary>
        public const string ERROR_REMOVEHELPFILES_FAILED = "Removing the help files failed: {0}";

        /// <summary>
        /// Format argument {0}: the error message.
        /// </summary>
        public const string ERROR_BACKUPHELPFILES_FAILED = "Backing up the help files failed: {0}";

        /// <summary>
        /// Format argument {0}: the error message.
        /// </summary>
        public const string ERROR_RESTOREHELPFILES_FAILED = "Restoring the help files failed: {0}";

        /// <summary>
        /// Format argument {0}: the error message.
        /// </summary>
        public const string ERROR_CLEANBACKUPHELPFILES_FAILED = "Cleaning the backup help files failed: {0}";

        /// <summary>
        /// Format argument {0}: the certificate file; {1}: the error message.
        /// </summary>
        public const string ERROR_IMPORT_CER_FAILED = "Importing the certificate {0} failed: {1}";

        /// <summary>
        /// Format argument {0}: the error message.
        /// </summary>
        public const string SOLUTION_THROW_EXCEPTION = "Correct the cause and try again: {0}";

        /// <summary>
        /// Format argument {0}: the value name.
        /// </summary>
        public const string ERROR_READ_REGISTER_FAILED = "Reading the registry value {0} of the help library manager failed.";

        /// <summary>
        /// Format argument {0}: the value name.
        /// </summary>
        public const string SOLUTION_READ_REGISTER_FAILED = "Check that the help library manager is installed and sets the registry value {0}.";

        /// <summary>
        /// Reading the help catalog version failed.
        /// </summary>
        public const string ERROR_GETCCWVERSION_FAILED = "Reading the help catalog version failed.";

        /// <summary>
        /// Check that the product is installed and sets its help catalog version in the registry.
        /// </summary>
        public const string SOLUTION_GETCCWVERSION_FAILED = "Check that the product is installed and sets its help catalog version in the registry.";

        /// <summary>
        /// Launching the help library manager failed.
        /// </summary>
        public const string ERROR_LAUNCH_HELPLIBMGR_FAILED = "Launching the help library manager failed.";

        /// <summary>
        /// Check that the help library manager is installed.
        /// </summary>
        public const string SOLUTION_LAUNCH_HELPLIBMGR_FAILED = "Check that the help library manager is installed.";

        /// <summary>
        /// The help library manager command failed.
        /// </summary>
        public const string ERROR_REGISTE_HELP_CMD_FAILED = "The help library manager command failed.";

        /// <summary>
        /// Check the help library manager's log and the help package.
        /// </summary>
        public const string SOLUTION_REGISTE_HELP_CMD_FAILED = "Check the help library manager's log and the help package.";
    }
}
