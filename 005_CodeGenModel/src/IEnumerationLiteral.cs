namespace CodeGen.Model
{
	/// <summary>
	/// A named, ordered literal of an enumeration with a value specification.
	/// </summary>
	public interface IEnumerationLiteral : IOrderedElement, INamedElement
	{
		IEnumeration Enumeration { get; }
		IValueSpecification Specification { get; set; }
		object GetSpecificationValue();
	}
}
