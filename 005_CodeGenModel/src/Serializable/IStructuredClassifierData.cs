using System;

namespace CodeGen.Model.Serializable
{
    /// <summary>
    /// Represents a classifier that has an internal structure.
    /// </summary>
    public interface IStructuredClassifierData : IClassifierData
    {
    }
}
