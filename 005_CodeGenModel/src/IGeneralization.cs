namespace CodeGen.Model
{
	/// <summary>
	/// Links a specific classifier to its general one; Specific is read-only.
	/// </summary>
	public interface IGeneralization : IDirectedRelationship
	{
		IClassifier General { get; set; }

		bool IsSubstitutable { get; set; }

		IClassifier Specific { get; }
	}
}
