using System;
using System.IO;

namespace CodeGen.Modeler.Npm
{
    /// <summary>
    /// Reads the package.json file of a directory.
    /// </summary>
    public class DirectoryPackageJsonSource
    {
        private const string PACKAGE_JSON_FILE_NAME = "package.json";

        private readonly string _directory;

        public DirectoryPackageJsonSource(string directory)
        {
            // Only null is rejected. The directory does not have to exist.
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
        }

        /// <summary>
        /// Gets the full path of the package.json file.
        /// </summary>
        public string FileName => Path.Combine(_directory, PACKAGE_JSON_FILE_NAME);

        /// <summary>
        /// Reads the contents of the package.json file.
        /// </summary>
        /// <exception cref="NpmDocumentReferenceException">The directory has no package.json file.</exception>
        public string ReadAllText()
        {
            // This is also false when the directory itself is missing, so that case is reported as
            // a missing package.json.
            if (!File.Exists(FileName))
            {
                throw new NpmDocumentReferenceException($"Directory '{_directory}' does not contain a {PACKAGE_JSON_FILE_NAME} file.");
            }
            return File.ReadAllText(FileName);
        }
    }
}
