/*
 * Calls HelpRegister directly against the HelpLibManager.exe that TestHost's registry values point
 * to, and reads the result from the en-us catalog through TestHost.GetBooks. The tests cover a
 * register and unregister round trip, which failing commands throw and which pass quietly, and the
 * exceptions raised when the registry values are deleted. The class is in the Registry collection
 * because it rewrites machine registry values that the other test classes also set.
 */
using System;
using System.IO;
using TELVEVIO.CCW.MSP.PackageToolBase;
using Xunit;

namespace TELVEVIO.CCW.MSP.PackageHelpMgr.Tests
{
    /// <summary>
    /// Tests of HelpRegister against the HelpLibManager.exe stand-in.
    /// </summary>
    [Collection(TestHostCollection.NAME)]
    public class HelpRegisterTests : IDisposable
    {
        /// <summary>
        /// The registry values and folders of the test.
        /// </summary>
        private readonly TestHost host = new TestHost();

        /// <summary>
        /// Puts the registry back and deletes the folders.
        /// </summary>
        public void Dispose()
        {
            host.Dispose();
        }

        [Fact]
        public void RegisterThenUnRegister_AddsAndRemovesTheBook()
        {
            // The quotes in the book name check that the name reaches the catalog unchanged.
            string msha = TestMsha.Write(host.TempDir, "Fenlevio", "CCW", "en-us", "Drives \"A\" Help");
            MSHAHelpFileDetailInfo detail = new HelpContentSetupParser().GetHelpMSHAFileDetailInfo(msha);
            var register = new HelpRegister();

            // The media folder is the temporary folder that holds the written setup file.
            register.Register(detail, host.TempDir, false);
            Assert.Equal(new[] { "Fenlevio, Drives \"A\" Help, CCW" }, host.GetBooks());

            register.UnRegister(detail, false);
            Assert.Empty(host.GetBooks());
        }

        [Fact]
        public void FailingCommands_ThrowUnlessRestoreOrNoBooks()
        {
            var detail = new MSHAHelpFileDetailInfo { Vendor = "Fenlevio", Product = "CCW", Locale = "en-us", Name = "Absent" };
            string noMedia = Path.Combine(host.TempDir, "empty");

            // Unregistering a book that was never added does not throw, even with false.
            new HelpRegister().UnRegister(detail, false);
            // The "empty" folder is never created, so registering from it fails; passing true on
            // the next line lets the same failure pass without throwing or adding a book.
            Assert.Throws<MSPPackageException>(() => new HelpRegister().Register(detail, noMedia, false));
            new HelpRegister().Register(detail, noMedia, true);
            Assert.Empty(host.GetBooks());
        }

        [Fact]
        public void MissingRegistryValues_Throw()
        {
            var detail = new MSHAHelpFileDetailInfo { Vendor = "Fenlevio", Product = "CCW", Locale = "en-us", Name = "Absent" };

            // Each deletion goes through TestHost, which keeps the old value so that Dispose can
            // write it back.
            host.SetLocalMachineValue(TestHost.HELPLIB_MANAGER_SUBKEY, "LocalStore", null);
            Assert.Throws<MSPPackageException>(() => new HelpRegister().Register(detail, host.TempDir, false));

            host.SetLocalMachineValue(TestHost.HELPLIB_MANAGER_SUBKEY, "AppRoot", null);
            Assert.Throws<MSPPackageException>(() => new HelpRegister().UnRegister(detail, false));

            host.SetLocalMachineValue(TestHost.HELP_SUBKEY, "Version", null);
            // By this point AppRoot and LocalStore are deleted as well, yet the message must still
            // name the version.
            MSPPackageException exception = Assert.Throws<MSPPackageException>(() => new HelpRegister().UnRegister(detail, false));
            Assert.Contains("version", exception.Message);
        }
    }
}
