using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;

namespace TELVEVIO.CCW.MSP.PackageHelpMgr.Tests
{
    /// <summary>
    /// Sets the registry values that the host's installers set, pointed at the HelpLibManager.exe
    /// stand-in beside the tests and at a temporary folder, and puts the old values back when
    /// disposed.
    /// </summary>
    internal sealed class TestHost : IDisposable
    {
        /// <summary>
        /// The help library manager's sub key.
        /// </summary>
        public const string HELPLIB_MANAGER_SUBKEY = @"SOFTWARE\Microsoft\Help\v1.0";

        /// <summary>
        /// The product's help sub key.
        /// </summary>
        public const string HELP_SUBKEY = @"SOFTWARE\Fenlevio Automation\Common\Help";

        /// <summary>
        /// The product's UI language sub key under HKEY_CURRENT_USER.
        /// </summary>
        private const string UILANGUAGE_SUBKEY = @"Software\Microsoft\AppEnv\9.0\Apps\VSShellStubTest_2f5298a3-96b6-4776-b8e2-2b429b2b9ab0\General";

        /// <summary>
        /// The values to put back: key, sub key, value name and old value.
        /// </summary>
        private readonly List<Tuple<RegistryKey, string, string, object>> oldValues = new List<Tuple<RegistryKey, string, string, object>>();

        /// <summary>
        /// Initializes a new instance of the <see cref="TestHost"/> class.
        /// </summary>
        public TestHost()
        {
            TempDir = TestMsha.CreateTempDir();
            Store = Path.Combine(TempDir, "store");
            InstallDir = Path.Combine(TempDir, "install");
            SetValue(Registry.LocalMachine, HELPLIB_MANAGER_SUBKEY, "AppRoot", AppDomain.CurrentDomain.BaseDirectory);
            SetValue(Registry.LocalMachine, HELPLIB_MANAGER_SUBKEY, "LocalStore", Store);
            SetValue(Registry.LocalMachine, HELP_SUBKEY, "Version", "1.0");
            SetValue(Registry.LocalMachine, HELP_SUBKEY, "CCWINSTALLDIR", InstallDir);
            SetValue(Registry.CurrentUser, UILANGUAGE_SUBKEY, "UILanguage", 1033);
        }

        /// <summary>
        /// Gets the temporary folder.
        /// </summary>
        public string TempDir { get; private set; }

        /// <summary>
        /// Gets the stand-in's content store.
        /// </summary>
        public string Store { get; private set; }

        /// <summary>
        /// Gets the help install directory.
        /// </summary>
        public string InstallDir { get; private set; }

        /// <summary>
        /// Gets the books of the stand-in's en-us catalog, one "vendor, name, product" line each.
        /// </summary>
        /// <returns>The books.</returns>
        public List<string> GetBooks()
        {
            var books = new List<string>();
            string catalog = Path.Combine(Store, "CCW_1.0_en-us.txt");
            if (File.Exists(catalog))
            {
                foreach (string line in File.ReadAllLines(catalog))
                {
                    string[] fields = line.Split('\t');
                    books.Add(string.Join(", ", fields[0], fields[1], fields[2]));
                }
            }

            return books;
        }

        /// <summary>
        /// Sets a value under HKEY_LOCAL_MACHINE, or deletes it when the value is null.
        /// </summary>
        /// <param name="subKey">The sub key.</param>
        /// <param name="name">The value name.</param>
        /// <param name="value">The value.</param>
        public void SetLocalMachineValue(string subKey, string name, object value)
        {
            SetValue(Registry.LocalMachine, subKey, name, value);
        }

        /// <summary>
        /// Puts the old registry values back and deletes the temporary folder.
        /// </summary>
        public void Dispose()
        {
            oldValues.Reverse();
            foreach (Tuple<RegistryKey, string, string, object> old in oldValues)
            {
                Write(old.Item1, old.Item2, old.Item3, old.Item4);
            }

            Directory.Delete(TempDir, true);
        }

        /// <summary>
        /// Sets a value and keeps its old value.
        /// </summary>
        /// <param name="root">The root key.</param>
        /// <param name="subKey">The sub key.</param>
        /// <param name="name">The value name.</param>
        /// <param name="value">The value, or null to delete it.</param>
        private void SetValue(RegistryKey root, string subKey, string name, object value)
        {
            oldValues.Add(Tuple.Create(root, subKey, name, Registry.GetValue(root.Name + "\\" + subKey, name, null)));
            Write(root, subKey, name, value);
        }

        /// <summary>
        /// Writes a value, or deletes it when the value is null. Closing the key saves it, so
        /// that the stand-in's own process reads it.
        /// </summary>
        /// <param name="root">The root key.</param>
        /// <param name="subKey">The sub key.</param>
        /// <param name="name">The value name.</param>
        /// <param name="value">The value, or null to delete it.</param>
        private static void Write(RegistryKey root, string subKey, string name, object value)
        {
            using (RegistryKey key = root.CreateSubKey(subKey))
            {
                if (value == null)
                {
                    key.DeleteValue(name, false);
                }
                else
                {
                    key.SetValue(name, value);
                }
            }
        }
    }
}
