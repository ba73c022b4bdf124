namespace CodeGen.Model.Serializable
{
    /// <summary>
    /// Represents an ordered element.
    /// </summary>
    public interface IOrderedElementData : IElementData
    {
        /// <summary>
        /// The zero-based index of this element.
        /// </summary>
        int Order { get; set; }
    }
}
