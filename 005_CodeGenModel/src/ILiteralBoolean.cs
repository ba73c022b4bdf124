namespace CodeGen.Model
{
	/// <summary>
	/// A literal value specification holding a boolean value.
	/// </summary>
	public interface ILiteralBoolean : ILiteralSpecification
	{
		bool Value { get; set; }
	}
}
