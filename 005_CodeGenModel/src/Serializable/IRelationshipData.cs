using System;

namespace CodeGen.Model.Serializable
{
    /// <summary>
    /// Represents a relationship between elements.
    /// </summary>
    public interface IRelationshipData : IElementData
    {
    }
}
