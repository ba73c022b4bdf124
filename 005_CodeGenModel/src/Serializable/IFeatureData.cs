using System;

namespace CodeGen.Model.Serializable
{
    /// <summary>
    /// Represents a feature, for example a property or method.
    /// </summary>
    public interface IFeatureData : IRedefinableElementData, IOrderedElementData
    {
        /// <summary>
        /// Sets this feature to be static.
        /// </summary>
        bool IsStatic { get; set; }
    }
}
