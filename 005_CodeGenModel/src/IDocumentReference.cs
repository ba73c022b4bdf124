namespace CodeGen.Model
{
	/// <summary>
	/// A link to another document, found locally or through npm, with its loaded document. Status
	/// and message are read-only here and are changed through SetStatus.
	/// </summary>
	public interface IDocumentReference
	{
		IDocument Document { get; set; }
		DocumentReferenceStatus Status { get; }
		string StatusMessage { get; }

		string LocalPath { get; set; }
		void SetStatus(DocumentReferenceStatus status, string message = null);

		string GetName();
		DocumentLocationKind Location { get; set; }
		string Name { get; set; }
		string Path { get; set; }
	}
}
