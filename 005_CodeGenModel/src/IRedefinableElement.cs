namespace CodeGen.Model
{
    /// <summary>
    /// A named element that may be marked as a leaf.
    /// </summary>
    public interface IRedefinableElement : INamedElement
    {
        bool IsLeaf { get; set; }
    }
}
