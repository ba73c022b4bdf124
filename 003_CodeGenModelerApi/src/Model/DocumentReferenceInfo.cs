/*
 * Copies the location, name, path and resolution status of a document reference into settable
 * properties, reading each value once at construction.
 */
using CodeGen.Model;

namespace CodeGen.Modeler.Api.Model
{
    /// <summary>
    /// Information about a reference from the current document to another document.
    /// </summary>
    public class DocumentReferenceInfo
    {
        public DocumentReferenceInfo(IDocumentReference reference)
        {
            Location = reference.Location;
            // The name comes from the GetName extension, not from a stored property.
            Name = reference.GetName();
            Path = reference.Path;
            Status = reference.Status;
            StatusMessage = reference.StatusMessage;
        }

        public DocumentLocationKind Location { get; set; }
        public string Name { get; set; }
        public string Path { get; set; }
        public DocumentReferenceStatus Status { get; set; }
        public string StatusMessage { get; set; }
    }
}
