/*
 * Declares interfaces as membered classifiers, adding no members of their own.
 */
namespace CodeGen.Model
{
	public interface IInterface : IMemberedClassifier
	{
	}
}
