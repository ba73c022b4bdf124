/*
 * Kinds of model element, exposed by IElement.ElementType and used in error messages and
 * stereotype extensions. NotSet is zero and the rest run from 1 to 23 in alphabetical order.
 */
namespace CodeGen.Model
{
	public enum ElementType
	{
		NotSet = 0,
		Association = 1,
		Class = 2,
		Comment = 3,
		DataType = 4,
		Enumeration = 5,
		EnumerationLiteral = 6,
		Generalization = 7,
		Interface = 8,
		InterfaceRealization = 9,
		LiteralBoolean = 10,
		LiteralInteger = 11,
		LiteralNull = 12,
		LiteralReal = 13,
		LiteralString = 14,
		LiteralUnlimitedNatural = 15,
		Model = 16,
		Operation = 17,
		Package = 18,
		Parameter = 19,
		PrimitiveType = 20,
		Profile = 21,
		Property = 22,
		Stereotype = 23
	}
}
