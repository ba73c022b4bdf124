using System;

namespace CodeGen.Model.Serializable
{
    /// <summary>
    /// Represents a type whose instances are identified only by their value.
    /// </summary>
    public interface IDataTypeData : IMemberedClassifierData
    {
    }
}
