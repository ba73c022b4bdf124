using System.Collections.Generic;

namespace CodeGen.Model.Serializable
{
	/// <summary>
	/// Serializable element base: applied stereotypes are stored as strings instead of objects,
	/// while comments and tagged values are stored as data.
	/// </summary>
	public interface IElementData
	{
		ElementType ElementType { get; }
		ICollection<string> AppliedStereotypes { get; set; }
		string Id { get; set; }
		ICollection<ICommentData> OwnedComments { get; set; }
		ICollection<ITaggedValueSpecificationData> TaggedValues { get; set; }
	}
}
