using System.IO;

namespace TELVEVIO.CCW.MSP.PackageHelpMgr.Tests
{
    /// <summary>
    /// Writes the temporary folders and helpcontentsetup.msha files of the tests.
    /// </summary>
    internal static class TestMsha
    {
        /// <summary>
        /// Creates a new temporary folder.
        /// </summary>
        /// <returns>The folder.</returns>
        public static string CreateTempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "helpmgr-test-" + Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Writes a helpcontentsetup.msha with one package, Drives.mshc, into a folder.
        /// </summary>
        /// <param name="dir">The folder.</param>
        /// <param name="vendor">The vendor.</param>
        /// <param name="product">The product.</param>
        /// <param name="locale">The locale.</param>
        /// <param name="name">The book name.</param>
        /// <returns>The file's path.</returns>
        public static string Write(string dir, string vendor, string product, string locale, string name)
        {
            string path = Path.Combine(dir, "helpcontentsetup.msha");
            File.WriteAllText(
                path,
                "<html xmlns=\"http://www.w3.org/1999/xhtml\"><head><title>Setup</title></head><body>"
                + "<div class=\"details\"><span class=\"vendor\">" + vendor + "</span>"
                + "<span class=\"product\">" + product + "</span><span class=\"locale\">" + locale + "</span>"
                + "<span class=\"name\">" + name + "</span></div>"
                + "<div class=\"package-list\"><div class=\"package\"><span class=\"name\">" + name + "</span>"
                + "<a class=\"current-link\" href=\"Drives.mshc\">Drives.mshc</a></div></div>"
                + "</body></html>");
            return path;
        }
    }
}
