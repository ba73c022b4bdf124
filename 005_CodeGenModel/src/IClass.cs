namespace CodeGen.Model
{
	/// <summary>
	/// A class combining members, structure and interface realizations, with an active flag.
	/// </summary>
	public interface IClass : IMemberedClassifier, IStructuredClassifier, IBehavioredClassifier
	{
		bool IsActive { get; set; }
	}
}
