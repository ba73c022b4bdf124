using System;

namespace CodeGen.Model.Serializable
{
    /// <summary>
    /// Represents an element that may be redefined in the context of a generalization.
    /// </summary>
    public interface IRedefinableElementData : INamedElementData
    {
        /// <summary>
        /// Sets this element to be a leaf, which cannot be redefined further.
        /// </summary>
        bool IsLeaf { get; set; }
    }
}
