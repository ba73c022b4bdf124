using CodeGen.Model;

namespace CodeGen.Modeler.Data
{
    /// <summary>
    /// Describes an interface capable of storing and retrieving model files.
    /// </summary>
    public interface IModelStore
    {
        /// <summary>
        /// Gets the specified model document from storage.
        /// </summary>
        /// <param name="fullFileName">The full path and name of the source file.</param>
        /// <returns>An IDocument instance.</returns>
        IDocument GetDocument(string fullFileName);

        /// <summary>
        /// Gets a model document that is referenced by another document.
        /// </summary>
        /// <param name="fullFileName">The full path and name of the referenced model file.</param>
        /// <returns>An IDocument instance.</returns>
        IDocument GetReferencedDocument(string fullFileName);

        /// <summary>
        /// Saves the specified model document.
        /// </summary>
        /// <param name="document">The document to save.</param>
        /// <param name="fileName">The target path and file name.</param>
        void SaveDocument(IDocument document, string fileName);
    }
}
