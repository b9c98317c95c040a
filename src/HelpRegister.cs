using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using TELVEVIO.CCW.Logger;
using TELVEVIO.CCW.MSP.Globalization;
using TELVEVIO.CCW.MSP.PackageToolBase;
using TELVEVIO.CCW.MSP.Utilities;
using TELVEVIO.CCW.MSP.Validation.Base;

namespace TELVEVIO.CCW.MSP.PackageHelpMgr
{
    /// <summary>
    /// This Class is used to Register and Unregister Help.
    /// </summary>
    public class HelpRegister : IHelpRegister
    {

        /// <summary>
        ///  Get or set logger.
        /// </summary>
        private ICCWLogger Logger { get; set; }

        /// <summary>
        ///  Error message list.
        /// </summary>
        private List<ValidationIssue> ErrorIssues;

        /// <summary>
        /// The register command points the manager at this file inside the target help directory.
        /// </summary>
        private const string HELP_CONTENTSETUP = "helpcontentsetup.msha";
        private const string HELP_LIB_MANAGER = "HelpLibManager.exe";
        private const string REGISTER_APPROOT = "AppRoot";
        private const string REGISTER_LOCALSTORE = "LocalStore";

        /// <summary>
        /// The help library manager sub registry key.
        /// </summary>
        private const string HELPLIB_MANAGER_SUBKEY = "SOFTWARE\\Microsoft\\Help\\v1.0";

        /// <summary>
        /// Arguments: {0} version, {1} locale, {2} full path of the setup file, {3} the LocalStore
        /// path read from the registry.
        /// </summary>
        private const string HELP_REGISTER_CMD = "/product CCW /version {0} "
                                                + "/locale {1} /silent /sourceMedia \"{2}\" "
                                                + "/content \"{3}\"";
        /// <summary>
        /// Arguments in Format order: {0} version, {1} locale, {2} vendor, {3} the package Name as
        /// the media book list, {4} Product as the product name.
        /// </summary>
        private const string HELP_UNREGISTER_CMD = "/product CCW /version {0} "
                                                + "/locale {1} /uninstall /silent /vendor \"{2}\" "
                                               + "/mediaBookList \"{3}\" /productName \"{4}\"";

        /// <summary>
        /// The Help_CmdWaitTime
        /// </summary>
        private const int HELP_CMD_WAITTIME = 1000;

        /// <summary>
        /// The help library agent process name.
        /// </summary>
        private const string PROCESS_HELPLIB_AGENT = "HelpLibAgent";

        /// <summary>
        /// The help library manager process name.
        /// </summary>
        private const string PROCESS_HELPLIB_MANAGER = "HelpLibManager";

        /// <summary>
        /// The Exit code when help register command run successfully.
        /// </summary>
        private const int HelpLibManagerExitCodesSuccess = 0;

        /// <summary>
        /// The Exit code when there're no help books to uninstall 
        /// </summary>
        private const int HelpLibManagerExitCodesNoBooksToUninstall = 200;

        /// <summary>
        /// Initializes a new instance of HelpRegister.
        /// </summary>
        public HelpRegister()
        {
            // ErrorIssues is never cleared. Each thrown MSPPackageException carries every issue
            // this instance has gathered so far, not only the latest one.
            Logger = MSPPkgLogger.GetInstallLogger();
            ErrorIssues = new List<ValidationIssue>();
        }

        /// <summary>
        /// Register Help.
        /// </summary>
        /// <param name="installHelpDetail">Help package detail information.</param>
        /// <param name="targetHelpDir">Target Help Dir.</param>
        /// <param name="isRestore">Indicate whether is restore or not.</param>
        public void Register(MSHAHelpFileDetailInfo installHelpDetail, string targetHelpDir, bool isRestore)
        {
            // The version is resolved first, so a version failure throws before the registry is
            // read. A null Locale passes through EscapeArgument as null and string.Format renders
            // it empty.
            string strCmdReg = string.Format(HELP_REGISTER_CMD,
                                             GetRegisterVersion(),
                                             EscapeArgument(installHelpDetail.Locale),
                                             Path.Combine(targetHelpDir, HELP_CONTENTSETUP),
                                             GetHelpLibManagerInstallPath(REGISTER_LOCALSTORE));

            Logger.InfoFormat("Help register command : {0}", strCmdReg);
            RunCommand(strCmdReg, isRestore);
        }

        /// <summary>
        /// UnRegister Help.
        /// </summary>
        /// <param name="installHelpDetail">Help package detail information.</param>
        /// <param name="isRestore">Indicate whether is restore or not.</param>
        public void UnRegister(MSHAHelpFileDetailInfo installHelpDetail,bool isRestore)
        {
            string mspVersion = GetRegisterVersion();
            // Each value read from the setup file is escaped because it is placed inside double
            // quotes on the command line.
            string strCmdUnReg = string.Format(HELP_UNREGISTER_CMD,
                                             mspVersion,
                                             EscapeArgument(installHelpDetail.Locale),
                                             EscapeArgument(installHelpDetail.Vendor),
                                             EscapeArgument(installHelpDetail.Name),
                                             EscapeArgument(installHelpDetail.Product));

            Logger.InfoFormat("Help unregister command : {0}", strCmdUnReg);
            RunCommand(strCmdUnReg, isRestore);
        }

        /// <summary>
        /// Escapes double quotes in a value passed on the command line.
        /// </summary>
        /// <param name="value">The value to escape.</param>
        /// <returns>The escaped value.</returns>
        private static string EscapeArgument(string value)
        {
            // A value with a quote, such as a"b, becomes a\"b. Null is returned unchanged rather
            // than throwing.
            return value == null ? null : value.Replace("\"", "\\\"");
        }

        /// <summary>
        /// Get helplibmanager installed path from registry.
        /// </summary>
        /// <param name="subKey">Sub key of registry.</param>
        /// <returns>Helplibmanager installed path.</returns>
        private string GetHelpLibManagerInstallPath(string subKey)
        {
            // Reads a value under HKLM\SOFTWARE\Microsoft\Help\v1.0. A missing value is fatal for
            // both registering and unregistering.
            object resultObj = GetMSPRegisterSys().GetLocalMachinekeyValue(HELPLIB_MANAGER_SUBKEY, subKey);
            if (resultObj == null)
            {
                AddErrorIssue(
                    string.Format(MSPPackageHelpMgr.ERROR_READ_REGISTER_FAILED, subKey),
                    string.Format(MSPPackageHelpMgr.SOLUTION_READ_REGISTER_FAILED, subKey));

                // Throws with all issues gathered so far, including any from earlier calls on this
                // instance.
                throw new MSPPackageException(ErrorIssues);
            }

            return resultObj.ToString();
        }

        /// <summary>
        /// Get Register Version.
        /// </summary>
        /// <returns>Register Version.</returns>
        private string GetRegisterVersion()
        {
            try
            {
                // Only ApplicationException is translated into a package error. Other exceptions
                // propagate unchanged.
                return GetHelpRegisterVersion();
            }
            catch (ApplicationException)
            {
                AddErrorIssue(
                    MSPPackageHelpMgr.ERROR_GETCCWVERSION_FAILED,
                    MSPPackageHelpMgr.SOLUTION_GETCCWVERSION_FAILED);

                throw new MSPPackageException(ErrorIssues);
            }
        }

        /// <summary>
        /// This function is used to Add Error Issue that
        /// occured in Register package Help package.
        /// </summary>
        /// <param name="desc">Issue description</param>
        /// <param name="solution">Solution for the issue</param>
        private void AddErrorIssue(string desc, string solution)
        {
            // Add error issue into Errorlist.
            string title = MSPPackageHelpMgr.PACKAGE_HELP_COMMAND_TITLE;
            const ValidationIssueLevel level = ValidationIssueLevel.Error;
            var issue = new ValidationIssue(title, desc, solution, level);
            // The issue is always recorded. Logging is skipped only when no logger was obtained.
            ErrorIssues.Add(issue);

            if (this.Logger != null)
            {
                this.Logger.ErrorFormat(
                    "{0}: {1}",
                    title,
                    desc);
            }
        }

        /// <summary>
        /// Runs the Help register / unregister command, and waits for command to finish.
        /// </summary>
        /// <param name="strCmdReg">The command arguments to pass to helplibmanager.</param>
        /// <param name="isRestore">Indicate whether is restore or not.</param>
        protected virtual void RunCommand(string strCmdReg,bool isRestore)
        {
            // Running agent and manager instances are killed before the new run, so the command
            // does not meet an instance that is already running.
            string[] helplibList = { PROCESS_HELPLIB_AGENT, PROCESS_HELPLIB_MANAGER };
            CleanHelpProcess(helplibList);
            Run(strCmdReg, isRestore);
        }

        /// <summary>
        /// Clean HelpLibManager process by process name.
        /// </summary>
        /// <param name="processList">Process names.</param>
        [System.Security.SecurityCritical]
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Security",
            "CA2122:Do not indirectly expose methods with link demands",
            Justification = "Microsoft bug on conflict between CA2122 and CA2135")]
        private void CleanHelpProcess(string[] processList)
        {
            foreach (string process in processList)
            {
                // Find all exist process.
                foreach (Process proc in Process.GetProcessesByName(process))
                {
                    // Kill does not wait for the process to end. Killing a process you lack rights
                    // to, or one that has already exited, throws and stops the command before it
                    // runs. The process object is disposed either way.
                    using (proc)
                    {
                        proc.Kill();
                    }
                }
            }
        }

        /// <summary>
        /// Launch helplibmanager and waits for it to finish.
        /// </summary>
        /// <param name="strCmdReg">The command arguments to pass to helplibmanager.</param>
        /// <param name="isRestore">Indicate whether is restore or not.</param>
        [System.Security.SecurityCritical]
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Security",
            "CA2122:Do not indirectly expose methods with link demands",
            Justification = "Microsoft bug on conflict between CA2122 and CA2135")]
        private void Run(string strCmdReg,bool isRestore)
        {
            Process pro = null;
            try
            {
                // The executable path comes from the AppRoot registry value. If that value is
                // missing, this throws before any process starts, and the finally block does
                // nothing.
                pro = Process.Start(
                    Path.Combine(
                    GetHelpLibManagerInstallPath(REGISTER_APPROOT),
                    HELP_LIB_MANAGER),
                    strCmdReg);
                if (pro != null)
                {
                    do
                    {
                        // Refresh discards cached process information while the loop waits.
                        if (!pro.HasExited)
                        {
                            pro.Refresh();
                        }
                    }
                    while (!pro.WaitForExit(HELP_CMD_WAITTIME));
                }
                else
                {
                    AddErrorIssue(
                        MSPPackageHelpMgr.ERROR_LAUNCH_HELPLIBMGR_FAILED,
                        MSPPackageHelpMgr.SOLUTION_LAUNCH_HELPLIBMGR_FAILED);

                    // Thrown while pro is null, so the finally block skips exit-code handling.
                    throw new MSPPackageException(ErrorIssues);
                }
            }
            finally
            {
                if (pro != null)
                {
                    // Runs in finally, so a failing exit code is reported even when the wait loop
                    // ended normally. An exception thrown here replaces one already in flight. The
                    // process is closed even when the exit code throws.
                    try
                    {
                        HandleExitCode(pro.ExitCode, isRestore);
                    }
                    finally
                    {
                        pro.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Handle ExitCode.
        /// </summary>
        /// <param name="exitCode">The Help Registry exit Code</param>
        /// <param name="isRestore">Indicate whether is restore or not.</param>
        private void HandleExitCode(int exitCode, bool isRestore)
        {
            if (exitCode == HelpLibManagerExitCodesSuccess)
            {
                return;
            }
            // Exit code 200 means there were no books to uninstall, which is treated as success
            // for both commands.
            if (exitCode == HelpLibManagerExitCodesNoBooksToUninstall)
            {
                return;
            }
            else
            {
                string desc = MSPPackageHelpMgr.ERROR_REGISTE_HELP_CMD_FAILED;
                // During restore a failed command is only logged and no issue is added, so later
                // errors do not include it.
                if (isRestore)
                {
                    // Don't throw error if restore failed
                    // because it means those help pkgs are damaged.
                    this.Logger.ErrorFormat(
                        "{0}: {1}",
                        MSPPackageHelpMgr.PACKAGE_HELP_COMMAND_TITLE,
                        desc);

                    return;
                }
                else
                {
                    AddErrorIssue(desc,
                        MSPPackageHelpMgr.SOLUTION_REGISTE_HELP_CMD_FAILED);

                    throw new MSPPackageException(ErrorIssues);
                }
            }
        }

        /// <summary>
        /// Gets the MSP Register System.
        /// </summary>
        /// <returns>The MSP Register System.</returns>
        protected virtual IMSPRegisterSystem GetMSPRegisterSys()
        {
            // A new registry accessor on each call. This method is virtual so tests can substitute
            // it.
            return new MSPRegisterSystem();
        }

        /// <summary>
        /// Gets the help register version.
        /// </summary>
        /// <returns>The help register version.</returns>
        protected virtual string GetHelpRegisterVersion()
        {
            // This method is virtual so tests can supply a version without the real lookup.
            return CCWVersion.GetHelpRegisterVersion();
        }
    }
}
