using System;

namespace CodeGen.Model.Serializable
{
    /// <summary>
    /// Represents a literal String value.
    /// </summary>
    public interface ILiteralStringData : ILiteralSpecificationData
    {
        /// <summary>
        /// Value of the specification when evaluated.
        /// </summary>
        string Value { get; set; }
    }
}
