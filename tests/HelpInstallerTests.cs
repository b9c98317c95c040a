/*
 * Runs HelpInstaller with the real classes it creates, against a registry that TestHost points at
 * the HelpLibManager.exe beside the tests, a temporary store and an install folder. Each test
 * builds a package folder that holds Help/Drives.mshc and an en-us helpcontentsetup.msha. It then
 * checks several things: Install copies both files under the install folder's LCID subfolder and
 * adds the book to the catalog, and UnInstall reverses this. Backup and CleanBackup create and
 * delete a folder with the "_BAK" suffix, and Restore copies it back and registers the book again.
 * Membership in the Registry collection keeps these tests from running in parallel with the other
 * tests that write the registry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using TELVEVIO.CCW.MSP.PackageToolBase;
using Xunit;

namespace TELVEVIO.CCW.MSP.PackageHelpMgr.Tests
{
    /// <summary>
    /// Tests of HelpInstaller with the real classes that it creates, against the
    /// HelpLibManager.exe stand-in and temporary folders.
    /// </summary>
    [Collection(TestHostCollection.NAME)]
    public class HelpInstallerTests : IDisposable
    {
        /// <summary>
        /// The registry values and folders of the test.
        /// </summary>
        private readonly TestHost host = new TestHost();

        /// <summary>
        /// The package's help list.
        /// </summary>
        private readonly List<string> helpList = new List<string> { Path.Combine("Help", "Drives.mshc") };

        /// <summary>
        /// The package folder.
        /// </summary>
        private readonly string packageDir;

        /// <summary>
        /// The folder of the installed help, under the en-US LCID.
        /// </summary>
        private readonly string installedDir;

        /// <summary>
        /// Initializes a new instance of the <see cref="HelpInstallerTests"/> class with a package
        /// that holds Help/Drives.mshc and its en-us helpcontentsetup.msha.
        /// </summary>
        public HelpInstallerTests()
        {
            packageDir = Path.Combine(host.TempDir, "package");
            // 1033 is the UILanguage value that TestHost writes under HKEY_CURRENT_USER, so
            // installed help is expected in that LCID's subfolder.
            installedDir = Path.Combine(host.InstallDir, "1033", "Drives");
            Directory.CreateDirectory(Path.Combine(packageDir, "Help"));
            // The file content "help" lets AssertInstalled tell a copy of this file from a file
            // that was only created.
            File.WriteAllText(Path.Combine(packageDir, helpList[0]), "help");
            // The setup file sits beside the .mshc in Help;
            // BadInput_ThrowsFromInstallAndUnInstallOnly deletes it from there to make Install
            // fail.
            TestMsha.Write(Path.Combine(packageDir, "Help"), "Fenlevio", "CCW", "en-us", "Drives Help");
        }

        /// <summary>
        /// Puts the registry back and deletes the folders.
        /// </summary>
        public void Dispose()
        {
            host.Dispose();
        }

        [Fact]
        public void Install_CopiesRegistersAndTrustsTheCertificate()
        {
            // The certificate is read from the data folder under the test output directory.
            string certificateFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "HelpSign.cer");
            var certificate = new X509Certificate2(certificateFile);
            using (var store = new X509Store(StoreName.Root, StoreLocation.LocalMachine))
            {
                try
                {
                    new HelpInstaller().Install(packageDir, helpList, certificateFile);

                    // Opened only after the import: an open store does not see what another adds.
                    store.Open(OpenFlags.ReadWrite);
                    Assert.Single(store.Certificates.Find(X509FindType.FindByThumbprint, certificate.Thumbprint, false));
                }
                finally
                {
                    // Opening the store again in finally allows the certificate to be removed even
                    // when Install or the assertion threw before the first Open.
                    store.Open(OpenFlags.ReadWrite);
                    store.Remove(certificate);
                }
            }

            AssertInstalled();
        }

        [Fact]
        public void UnInstall_UnregistersAndDeletesTheFiles()
        {
            // A null certificate file installs without importing any certificate, so this test
            // leaves the machine store alone.
            new HelpInstaller().Install(packageDir, helpList, null);

            new HelpInstaller().UnInstall(packageDir, helpList, false);

            Assert.False(File.Exists(Path.Combine(installedDir, "Drives.mshc")));
            Assert.False(File.Exists(Path.Combine(installedDir, "helpcontentsetup.msha")));
            // GetBooks reads the en-us catalog file in the store, so an empty list means either
            // that the line was removed or that the file is gone.
            Assert.Empty(host.GetBooks());
        }

        [Fact]
        public void Backup_CopiesThePackageHelpToTheBakFolder()
        {
            new HelpInstaller().Backup(packageDir, helpList);

            // Backup needs no earlier Install: it copies from the package folder into the install
            // path with "_BAK" appended.
            Assert.True(File.Exists(Path.Combine(installedDir + "_BAK", "Drives.mshc")));
            Assert.True(File.Exists(Path.Combine(installedDir + "_BAK", "helpcontentsetup.msha")));
        }

        [Fact]
        public void Restore_CopiesTheBackupBackAndRegistersAgain()
        {
            var installer = new HelpInstaller();
            installer.Install(packageDir, helpList, null);
            installer.Backup(packageDir, helpList);
            // Uninstalling after the backup removes the installed files, so Restore can only
            // rebuild them from the "_BAK" folder.
            installer.UnInstall(packageDir, helpList, false);

            installer.Restore(packageDir, helpList);

            AssertInstalled();
        }

        [Fact]
        public void CleanBackup_DeletesTheBakFolder()
        {
            new HelpInstaller().Backup(packageDir, helpList);

            new HelpInstaller().CleanBackup(packageDir, helpList);

            Assert.False(Directory.Exists(installedDir + "_BAK"));
        }

        [Fact]
        public void OtherLocale_IsNeitherCopiedNorRegistered()
        {
            // This overwrites the setup file with the locale de-de, which does not match the 1033
            // UI language, so Install must create neither the install folder nor the store.
            TestMsha.Write(Path.Combine(packageDir, "Help"), "Fenlevio", "CCW", "de-de", "Drives Help");

            new HelpInstaller().Install(packageDir, helpList, null);

            Assert.False(Directory.Exists(host.InstallDir));
            Assert.False(Directory.Exists(host.Store));
        }

        [Fact]
        public void BadInput_ThrowsFromInstallAndUnInstallOnly()
        {
            string badCertificate = Path.Combine(host.TempDir, "bad.cer");
            File.WriteAllText(badCertificate, "not a certificate");
            // The install folder must still be absent after the bad certificate throws, so no help
            // file is left copied.
            Assert.Throws<MSPPackageException>(() => new HelpInstaller().Install(packageDir, helpList, badCertificate));
            Assert.False(Directory.Exists(host.InstallDir));

            // A null help list and a folder of only whitespace both throw ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => new HelpInstaller().Install(packageDir, null, null));
            Assert.Throws<ArgumentNullException>(() => new HelpInstaller().Install(" ", helpList, null));

            // Without the setup file, Install and UnInstall with true throw, while Backup returns
            // quietly and copies nothing.
            File.Delete(Path.Combine(packageDir, "Help", "helpcontentsetup.msha"));
            Assert.Throws<MSPPackageException>(() => new HelpInstaller().Install(packageDir, helpList, null));
            Assert.Throws<MSPPackageException>(() => new HelpInstaller().UnInstall(packageDir, helpList, true));
            new HelpInstaller().Backup(packageDir, helpList);
            Assert.False(Directory.Exists(host.InstallDir));
        }

        /// <summary>
        /// Asserts that the help file and its setup file are installed and the book registered.
        /// </summary>
        private void AssertInstalled()
        {
            Assert.Equal("help", File.ReadAllText(Path.Combine(installedDir, "Drives.mshc")));
            Assert.True(File.Exists(Path.Combine(installedDir, "helpcontentsetup.msha")));
            // Each book reads "vendor, name, product", the field order that GetBooks joins.
            Assert.Equal(new[] { "Fenlevio, Drives Help, CCW" }, host.GetBooks());
        }
    }
}
