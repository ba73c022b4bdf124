/*
 * Adds one boolean flag, IsInferred, to packageable element data for types.
 */
using System;

namespace CodeGen.Model.Serializable
{
    public interface ITypeData : IPackageableElementData
    {
        bool IsInferred { get; set; }
    }
}
