using System;
using System.Globalization;
using Microsoft.Win32;

namespace TELVEVIO.CCW.MSP.Utilities
{
    /// <summary>
    /// Reads the product's UI language and help catalog version from the registry.
    /// </summary>
    public static class CCWVersion
    {
        /// <summary>
        /// The UI language sub key under HKEY_CURRENT_USER.
        /// </summary>
        private const string UILANGUAGE_SUBKEY = @"Software\Microsoft\AppEnv\9.0\Apps\VSShellStubTest_2f5298a3-96b6-4776-b8e2-2b429b2b9ab0\General";

        /// <summary>
        /// The UI language value, an LCID such as 1033.
        /// </summary>
        private const string UILANGUAGE_KEY = "UILanguage";

        /// <summary>
        /// The help sub key under HKEY_LOCAL_MACHINE.
        /// </summary>
        private const string HELP_SUBKEY = @"SOFTWARE\Fenlevio Automation\Common\Help";

        /// <summary>
        /// The help catalog version value.
        /// </summary>
        private const string HELP_VERSION_KEY = "Version";

        /// <summary>
        /// Gets the culture of the product's UI language.
        /// </summary>
        /// <returns>The UI culture, or the invariant culture when no UI language is set.</returns>
        public static CultureInfo GetCCWUILanguageInfo()
        {
            object lcid;
            using (RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(UILANGUAGE_SUBKEY))
            {
                lcid = registryKey == null ? null : registryKey.GetValue(UILANGUAGE_KEY);
            }

            return lcid == null ? CultureInfo.InvariantCulture : CultureInfo.GetCultureInfo(Convert.ToInt32(lcid, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Gets the help catalog version.
        /// </summary>
        /// <returns>The help catalog version.</returns>
        /// <exception cref="ApplicationException">The version is not in the registry.</exception>
        public static string GetHelpRegisterVersion()
        {
            object version = new MSPRegisterSystem().GetLocalMachinekeyValue(HELP_SUBKEY, HELP_VERSION_KEY);
            if (version == null)
            {
                throw new ApplicationException("The help catalog version is not in the registry.");
            }

            return version.ToString();
        }
    }
}
