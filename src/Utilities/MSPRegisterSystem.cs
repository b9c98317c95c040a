using Microsoft.Win32;

namespace TELVEVIO.CCW.MSP.Utilities
{
    /// <summary>
    /// Reads values from the machine's registry.
    /// </summary>
    public class MSPRegisterSystem : IMSPRegisterSystem
    {
        /// <summary>
        /// Gets a value under HKEY_LOCAL_MACHINE.
        /// </summary>
        /// <param name="subKey">The sub key.</param>
        /// <param name="key">The value name.</param>
        /// <returns>The value, or null when the key or the value is absent.</returns>
        public object GetLocalMachinekeyValue(string subKey, string key)
        {
            using (RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(subKey))
            {
                return registryKey == null ? null : registryKey.GetValue(key);
            }
        }
    }
}
