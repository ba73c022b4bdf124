/*
 * Declares directed relationships as relationships, adding no members of their own.
 */
namespace CodeGen.Model
{
	public interface IDirectedRelationship : IRelationship
	{
	}
}
