/*
 * Points to another document by location and path and carries the loaded document together with a
 * status that only SetStatus can change.
 */
namespace CodeGen.Model
{
    internal class DocumentReference : IDocumentReference
    {
        public DocumentLocationKind Location { get; set; }

        public string Name { get; set; }

        public string Path { get; set; }

        public IDocument Document { get; set; }

        public DocumentReferenceStatus Status { get; private set; }

        public string StatusMessage { get; private set; }

        public string LocalPath { get; set; }


        /// <summary>
        /// Omitting the message clears any previous one.
        /// </summary>
        public void SetStatus(DocumentReferenceStatus status, string message = null)
        {
            this.Status = status;
            this.StatusMessage = message;
        }

        public string GetName()
        {
            // Falls back to Path when no Name is set.
            return this.Name ?? this.Path;
        }
    }
}
