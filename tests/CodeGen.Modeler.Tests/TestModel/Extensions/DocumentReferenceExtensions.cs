using System;

namespace CodeGen.Model.Extensions
{
    /// <summary>
    /// Extension methods for the <see cref="IDocumentReference"/> interface.
    /// </summary>
    public static class DocumentReferenceExtensions
    {
        /// <summary>
        /// Gets the short name part of the referenced document.
        /// </summary>
        public static string GetShortName(this IDocumentReference documentReference)
        {
            return GetShortName(documentReference.Location, documentReference.Path, documentReference.Name);
        }


        /// <summary>
        /// Local references give the path's file name without its extension. Npm references give
        /// the name, or the path when the name is null. Any other location throws.
        /// </summary>
        private static string GetShortName(DocumentLocationKind location, string path, string name)
        {
            switch (location)
            {
                case DocumentLocationKind.Local:
                    return NodeJsPath.GetFileNameWithoutExtension(path);
                case DocumentLocationKind.Npm:
                    return name ?? path;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
