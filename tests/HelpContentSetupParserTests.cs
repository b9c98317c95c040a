/*
 * Checks that HelpContentSetupParser reads the vendor, product, locale and name spans of a
 * helpcontentsetup.msha's details div, and the name span and link of its first package div. The
 * files are written by TestMsha into a temporary folder that is made for each test instance and
 * deleted in Dispose. A missing file, or a file without those divs, must give null from both
 * methods rather than throw.
 */
using System;
using System.IO;
using TELVEVIO.CCW.MSP.PackageToolBase;
using Xunit;

namespace TELVEVIO.CCW.MSP.PackageHelpMgr.Tests
{
    /// <summary>
    /// Tests of reading a helpcontentsetup.msha through HelpContentSetupParser.
    /// </summary>
    public class HelpContentSetupParserTests : IDisposable
    {
        /// <summary>
        /// The temporary folder of this test.
        /// </summary>
        private readonly string tempDir = TestMsha.CreateTempDir();

        /// <summary>
        /// Deletes the temporary folder.
        /// </summary>
        public void Dispose()
        {
            // The delete is recursive because each test leaves a written .msha in the folder, and
            // deleting a folder that is not empty without recursion throws.
            Directory.Delete(tempDir, true);
        }

        [Fact]
        public void GetHelpMSHAFileDetailInfo_ReadsTheDetailsSpans()
        {
            // TestMsha.Write puts "Drives Help" into the name span of both the details div and the
            // package div.
            string msha = TestMsha.Write(tempDir, "Fenlevio", "CCW", "en-us", "Drives Help");

            MSHAHelpFileDetailInfo detail = new HelpContentSetupParser().GetHelpMSHAFileDetailInfo(msha);

            Assert.Equal("Fenlevio", detail.Vendor);
            Assert.Equal("CCW", detail.Product);
            Assert.Equal("en-us", detail.Locale);
            Assert.Equal("Drives Help", detail.Name);
        }

        [Fact]
        public void GetHelpPackageDetailInfo_ReadsTheFirstPackageDiv()
        {
            string msha = TestMsha.Write(tempDir, "Fenlevio", "CCW", "en-us", "Drives Help");

            MshaHelp help = new HelpContentSetupParser().GetHelpPackageDetailInfo(msha);

            Assert.Equal("Drives Help", help.SpanClassValue);
            // TestMsha writes the same text, "Drives.mshc", into the anchor's href and its
            // content, so both properties must read it.
            Assert.Equal("Drives.mshc", help.AClassHrefAttribute);
            Assert.Equal("Drives.mshc", help.AClassValue);
        }

        [Fact]
        public void MissingFileOrDiv_GivesNull()
        {
            var parser = new HelpContentSetupParser();
            string missing = Path.Combine(tempDir, "missing.msha");
            string noDivs = Path.Combine(tempDir, "nodivs.msha");
            // The only div has class "other", so neither the details div nor a package div exists,
            // even though a name span does.
            File.WriteAllText(noDivs, "<html><body><div class=\"other\"><span class=\"name\">x</span></div></body></html>");

            Assert.Null(parser.GetHelpMSHAFileDetailInfo(missing));
            Assert.Null(parser.GetHelpPackageDetailInfo(missing));
            Assert.Null(parser.GetHelpMSHAFileDetailInfo(noDivs));
            Assert.Null(parser.GetHelpPackageDetailInfo(noDivs));
        }
    }
}
