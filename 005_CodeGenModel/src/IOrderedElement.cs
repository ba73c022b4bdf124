namespace CodeGen.Model
{
	/// <summary>
	/// An element with an integer position among its siblings, which SetOrderCommand rewrites.
	/// </summary>
	public interface IOrderedElement : IElement
	{
		int Order { get; set; }
	}
}
