using System;

namespace CodeGen.Model.Serializable
{
    /// <summary>
    /// Represents a value, such as a default value or a multiplicity bound.
    /// </summary>
    public interface IValueSpecificationData : ITypedElementData
    {
    }
}
