/*
 * Holds the serializable state of an association element: its name, visibility, flags that default
 * to false, generalizations, member ends held as strings and owned end properties. The element
 * kind is fixed to Association.
 */
using System.Collections.Generic;
using System.Diagnostics;
using CodeGen.Model.Serializable;

namespace CodeGen.Model.Serializable
{
    /// <summary>
    /// The debugger shows each instance as the word Association followed by the Id inherited from
    /// ElementData.
    /// </summary>
    [DebuggerDisplay("Association {Id}")]
    public class AssociationData : ElementData, IAssociationData
    {
        public override ElementType ElementType => ElementType.Association;

        public ICollection<IGeneralizationData> Generalizations { get; set; }

        public bool IsAbstract { get; set; } = false;

        public bool IsDeprecated { get; set; } = false;

        public bool IsFinalSpecialization { get; set; } = false;

        public bool IsInferred { get; set; } = false;

        public bool IsLeaf { get; set; } = false;

        /// <summary>
        /// Member ends are plain strings, while OwnedEnds holds full property data; neither
        /// collection is initialized here, so both stay null until assigned.
        /// </summary>
        public ICollection<string> MemberEnds { get; set; }

        public string Name { get; set; }

        public ICollection<IPropertyData> OwnedEnds { get; set; }

        public VisibilityKind? Visibility { get; set; }

    }
}
