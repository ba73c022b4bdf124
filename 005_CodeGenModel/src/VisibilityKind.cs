namespace CodeGen.Model
{
	/// <summary>
	/// Visibility of a named element, from public to package, numbered from one.
	/// </summary>
	public enum VisibilityKind 
	{
		Public = 1,
		Private = 2,
		Protected = 3,
		Package = 4
	}
}
