using System;

namespace CodeGen.Model.Serializable
{
    /// <summary>
    /// Represents an element that can be owned by a package.
    /// </summary>
    public interface IPackageableElementData : INamedElementData
    {
    }
}
