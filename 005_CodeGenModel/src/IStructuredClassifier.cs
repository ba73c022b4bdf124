/*
 * Declares structured classifiers as classifiers, adding no members of their own.
 */
namespace CodeGen.Model
{
	public interface IStructuredClassifier : IClassifier
	{
	}
}
