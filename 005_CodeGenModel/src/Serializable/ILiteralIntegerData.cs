using System;

namespace CodeGen.Model.Serializable
{
    /// <summary>
    /// Represents a literal Integer value.
    /// </summary>
    public interface ILiteralIntegerData : ILiteralSpecificationData
    {
        /// <summary>
        /// Value of the specification when evaluated.
        /// </summary>
        int Value { get; set; }
    }
}
