namespace CodeGen.Model
{
	/// <summary>
	/// An element that carries a default value as a value specification.
	/// </summary>
	public interface IHasDefaultValue : IElement
	{
		IValueSpecification DefaultValue { get; set; }
	}
}
