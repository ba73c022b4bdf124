namespace CodeGen.Model.Serializable
{
    public class DocumentReferenceData : IDocumentReferenceData
    {
        public DocumentLocationKind Location { get; set; }

        public string Name { get; set; }

        public string Path { get; set; }

        /// <summary>
        /// Null until the referenced document is set.
        /// </summary>
        public IDocumentData Document { get; set; }

        public DocumentReferenceStatus Status { get; set; }

        public string StatusMessage { get; set; }

        /// <summary>
        /// Gets the name of this reference: the Name value if present, otherwise the Path.
        /// </summary>
        public string GetName()
        {
            // The ?? operator only skips null, so an empty Name is returned as is, and null comes
            // back when both are null.
            return Name ?? Path;
        }
    }
}
