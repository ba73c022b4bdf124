using System;

namespace CodeGen.Model.Serializable
{
    /// <summary>
    /// Represents an inheritance relationship.
    /// </summary>
    public interface IGeneralizationData : IDirectedRelationshipData
    {
        /// <summary>
        /// The parent of this generalization.
        /// </summary>
        string General { get; set; }

        /// <summary>
        /// Is this generalization substitutable.
        /// </summary>
        bool IsSubstitutable { get; set; }
    }
}
