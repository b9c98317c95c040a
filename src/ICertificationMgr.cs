/*
 * Defines a one-method contract for importing a certificate from a file path.
 */
namespace TELVEVIO.CCW.MSP.PackageHelpMgr
{
    public interface ICertificationMgr
    {
        /// <summary>
        /// HelpInstaller passes only non-blank paths, and any exception thrown here stops its
        /// Install.
        /// </summary>
        void Import(string path);
    }
}
