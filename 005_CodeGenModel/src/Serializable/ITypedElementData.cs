using System;

namespace CodeGen.Model.Serializable
{
    /// <summary>
    /// Represents a typed element.
    /// </summary>
    public interface ITypedElementData : INamedElementData
    {
        /// <summary>
        /// The name of the element's type.
        /// </summary>
        string Type { get; set; }
    }
}
