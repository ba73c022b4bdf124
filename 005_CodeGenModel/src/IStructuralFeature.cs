namespace CodeGen.Model
{
	/// <summary>
	/// A typed feature with multiplicity that may be read-only.
	/// </summary>
	public interface IStructuralFeature : IFeature, IMultiplicityElement, ITypedElement
	{
		bool IsReadOnly { get; set; }
	}
}
