using System;
using System.Collections.Generic;
using System.Linq;

namespace CodeGen.Model
{
    /// <summary>
    /// Lookups over a document's references. A null References collection counts as no references.
    /// </summary>
    public static class DocumentExtensions
    {
        /// <summary>
        /// The path match is ordinal and ignores case, so "A/b" and "a/B" both match. The location
        /// must match exactly.
        /// </summary>
        public static bool HasReference(this IDocument document, DocumentLocationKind location, string path) =>
         document.References != null && document.References.Any(
             r => r.Location == location && string.Equals(r.Path, path, StringComparison.OrdinalIgnoreCase));

        /// <summary>
        /// Finds the first document reference with the specified location kind and path. Returns null if it was not found.
        /// </summary>
        public static IDocumentReference FirstOrDefaultReference(this IDocument document, DocumentLocationKind location, string path) =>
            document.References?.FirstOrDefault(r => r.Location == location && string.Equals(r.Path, path, StringComparison.OrdinalIgnoreCase));

        /// <summary>
        /// Finds the element with the specified id. Returns null if it was not found.
        /// </summary>
        public static IElement FindElementById(this IDocument document, string id) => document.GetElement<IElement>(id);

        /// <summary>
        /// There is one document per matching reference, with no de-duplication, so a document
        /// referenced twice is yielded twice.
        /// </summary>
        public static IEnumerable<IDocument> GetReferencedDocumentsWithStatus(this IDocument document, DocumentReferenceStatus status)
        {
            if (document.References == null)
                yield break;

            foreach (IDocumentReference reference in document.References.Where(r => r.Status == status))
            {
                yield return reference.Document;
            }
        }
    }
}
