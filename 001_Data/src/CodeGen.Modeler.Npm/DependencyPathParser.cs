using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace CodeGen.Modeler.Npm
{
    /// <summary>
    /// Finds the package name that an npm reference path names.
    /// </summary>
    public static class DependencyPathParser
    {
        // A package name, optionally scoped, optionally followed by '@' and a version spec: "name", "name@1.2.0", "@scope/name@^1.0.0".
        private static readonly Regex PackageNameRegex = new Regex(@"^((?:@[a-z0-9~-][a-z0-9._~-]*/)?[a-z0-9~-][a-z0-9._~-]*)(?:@.*)?$", RegexOptions.IgnoreCase);

        /// <summary>
        /// Gets the name of the package that the specified path names. If the path is not a package name (e.g. a folder,
        /// a tarball or a git URL), gets the dependency of <paramref name="basePackageJson"/> whose version spec is the path.
        /// </summary>
        /// <param name="path">The reference path, as passed to 'npm install'.</param>
        /// <param name="basePackageJson">The package.json of the referring document's directory, or null.</param>
        /// <exception cref="NpmDocumentReferenceException">The path is not a package name and no dependency matches it.</exception>
        public static string ParsePackageName(string path, IPackageJson basePackageJson)
        {
            if (string.IsNullOrWhiteSpace(path))
                throw new ArgumentException("Value cannot be null or whitespace.", nameof(path));

            path = path.Trim();
            var match = PackageNameRegex.Match(path);
            // A tarball file name such as "pkg-1.0.0.tgz" also matches the name pattern, so
            // tarballs are excluded here and are looked up among the dependencies instead.
            if (match.Success && !IsTarball(path))
            {
                // Group 1 is the name without its version spec: "@scope/name@^1.0.0" gives
                // "@scope/name".
                return match.Groups[1].Value;
            }

            // npm writes a folder dependency as "file:<folder>".
            var dependency = basePackageJson?.Dependencies?.FirstOrDefault(d => string.Equals(d.Value, path) || string.Equals(d.Value, "file:" + path));
            // The dependency is null when there is no package.json or no dependencies. When no
            // entry matches, FirstOrDefault returns a default pair whose Key is null.
            if (dependency?.Key == null)
            {
                throw new NpmDocumentReferenceException($"'{path}' is not a package name and the package.json file has no dependency on it. Install the package using 'npm install {path}' first.");
            }
            return dependency.Value.Key;
        }

        private static bool IsTarball(string path)
        {
            return path.EndsWith(".tgz", StringComparison.OrdinalIgnoreCase)
                || path.EndsWith(".tar.gz", StringComparison.OrdinalIgnoreCase)
                || path.EndsWith(".tar", StringComparison.OrdinalIgnoreCase);
        }
    }
}
