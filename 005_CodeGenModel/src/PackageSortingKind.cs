namespace CodeGen.Model
{
	/// <summary>
	/// How a package's contents are sorted: not set, by name, or by type.
	/// </summary>
	public enum PackageSortingKind
	{
		Notset = 0,
		Name = 1,
		Type = 2
	}
}
