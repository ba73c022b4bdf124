namespace CodeGen.Model
{
    /// <summary>
    /// A redefinable element that has an order and may be static.
    /// </summary>
    public interface IFeature : IRedefinableElement, IOrderedElement
    {
        bool IsStatic { get; set; }
    }
}
