using System;

namespace CodeGen.Model.Serializable
{
    /// <summary>
    /// Represents a literal Boolean value.
    /// </summary>
    public interface ILiteralBooleanData : ILiteralSpecificationData
    {
        /// <summary>
        /// Value of the specification when evaluated.
        /// </summary>
        bool Value { get; set; }
    }
}
