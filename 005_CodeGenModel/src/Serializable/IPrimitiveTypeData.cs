using System;

namespace CodeGen.Model.Serializable
{
    /// <summary>
    /// Represents a data type without attributes, such as Boolean, Integer or String.
    /// </summary>
    public interface IPrimitiveTypeData : IDataTypeData
    {
    }
}
