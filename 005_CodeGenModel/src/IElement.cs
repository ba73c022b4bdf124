/*
 * Base of the model element interfaces: type discriminator, id, owner, stereotypes, comments and
 * tagged values. It also supports soft deletion through MarkDeleted and UnmarkDeleted.
 */
using System.Collections.Generic;

namespace CodeGen.Model
{
	public interface IElement
	{        
        ElementType ElementType { get; }

		ICollection<IStereotype> AppliedStereotypes { get; set; }

        string Id { get; set; }

        ICollection<IComment> OwnedComments { get; set; }

        /// <summary>
        /// Owner is read-only in the public interface; IElementInternal.SetOwner changes it.
        /// </summary>
        IElement Owner { get; }

        ICollection<ITaggedValueSpecification> TaggedValues { get; set; }

		void MarkDeleted();

		void UnmarkDeleted();

        bool IsVisible(bool checkOwners = true);

        string GetFirstCommentBody();
    }

	/// <summary>
	/// Internal, so owners can be reassigned only inside this assembly.
	/// </summary>
	internal interface IElementInternal : IElement
	{
		void SetOwner(IElement owner);
	}
}
