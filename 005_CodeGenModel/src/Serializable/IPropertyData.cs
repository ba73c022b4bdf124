using System;

namespace CodeGen.Model.Serializable
{
    /// <summary>
    /// A typed structural feature that can be used to characterize instances of a Classifier.
    /// </summary>
    public interface IPropertyData : IStructuralFeatureData
    {
        /// <summary>
        /// Get/set Aggregation.
        /// </summary>
        AggregationKind Aggregation { get; set; }

        /// <summary>
        /// The specification of the initial default value of the property.
        /// </summary>
        IValueSpecificationData DefaultValue { get; set; }

        /// <summary>
        /// Get/set whether this property is derived from other properties.
        /// </summary>
        bool IsDerived { get; set; }

        /// <summary>
        /// Get/set whether this property is a derived union.
        /// </summary>
        bool IsDerivedUnion { get; set; }

        /// <summary>
        /// The object is being used as the ID of the container class.
        /// </summary>
        bool IsID { get; set; }

        /// <summary>
        /// Get/set this propertys navigability.
        /// </summary>
        bool IsNavigable { get; set; }
    }
}
