using System;

namespace CodeGen.Model.Serializable
{
    /// <summary>
    /// Represents a UML interface.
    /// </summary>
    public interface IInterfaceData : IMemberedClassifierData
    {
    }
}
