using System;

namespace CodeGen.Model.Serializable
{
    /// <summary>
    /// Represents the null value.
    /// </summary>
    public interface ILiteralNullData : ILiteralSpecificationData
    {
    }
}
