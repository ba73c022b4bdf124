using System;
using System.IO;

namespace CodeGen.Modeler.Npm
{
    /// <summary>
    /// Finds the model file of an npm package that is installed under a node_modules directory.
    /// </summary>
    public static class NpmDocumentReferenceResolver
    {
        private const string NODE_MODULES = "node_modules";
        private const string MODEL_FILE_EXTENSION = ".ymn";

        /// <summary>
        /// Gets the full path of the model file of the specified package, looking for the package in the node_modules
        /// directories of <paramref name="baseDirectory"/> and of its parent directories, as Node does.
        /// The model file is the .ymn file named as 'main' in the package's package.json, else the package's only .ymn file.
        /// </summary>
        /// <param name="baseDirectory">The directory from which to start looking.</param>
        /// <param name="packageName">The package name, optionally scoped (e.g. "@scope/name").</param>
        /// <exception cref="NpmDocumentReferenceException">The package is not installed, has no package.json or has no single model file.</exception>
        public static string GetFullReferenceFileName(string baseDirectory, string packageName)
        {
            if (string.IsNullOrWhiteSpace(baseDirectory))
                throw new ArgumentException("Value cannot be null or whitespace.", nameof(baseDirectory));
            if (string.IsNullOrWhiteSpace(packageName))
                throw new ArgumentException("Value cannot be null or whitespace.", nameof(packageName));

            // The trimmed name is used for the lookup, but messages show the name as given.
            var packageDirectory = FindPackageDirectory(baseDirectory, packageName.Trim());
            if (packageDirectory == null)
            {
                throw new NpmDocumentReferenceException($"Package '{packageName}' is not installed. Install it using 'npm install {packageName}'.");
            }

            var packageJson = PackageJsonFactory.Create(new DirectoryPackageJsonSource(packageDirectory));
            // 'main' is used only when it names a .ymn file. A value such as "index.js" falls back
            // to scanning the package directory.
            if (!string.IsNullOrWhiteSpace(packageJson.Main) && packageJson.Main.Trim().EndsWith(MODEL_FILE_EXTENSION, StringComparison.OrdinalIgnoreCase))
            {
                // 'main' is taken relative to the package directory and is not checked for
                // existence. GetFullPath folds segments such as "./".
                return Path.GetFullPath(Path.Combine(packageDirectory, packageJson.Main.Trim()));
            }

            // Only top-level files are found this way. A model file in a subfolder is reachable
            // only through 'main'.
            var modelFiles = Directory.GetFiles(packageDirectory, "*" + MODEL_FILE_EXTENSION, SearchOption.TopDirectoryOnly);
            switch (modelFiles.Length)
            {
                case 1:
                    return modelFiles[0];
                case 0:
                    throw new NpmDocumentReferenceException($"Package '{packageName}' does not contain a model file ({MODEL_FILE_EXTENSION}).");
                default:
                    throw new NpmDocumentReferenceException($"Package '{packageName}' contains more than one model file. Name the model file as 'main' in its package.json.");
            }
        }

        private static string FindPackageDirectory(string baseDirectory, string packageName)
        {
            // A scoped name becomes nested folders: "@scope/name" gives node_modules/@scope/name,
            // using the platform separator.
            var packagePath = Path.Combine(packageName.Split('/'));
            // The path is made absolute first so that Parent can walk up to the root. The search
            // stops at the first match, nearest first.
            for (var directory = new DirectoryInfo(Path.GetFullPath(baseDirectory)); directory != null; directory = directory.Parent)
            {
                // Node does not look in node_modules/node_modules.
                if (string.Equals(directory.Name, NODE_MODULES)) continue;

                var packageDirectory = Path.Combine(directory.FullName, NODE_MODULES, packagePath);
                if (Directory.Exists(packageDirectory)) return packageDirectory;
            }
            // Null means no directory from the base up to the root has the package installed.
            return null;
        }
    }
}
