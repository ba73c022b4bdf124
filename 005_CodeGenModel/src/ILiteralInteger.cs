namespace CodeGen.Model
{
	/// <summary>
	/// A literal value specification holding an integer value.
	/// </summary>
	public interface ILiteralInteger : ILiteralSpecification
	{
		int Value { get; set; }
	} 
}
