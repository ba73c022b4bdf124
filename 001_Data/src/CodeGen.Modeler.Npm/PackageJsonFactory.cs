using System;
using Newtonsoft.Json;

namespace CodeGen.Modeler.Npm
{
    /// <summary>
    /// Creates <see cref="IPackageJson"/> instances from package.json files.
    /// </summary>
    public static class PackageJsonFactory
    {
        /// <summary>
        /// Reads the package.json file of the specified source.
        /// </summary>
        /// <exception cref="NpmDocumentReferenceException">The package.json file is missing or does not contain valid JSON data.</exception>
        public static IPackageJson Create(DirectoryPackageJsonSource source)
        {
            if (source == null) throw new ArgumentNullException(nameof(source));

            PackageJson packageJson;
            try
            {
                // A missing file raises NpmDocumentReferenceException from ReadAllText. That
                // exception passes through, because only JsonException is caught.
                packageJson = JsonConvert.DeserializeObject<PackageJson>(source.ReadAllText());
            }
            catch (JsonException)
            {
                throw new NpmDocumentReferenceException($"File '{source.FileName}' does not contain valid package.json data.");
            }
            // Deserializing empty text, or the literal null, returns null instead of throwing.
            if (packageJson == null)
            {
                throw new NpmDocumentReferenceException($"File '{source.FileName}' is empty.");
            }
            return packageJson;
        }
    }
}
