namespace CodeGen.Model
{
	/// <summary>
	/// Pairs a tagged value's defining property with its value specification.
	/// </summary>
	public interface ITaggedValueSpecification
	{
		IProperty Definition { get; set; }
		IValueSpecification Specification { get; set; }
	}
}
