namespace TELVEVIO.CCW.MSP.Utilities
{
    /// <summary>
    /// Reads values from the registry.
    /// </summary>
    public interface IMSPRegisterSystem
    {
        /// <summary>
        /// Gets a value under HKEY_LOCAL_MACHINE.
        /// </summary>
        /// <param name="subKey">The sub key.</param>
        /// <param name="key">The value name.</param>
        /// <returns>The value, or null when the key or the value is absent.</returns>
        object GetLocalMachinekeyValue(string subKey, string key);
    }
}
