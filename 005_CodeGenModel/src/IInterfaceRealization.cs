namespace CodeGen.Model
{	
	/// <summary>
	/// A relationship naming the interface a classifier realizes as its contract.
	/// </summary>
	public interface IInterfaceRealization : IDirectedRelationship
	{
		IInterface Contract { get; set; }
	}
}
