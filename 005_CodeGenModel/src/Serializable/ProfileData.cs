/*
 * Describes a profile element, shaped like a package but with an extra SafeName string. It holds
 * applied profile strings and packaged elements, and reports Profile as its kind.
 */
using System.Collections.Generic;
using System.Diagnostics;
using CodeGen.Model.Serializable;

namespace CodeGen.Model.Serializable
{

    [DebuggerDisplay("Profile {Id}")]
    public class ProfileData : ElementData, IProfileData
    {
        public override ElementType ElementType => ElementType.Profile;

        public ICollection<string> AppliedProfiles { get; set; }

        public bool IsDeprecated { get; set; } = false;

        public bool IsNamespaceRoot { get; set; } = false;

        public string Name { get; set; }

        public ICollection<IPackageableElementData> PackagedElements { get; set; }

        /// <summary>
        /// SafeName is stored apart from Name and is null until set.
        /// </summary>
        public string SafeName { get; set; }

        public VisibilityKind? Visibility { get; set; }

        public PackageSortingKind? Sorting { get; set; }
    }
}
