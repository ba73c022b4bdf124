/*
 * Declares relationships as elements, adding no members of their own.
 */
namespace CodeGen.Model
{
	public interface IRelationship : IElement
	{
	}
}
