using System.Collections.Generic;

namespace CodeGen.Model.Serializable
{
	/// <summary>
	/// Serializable association: member ends are stored as strings, while owned ends are stored as
	/// full property data.
	/// </summary>
	public interface IAssociationData : IRelationshipData, IClassifierData
	{
		ICollection<string> MemberEnds { get; set; }
		ICollection<IPropertyData> OwnedEnds { get; set; }
    }
}
