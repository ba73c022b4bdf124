using System;

namespace CodeGen.Model.Serializable
{
    /// <summary>
    /// Represents a structural feature, either attribute or association.
    /// </summary>
    public interface IStructuralFeatureData : IFeatureData, IMultiplicityElementData, ITypedElementData
    {
        /// <summary>
        /// Sets this stucutral feature to be read-only.
        /// </summary>
        bool IsReadOnly { get; set; }
    }
}
