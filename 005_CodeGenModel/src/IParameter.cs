namespace CodeGen.Model
{
	/// <summary>
	/// A typed, ordered operation parameter with a direction, multiplicity and default value; it
	/// redeclares DefaultValue from IHasDefaultValue.
	/// </summary>
	public interface IParameter : ITypedElement, IOrderedElement, IHasDefaultValue, IMultiplicityElement
	{
		object GetDefault();

		IValueSpecification DefaultValue { get; set; }
		ParameterDirectionKind Direction { get; set; }
		bool IsException { get; set; }
		bool IsStream { get; set; }
	}
}
