using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace CodeGen
{
    /// <summary>
    /// Converts between platform paths and paths that use forward slashes.
    /// </summary>
    public class NodeJsPath
    {
        const char NODEJS_PATH_SEPARATOR_CHAR = '/';
        const string NODEJS_PATH_SEPARATOR_STRING = "/";

        /// <summary>
        /// Resolves the specified path to a fully qualified path.
        /// Ported from here: https://github.com/nodejs/node/blob/master/lib/path.js
        /// </summary>
        /// <param name="baseDirectory">Must be the root on which to resolve. This path must exist.</param>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string ResolvePath(string baseDirectory, string path)
        {
            if (string.IsNullOrWhiteSpace(path))
                throw new ArgumentException("Value cannot be null or whitespace.", nameof(path));
            if (string.IsNullOrWhiteSpace(baseDirectory))
                throw new ArgumentException("Value cannot be null or whitespace.", nameof(baseDirectory));

            // The first segment decides the path kind. "" means a leading slash, "." is relative
            // to baseDirectory, ".." climbs from it, and anything else is taken as a drive or
            // root.
            string[] parts = path.Split(new char[] { NODEJS_PATH_SEPARATOR_CHAR });
            switch (parts[0])
            {
                case "":
                    // For example, "/src/a.ts" with base "C:\proj" gives "C:\src\a.ts".
                    parts[0] = Path.GetPathRoot(baseDirectory);
                    break;
                case ".":
                    parts[0] = baseDirectory;
                    break;
                case "..":
                    parts = ResolveRelativeDirectory(parts, baseDirectory);
                    break;
                default:
                    // This is the good old DOS path style: e.g. "C:\projects\HelloWorld".
                    // Append a trailing directory separator
                    parts[0] = parts[0]+Path.DirectorySeparatorChar;
                    break;
            }
            
            return Path.Combine(parts);
        }

        /// <summary>
        /// Only the platform separator is replaced, e.g. on Windows "out\dir" becomes "out/dir".
        /// </summary>
        public static string Create(string platformSpecificPath)
        {
            string[] parts = platformSpecificPath.Split(new char[] { Path.DirectorySeparatorChar });
            return string.Join(NODEJS_PATH_SEPARATOR_STRING, parts);
        }

        /// <summary>
        /// Makes a relative path that points from a base directory to a relative directory.
        /// </summary>
        /// <param name="baseDirectory">The base directory.</param>
        /// <param name="relateToBaseDirectory">The path that is relative to the base directory.</param>
        /// <returns></returns>
        public static string MakeRelative(string baseDirectory, string relateToBaseDirectory)
        {
            // The comparison ignores case, so "C:\Out" and "c:\out" give "./".
            if (String.Equals(baseDirectory, relateToBaseDirectory, StringComparison.OrdinalIgnoreCase))
                return "./";

            var baseDirParts = baseDirectory.Split(new char[] { Path.DirectorySeparatorChar });
            var relatedDirParts = relateToBaseDirectory.Split(new char[] { Path.DirectorySeparatorChar });
            int maxNumSameParts = baseDirParts.Length < relatedDirParts.Length ? baseDirParts.Length : relatedDirParts.Length;

            // find the common base directory, e.g. output\dir
            int lastIndexOfCommonDir = -1;
            for (int i = 0; i < maxNumSameParts; i++)
            {
                if (!String.Equals(baseDirParts[i], relatedDirParts[i], StringComparison.OrdinalIgnoreCase))
                    break;
                lastIndexOfCommonDir = i;
            }

            // Paths with no common first segment, such as paths on different drives, are returned
            // whole with forward slashes.
            if (lastIndexOfCommonDir == -1)
            {
                // we can't make a relative path
                return string.Join(NODEJS_PATH_SEPARATOR_STRING, relatedDirParts);
            }

            // Create a path from the base directory to the common directory, e.g. c:\output\dir --> ../
            StringBuilder outputDir = new StringBuilder();
            // Adds one "../" per non-empty base segment past the common prefix; empty segments
            // from a trailing separator are skipped. Base "c:\out\dir" with target "c:\out\src\a"
            // shares index 1 and yields "../src/a".
            for (int i = lastIndexOfCommonDir + 1; i < baseDirParts.Length; i++)
            {
                if (baseDirParts[i].Length > 0)
                    outputDir.Append("../");
            }
            if (outputDir.Length == 0)
                outputDir.Append("./");

            // add the remaining parts of the relateTo directory.
            for (int i = lastIndexOfCommonDir + 1; i < relatedDirParts.Length - 1; i++)
            {
                outputDir.Append(relatedDirParts[i] + NODEJS_PATH_SEPARATOR_STRING);
            }

            // Add the last part. We want output/dir/foo, not output/dir/foo/
            int last = relatedDirParts.Length - 1;
            // When the target is the common directory itself, nothing more is appended. Base
            // "c:\out\dir" with target "c:\out" gives "../".
            if (last > lastIndexOfCommonDir)
                outputDir.Append(relatedDirParts[last]);

            return outputDir.ToString();
        }

        /// <summary>
        /// Combines two paths.
        /// The first path may or may not end with a separator: output/dir and output/dir/ result in the same output.
        /// </summary>
        /// <param name="path1"></param>
        /// <param name="path2"></param>
        /// <returns></returns>
        public static string Combine(string path1, string path2)
        {
            // Only path1's trailing slashes are trimmed; path2 is appended as given.
            return path1.TrimEnd(NODEJS_PATH_SEPARATOR_CHAR) + NODEJS_PATH_SEPARATOR_CHAR + path2;
        }

        /// <summary>
        /// Gets the file name of the specified path without its extension.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns>The file name without its extension.</returns>
        public static string GetFileNameWithoutExtension(string path)
        {
            return Path.GetFileNameWithoutExtension(GetFileName(path));
        }

        /// <summary>
        /// Gets the <see cref="FileInfo.Name"/> part of the specified path.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns>The last part of the path (e.g. myfile.txt).</returns>
        public static string GetFileName(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
                throw new ArgumentException("Value cannot be null or whitespace.", nameof(path));
            // Splits on "/" only, so a trailing slash yields an empty name.
            return path.Split(new char[] { NODEJS_PATH_SEPARATOR_CHAR }).Last();
        }

        /// <summary>
        /// Each leading ".." moves up one directory. From the first other segment on, every
        /// segment, including later "..", is kept as is. ["..", "lib", "x.js"] from "C:\a\b" gives
        /// ["C:\a", "lib", "x.js"].
        /// </summary>
        static string[] ResolveRelativeDirectory(string[] parts, string referenceDirectory)
        {
            var resultStack = new List<string>();

            var currentDir = new DirectoryInfo(referenceDirectory);
            bool pushParent = false;
            foreach (string part in parts)
            {
                if (!pushParent && part == "..")
                {
                    currentDir = currentDir.Parent;
                }
                else
                {
                    pushParent = true;
                    resultStack.Add(part);
                }
            }
            resultStack.Insert(0, currentDir.FullName);
            return resultStack.ToArray();
        }
    }
}
