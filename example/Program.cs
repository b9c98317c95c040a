using System;
using System.Collections.Generic;
using System.Linq;
using TELVEVIO.CCW.MSP.PackageHelpMgr;
using TELVEVIO.CCW.MSP.PackageToolBase;

namespace HelpMgrExample
{
    /// <summary>
    /// Calls the package help manager as a package manager does.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// The command line usage.
        /// </summary>
        private const string USAGE = "usage: parse <helpcontentsetup.msha>"
                                     + " | install <packageDir> <cerFile or -> <helpItem>..."
                                     + " | uninstall <packageDir> <true|false> <helpItem>..."
                                     + " | backup|restore|cleanbackup <packageDir> <helpItem>...";

        /// <summary>
        /// Runs the verb of the arguments.
        /// </summary>
        /// <param name="args">The verb and its arguments.</param>
        /// <returns>0 on success, 1 on a package error or a bad argument.</returns>
        private static int Main(string[] args)
        {
            try
            {
                Run(args);
                return 0;
            }
            catch (Exception e) when (e is MSPPackageException || e is ArgumentException || e is FormatException)
            {
                Console.Error.WriteLine(e.Message);
                return 1;
            }
        }

        /// <summary>
        /// Runs the verb of the arguments.
        /// </summary>
        /// <param name="args">The verb and its arguments.</param>
        private static void Run(string[] args)
        {
            string verb = args.Length < 2 ? null : args[0];
            switch (verb)
            {
                case "parse":
                    var parser = new HelpContentSetupParser();
                    MSHAHelpFileDetailInfo detail = parser.GetHelpMSHAFileDetailInfo(args[1]);
                    MshaHelp help = parser.GetHelpPackageDetailInfo(args[1]);
                    if (detail == null || help == null)
                    {
                        throw new ArgumentException(args[1] + " is not a readable help content setup file.");
                    }

                    Console.WriteLine("vendor: {0}\nproduct: {1}\nlocale: {2}\nname: {3}", detail.Vendor, detail.Product, detail.Locale, detail.Name);
                    Console.WriteLine("package: {0}\nhref: {1}\nlink: {2}", help.SpanClassValue, help.AClassHrefAttribute, help.AClassValue);
                    return;
                case "install":
                    new HelpInstaller().Install(args[1], GetHelpItems(args, 3), args[2] == "-" ? null : args[2]);
                    break;
                case "uninstall":
                    new HelpInstaller().UnInstall(args[1], GetHelpItems(args, 3), bool.Parse(args[2]));
                    break;
                case "backup":
                    new HelpInstaller().Backup(args[1], GetHelpItems(args, 2));
                    break;
                case "restore":
                    new HelpInstaller().Restore(args[1], GetHelpItems(args, 2));
                    break;
                case "cleanbackup":
                    new HelpInstaller().CleanBackup(args[1], GetHelpItems(args, 2));
                    break;
                default:
                    throw new ArgumentException(USAGE);
            }

            Console.WriteLine("{0} done.", verb);
        }

        /// <summary>
        /// Gets the help items, the arguments from an index on, of which there must be one at least.
        /// </summary>
        /// <param name="args">The arguments.</param>
        /// <param name="first">The index of the first help item.</param>
        /// <returns>The help items.</returns>
        private static List<string> GetHelpItems(string[] args, int first)
        {
            if (args.Length <= first)
            {
                throw new ArgumentException(USAGE);
            }

            return args.Skip(first).ToList();
        }
    }
}
