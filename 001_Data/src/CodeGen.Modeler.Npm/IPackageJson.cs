using System.Collections.Generic;

namespace CodeGen.Modeler.Npm
{
    /// <summary>
    /// Describes the contents of a package.json file that are needed to resolve npm document references.
    /// </summary>
    public interface IPackageJson
    {
        /// <summary>
        /// Gets the name of the package.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the entry point of the package, relative to the package directory.
        /// </summary>
        string Main { get; }

        /// <summary>
        /// Gets the dependencies of the package: package name mapped to version spec.
        /// </summary>
        IDictionary<string, string> Dependencies { get; }
    }
}
