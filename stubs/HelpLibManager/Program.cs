// Stand-in for the help library manager (HelpLibManager.exe), a host program that can't be had
// here. It keeps a plain text catalog of the installed help books so that the library's register
// and unregister commands can run against it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Microsoft.Win32;

namespace HelpLibManager
{
    /// <summary>
    /// Registers and unregisters help books in a catalog file of the content store, one file per
    /// product, version and locale, one tab-separated line per book: vendor, book name, product
    /// name and source media.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// The exit code of a command that succeeded.
        /// </summary>
        private const int EXIT_SUCCESS = 0;

        /// <summary>
        /// The exit code of a command that failed.
        /// </summary>
        private const int EXIT_FAILURE = 1;

        /// <summary>
        /// The exit code of an uninstall that found no book to remove.
        /// </summary>
        private const int EXIT_NO_BOOKS_TO_UNINSTALL = 200;

        /// <summary>
        /// The registry value that names the content store when no /content is given.
        /// </summary>
        private const string LOCAL_STORE_KEY = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Help\v1.0";

        /// <summary>
        /// The options that take no value.
        /// </summary>
        private static readonly string[] Flags = { "/silent", "/uninstall" };

        /// <summary>
        /// Runs the register or unregister command of the arguments.
        /// </summary>
        /// <param name="args">The command line arguments.</param>
        /// <returns>The exit code.</returns>
        private static int Main(string[] args)
        {
            try
            {
                var options = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                for (int i = 0; i < args.Length; i++)
                {
                    options[args[i]] = Flags.Contains(args[i], StringComparer.OrdinalIgnoreCase) ? string.Empty : args[++i];
                }

                return options.ContainsKey("/uninstall") ? Uninstall(options) : Install(options);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("HelpLibManager: " + e.Message);
                return EXIT_FAILURE;
            }
        }

        /// <summary>
        /// Adds the book of the /sourceMedia file to the catalog, replacing the same book.
        /// </summary>
        /// <param name="options">The command options.</param>
        /// <returns>The exit code.</returns>
        private static int Install(Dictionary<string, string> options)
        {
            var document = new XmlDocument();
            document.XmlResolver = null;
            document.Load(options["/sourceMedia"]);
            var details = new Dictionary<string, string>();
            foreach (XmlElement span in document.GetElementsByTagName("span"))
            {
                if (((XmlElement)span.ParentNode).GetAttribute("class") == "details")
                {
                    details[span.GetAttribute("class")] = span.InnerText;
                }
            }

            string[] book = { details["vendor"], details["name"], details["product"], options["/sourceMedia"] };
            string catalog = GetCatalogPath(options["/content"], options);
            Directory.CreateDirectory(options["/content"]);
            List<string> lines = ReadCatalog(catalog).Where(line => !IsBook(line, book[0], book[1], book[2])).ToList();
            lines.Add(string.Join("\t", book));
            File.WriteAllLines(catalog, lines);
            return EXIT_SUCCESS;
        }

        /// <summary>
        /// Removes the books of /vendor, /mediaBookList and /productName from the catalog of the
        /// LocalStore content store.
        /// </summary>
        /// <param name="options">The command options.</param>
        /// <returns>The exit code.</returns>
        private static int Uninstall(Dictionary<string, string> options)
        {
            string store = Registry.GetValue(LOCAL_STORE_KEY, "LocalStore", null) as string;
            if (store == null)
            {
                Console.Error.WriteLine("HelpLibManager: no LocalStore in the registry.");
                return EXIT_FAILURE;
            }

            string catalog = GetCatalogPath(store, options);
            List<string> lines = ReadCatalog(catalog);
            int removed = lines.RemoveAll(line => IsBook(line, options["/vendor"], options["/mediaBookList"], options["/productName"]));
            if (removed == 0)
            {
                return EXIT_NO_BOOKS_TO_UNINSTALL;
            }

            File.WriteAllLines(catalog, lines);
            return EXIT_SUCCESS;
        }

        /// <summary>
        /// Gets the catalog file of the product, version and locale of the options.
        /// </summary>
        /// <param name="store">The content store.</param>
        /// <param name="options">The command options.</param>
        /// <returns>The catalog file.</returns>
        private static string GetCatalogPath(string store, Dictionary<string, string> options)
        {
            return Path.Combine(store, string.Format("{0}_{1}_{2}.txt", options["/product"], options["/version"], options["/locale"]));
        }

        /// <summary>
        /// Reads the lines of a catalog, none when it does not exist yet.
        /// </summary>
        /// <param name="catalog">The catalog file.</param>
        /// <returns>The book lines.</returns>
        private static List<string> ReadCatalog(string catalog)
        {
            return File.Exists(catalog) ? File.ReadAllLines(catalog).ToList() : new List<string>();
        }

        /// <summary>
        /// Tells whether a catalog line is the book of a vendor, name and product.
        /// </summary>
        /// <param name="line">The catalog line.</param>
        /// <param name="vendor">The vendor.</param>
        /// <param name="name">The book name.</param>
        /// <param name="product">The product name.</param>
        /// <returns><c>true</c> if the line is that book.</returns>
        private static bool IsBook(string line, string vendor, string name, string product)
        {
            string[] fields = line.Split('\t');
            return fields[0] == vendor && fields[1] == name && fields[2] == product;
        }
    }
}
