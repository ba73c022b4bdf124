/*
 * Declares data types as membered classifiers, adding no members of their own.
 */
namespace CodeGen.Model
{
	public interface IDataType : IMemberedClassifier
	{
	}
}
