using System.Collections.Generic;
using System;

namespace CodeGen.Model.Serializable
{
    /// <summary>
    /// Represents a UML package.
    /// </summary>
    public interface IPackageData : IPackageableElementData
    {
        /// <summary>
        /// The list of namespace-qualified names that this package specifies to apply.
        /// </summary>
        ICollection<string> AppliedProfiles { get; set; }

        /// <summary>
        /// Indicates whether this package node has no owner 
        /// (i.e. is the root node of a namespace tree).
        /// </summary>
        bool IsNamespaceRoot { get; set; }

        /// <summary>
        /// Gets or sets the collection of elements that a package contains.
        /// </summary>
        ICollection<IPackageableElementData> PackagedElements { get; set; }

        /// <summary>
        /// Gets or sets how the child nodes of this node are sorted before
        /// being returned in a model hierarchy.
        /// </summary>
        PackageSortingKind? Sorting { get; set; }
    }
}
