using System;

namespace CodeGen.Model.Serializable
{
    /// <summary>
    /// Represents a literal real value.
    /// </summary>
    public interface ILiteralRealData : ILiteralSpecificationData
    {
        /// <summary>
        /// Value of the specification when evaluated.
        /// </summary>
        double Value { get; set; }
    }
}
