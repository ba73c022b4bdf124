using System;

namespace CodeGen.Model.Serializable
{
    /// <summary>
    /// Represents a relationship from a source element to a target element.
    /// </summary>
    public interface IDirectedRelationshipData : IRelationshipData
    {
    }
}
