namespace CodeGen.Model.Serializable
{
	/// <summary>
	/// Serializable class that combines membered, structured and behaviored classifier data.
	/// </summary>
	public interface IClassData : IMemberedClassifierData, IStructuredClassifierData, IBehavioredClassifierData
	{
		bool IsActive { get; set; }
	}
}
