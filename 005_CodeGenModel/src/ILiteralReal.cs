namespace CodeGen.Model
{
	/// <summary>
	/// A literal value specification holding a double-precision value.
	/// </summary>
	public interface ILiteralReal : ILiteralSpecification
	{
		double Value { get; set; }
	}
}
