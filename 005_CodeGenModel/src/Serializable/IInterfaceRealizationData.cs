using System;

namespace CodeGen.Model.Serializable
{
    /// <summary>
    /// Represents a relationship between an implementor and its contract.
    /// </summary>
    public interface IInterfaceRealizationData : IDirectedRelationshipData
    {
        /// <summary>
        /// An interface that is realised.
        /// </summary>
        string Contract { get; set; }
    }
}
