namespace CodeGen.Model
{
	/// <summary>
	/// A literal holding an UnlimitedNatural, the type that upper bounds use.
	/// </summary>
	public interface ILiteralUnlimitedNatural : ILiteralSpecification
	{
		UnlimitedNatural Value { get; set; }
	}
}
