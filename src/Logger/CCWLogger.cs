using System;

namespace TELVEVIO.CCW.Logger
{
    /// <summary>
    /// Logger that writes each entry, with its level, to standard error.
    /// </summary>
    public class CCWLogger : ICCWLogger
    {
        /// <summary>
        /// Logs an error.
        /// </summary>
        /// <param name="message">The message.</param>
        public void Error(string message)
        {
            Write("ERROR", message);
        }

        /// <summary>
        /// Logs an error built from a format string.
        /// </summary>
        /// <param name="format">The format string.</param>
        /// <param name="args">The format arguments.</param>
        public void ErrorFormat(string format, params object[] args)
        {
            Write("ERROR", string.Format(format, args));
        }

        /// <summary>
        /// Logs an information.
        /// </summary>
        /// <param name="message">The message.</param>
        public void Info(string message)
        {
            Write("INFO", message);
        }

        /// <summary>
        /// Logs an information built from a format string.
        /// </summary>
        /// <param name="format">The format string.</param>
        /// <param name="args">The format arguments.</param>
        public void InfoFormat(string format, params object[] args)
        {
            Write("INFO", string.Format(format, args));
        }

        /// <summary>
        /// Writes one entry to standard error.
        /// </summary>
        /// <param name="level">The level name.</param>
        /// <param name="message">The message.</param>
        private static void Write(string level, string message)
        {
            Console.Error.WriteLine("{0:yyyy-MM-dd HH:mm:ss} [{1}] {2}", DateTime.Now, level, message);
        }
    }
}
