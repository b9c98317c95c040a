namespace TELVEVIO.CCW.MSP.Utilities
{
    /// <summary>
    /// Works on the files and directories of the current OS.
    /// </summary>
    public interface IMSPFileSystem
    {
        /// <summary>
        /// Gets the directory that holds a path.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns>The parent directory.</returns>
        string GetDirectoryParent(string path);

        /// <summary>
        /// Tells whether a directory exists.
        /// </summary>
        /// <param name="path">The directory.</param>
        /// <returns><c>true</c> if it exists.</returns>
        bool DirectoryExists(string path);

        /// <summary>
        /// Creates a directory and its missing parents.
        /// </summary>
        /// <param name="path">The directory.</param>
        void DirectoryCreate(string path);

        /// <summary>
        /// Copies a file.
        /// </summary>
        /// <param name="source">The source file.</param>
        /// <param name="destination">The destination file.</param>
        /// <param name="overwrite">if set to <c>true</c>, an existing destination is replaced.</param>
        void CopyFile(string source, string destination, bool overwrite);

        /// <summary>
        /// Deletes a file.
        /// </summary>
        /// <param name="path">The file.</param>
        void FileDelete(string path);

        /// <summary>
        /// Deletes a directory with all that it holds.
        /// </summary>
        /// <param name="path">The directory.</param>
        void DirectoryDelete(string path);
    }
}
