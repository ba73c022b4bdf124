using System;

namespace CodeGen.Model.Serializable
{
    /// <summary>
    /// Represents a literal UnlimitedNatural value.
    /// </summary>
    public interface ILiteralUnlimitedNaturalData : ILiteralSpecificationData
    {
        /// <summary>
        /// Value of the specification when evaluated. Use '*' to denote no upper limit. 
        /// </summary>
        string Value { get; set; }
    }
}
