namespace TELVEVIO.CCW.Logger
{
    /// <summary>
    /// Writes log entries at the error and info levels.
    /// </summary>
    public interface ICCWLogger
    {
        /// <summary>
        /// Logs an error.
        /// </summary>
        /// <param name="message">The message.</param>
        void Error(string message);

        /// <summary>
        /// Logs an error built from a format string.
        /// </summary>
        /// <param name="format">The format string.</param>
        /// <param name="args">The format arguments.</param>
        void ErrorFormat(string format, params object[] args);

        /// <summary>
        /// Logs an information.
        /// </summary>
        /// <param name="message">The message.</param>
        void Info(string message);

        /// <summary>
        /// Logs an information built from a format string.
        /// </summary>
        /// <param name="format">The format string.</param>
        /// <param name="args">The format arguments.</param>
        void InfoFormat(string format, params object[] args);
    }
}
