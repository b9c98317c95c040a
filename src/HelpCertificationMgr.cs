using System.Security.Cryptography.X509Certificates;

namespace TELVEVIO.CCW.MSP.PackageHelpMgr
{

    /// <summary>
    /// Class for Help certification manager.
    /// </summary>
    public class HelpCertificationMgr : ICertificationMgr
    {

        /// <summary>
        /// This function is used to import the certificate
        /// from the given certificate path
        /// </summary>
        /// <param name="path">Certificate path</param>
        public void Import(string path)
        {
            // Loading the certificate file throws if the path is missing or unreadable. Nothing is
            // changed in the store until then.
            X509Certificate2 helpSignCer = new X509Certificate2(path);
            X509Store helpStore = new X509Store(StoreName.Root, StoreLocation.LocalMachine);
            helpStore.Open(OpenFlags.ReadWrite);
            // Removing first means the add replaces any copy already in the machine's trusted
            // roots instead of leaving an older entry.
            helpStore.Remove(helpSignCer);
            helpStore.Add(helpSignCer);
            helpStore.Close();
        }
    }
}
