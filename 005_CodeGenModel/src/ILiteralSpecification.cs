/*
 * Declares literal specifications as value specifications, adding no members of their own.
 */
namespace CodeGen.Model
{
	public interface ILiteralSpecification : IValueSpecification
	{
	}
}
