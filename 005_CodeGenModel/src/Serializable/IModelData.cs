using System;

namespace CodeGen.Model.Serializable
{
    /// <summary>
    /// Represents a UML model.
    /// </summary>
    public interface IModelData : IPackageData
    {
    }
}
