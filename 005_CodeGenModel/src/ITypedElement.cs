namespace CodeGen.Model
{
	/// <summary>
	/// A named element with a type, plus a helper that returns the type's name.
	/// </summary>
	public interface ITypedElement : INamedElement
	{
		string GetTypeName();
		IType Type { get; set; }
	}
}
