using System.Collections.Generic;

namespace CodeGen.Model.Serializable
{
	/// <summary>
	/// Serializable document mirroring IDocument's stored properties: creator, id, model and
	/// profiles data, model type name and version, and references.
	/// </summary>
	public interface IDocumentData
	{
		string Creator { get; set; }
		string Id { get; set; }
		IModelData Model { get; set; }
		string ModelTypeName { get; set; }
		string ModelTypeVersion { get; set; }
		IModelData Profiles { get; set; }
		ICollection<IDocumentReferenceData> References { get; set; }
	}
}
