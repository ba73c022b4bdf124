namespace CodeGen.Model
{
	/// <summary>
	/// Tells the main model apart from the profiles model; Model is zero.
	/// </summary>
	public enum ModelKind
	{
		Model = 0,
		Profiles = 1
	}
}
