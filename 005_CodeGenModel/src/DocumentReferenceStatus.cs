/*
 * Load states of a document reference, with Initial as zero.
 */
namespace CodeGen.Model
{
	public enum DocumentReferenceStatus
	{
		Initial = 0,
		Loaded = 1,
		LoadFailed = 2,
		Deleted = 3,
		Duplicate = 4
	}
}
