namespace CodeGen.Model
{
	/// <summary>
	/// A root package that is either a model or profiles, and may be a reference.
	/// </summary>
	public interface IModel : IPackage
	{
		ModelKind ModelKind { get; set; }

		bool IsReference { get; set; }
	}
}
