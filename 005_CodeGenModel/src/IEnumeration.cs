using System.Collections.Generic;

namespace CodeGen.Model
{
	/// <summary>
	/// An enumeration with a base type and literals; SetOrderCommand reorders the literals.
	/// </summary>
	public interface IEnumeration : IMemberedClassifier, IDataType
	{	
		IType BaseType { get; set; }

		ICollection<IEnumerationLiteral> OwnedLiterals { get; set; }
	}
}
