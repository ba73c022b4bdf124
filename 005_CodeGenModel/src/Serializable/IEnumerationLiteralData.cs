using System;

namespace CodeGen.Model.Serializable
{
    /// <summary>
    /// Represents a literal, or constant, value in a domain.
    /// </summary>
    public interface IEnumerationLiteralData : INamedElementData, IOrderedElementData
    {
        /// <summary>
        /// The specification of the literal, for example an integer value.
        /// </summary>
        IValueSpecificationData Specification { get; set; }
    }
}
