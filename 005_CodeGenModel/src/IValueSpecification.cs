namespace CodeGen.Model
{
	/// <summary>
	/// A typed value with accessors for its value as an object and as a string.
	/// </summary>
	public interface IValueSpecification : ITypedElement
	{
		string GetStringValue();
		object GetValue();
	}
}
