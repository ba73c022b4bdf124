using System;

namespace CodeGen.Model.Serializable
{
    /// <summary>
    /// Represents a properties multiplicity.
    /// </summary>
    public interface IMultiplicityElementData : IElementData
    {
        /// <summary>
        /// Get/set this multiplicitys ordering.
        /// </summary>
        bool IsOrdered { get; set; }

        /// <summary>
        /// Get/set this multiplicitys uniqueness.
        /// </summary>
        bool IsUnique { get; set; }

        /// <summary>
        /// Get/set this multiplicitys lower bound.
        /// </summary>
        IValueSpecificationData LowerValue { get; set; }

        /// <summary>
        /// Get/set this multiplicitys upper bound.
        /// </summary>
        IValueSpecificationData UpperValue { get; set; }
    }
}
