using System.IO;

namespace TELVEVIO.CCW.MSP.Utilities
{
    /// <summary>
    /// The files and directories of the current OS.
    /// </summary>
    public class MSPFileSystem : IMSPFileSystem
    {
        /// <summary>
        /// Gets the directory that holds a path.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns>The parent directory.</returns>
        public string GetDirectoryParent(string path)
        {
            return Path.GetDirectoryName(path);
        }

        /// <summary>
        /// Tells whether a directory exists.
        /// </summary>
        /// <param name="path">The directory.</param>
        /// <returns><c>true</c> if it exists.</returns>
        public bool DirectoryExists(string path)
        {
            return Directory.Exists(path);
        }

        /// <summary>
        /// Creates a directory and its missing parents.
        /// </summary>
        /// <param name="path">The directory.</param>
        public void DirectoryCreate(string path)
        {
            Directory.CreateDirectory(path);
        }

        /// <summary>
        /// Copies a file.
        /// </summary>
        /// <param name="source">The source file.</param>
        /// <param name="destination">The destination file.</param>
        /// <param name="overwrite">if set to <c>true</c>, an existing destination is replaced.</param>
        public void CopyFile(string source, string destination, bool overwrite)
        {
            File.Copy(source, destination, overwrite);
        }

        /// <summary>
        /// Deletes a file.
        /// </summary>
        /// <param name="path">The file.</param>
        public void FileDelete(string path)
        {
            File.Delete(path);
        }

        /// <summary>
        /// Deletes a directory with all that it holds.
        /// </summary>
        /// <param name="path">The directory.</param>
        public void DirectoryDelete(string path)
        {
            Directory.Delete(path, true);
        }
    }
}
