using System;

namespace CodeGen.Model.Serializable
{
    /// <summary>
    /// Represents a literal value.
    /// </summary>
    public interface ILiteralSpecificationData : IValueSpecificationData
    {
    }
}
