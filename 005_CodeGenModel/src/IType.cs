namespace CodeGen.Model
{
	/// <summary>
	/// A packageable element that can serve as a type, with an inferred flag.
	/// </summary>
	public interface IType : IPackageableElement
	{
		bool IsInferred { get; set; }
	}
}
