namespace CodeGen.Model
{
	/// <summary>
	/// An element with a name, a nullable visibility and a deprecation flag.
	/// </summary>
	public interface INamedElement : IElement
	{
		bool IsDeprecated { get; set; }

		string Name { get; set; }

		VisibilityKind? Visibility { get; set; }
	}
}
