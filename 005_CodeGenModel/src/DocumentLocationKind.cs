/*
 * Where a referenced document is found: a local path or npm.
 */
namespace CodeGen.Model
{
	public enum DocumentLocationKind
	{
		Local = 1,
		Npm = 2
	}
}
