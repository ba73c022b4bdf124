/*
 * Declares primitive types as data types, adding no members of their own.
 */
namespace CodeGen.Model
{
	public interface IPrimitiveType : IDataType
	{
	}
}
