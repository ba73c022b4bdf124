using System.Collections.Generic;

namespace CodeGen.Model
{
	/// <summary>
	/// An association acting as both relationship and classifier, holding its member ends and the
	/// ends it owns.
	/// </summary>
	public interface IAssociation : IRelationship, IClassifier
	{
		ICollection<IProperty> MemberEnds { get; set; }

		ICollection<IProperty> OwnedEnds { get; set; }
	}
}
