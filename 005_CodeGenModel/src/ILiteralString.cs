namespace CodeGen.Model
{
	/// <summary>
	/// A literal value specification holding a string value.
	/// </summary>
	public interface ILiteralString : ILiteralSpecification
	{
		string Value { get; set; }
	}
}
