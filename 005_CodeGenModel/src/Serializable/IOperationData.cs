using System;

namespace CodeGen.Model.Serializable
{
    /// <summary>
    /// Represents an operation.
    /// </summary>
    public interface IOperationData : IBehavioralFeatureData
    {
        /// <summary>
        /// Is this operation a constructor?
        /// </summary>
        bool IsConstructor { get; set; }

        /// <summary>
        /// Sets this operation to be Read-Only.
        /// </summary>
        bool IsQuery { get; set; }
    }
}
