namespace CodeGen.Model.Serializable
{
	/// <summary>
	/// Serializable document reference; unlike IDocumentReference, Status and StatusMessage are
	/// settable and there is no local path.
	/// </summary>
	public interface IDocumentReferenceData
	{
		DocumentLocationKind Location { get; set; }
		string Name { get; set; }
		string Path { get; set; }
		IDocumentData Document { get; set; }
		DocumentReferenceStatus Status { get; set; }
		string StatusMessage { get; set; }
		string GetName();
	}
}
