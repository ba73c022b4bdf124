/*
 * Declares the null literal as a literal specification with no extra members.
 */
namespace CodeGen.Model
{
	public interface ILiteralNull : ILiteralSpecification
	{
	}
}
