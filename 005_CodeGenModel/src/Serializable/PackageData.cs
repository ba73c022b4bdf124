/*
 * Holds a package element with the same members as ModelData: name, visibility, optional sorting,
 * applied profile strings and contained packageable elements. It reports Package as its kind.
 */
using System.Collections.Generic;
using System.Diagnostics;
using CodeGen.Model.Serializable;

namespace CodeGen.Model.Serializable
{
    [DebuggerDisplay("Package {Id}")]
    public class PackageData : ElementData, IPackageData
    {
        public override ElementType ElementType => ElementType.Package;

        /// <summary>
        /// Applied profiles are stored as strings, not as profile objects.
        /// </summary>
        public ICollection<string> AppliedProfiles { get; set; }

        public bool IsDeprecated { get; set; } = false;

        public bool IsNamespaceRoot { get; set; } = false;

        public string Name { get; set; }

        public ICollection<IPackageableElementData> PackagedElements { get; set; }

        public VisibilityKind? Visibility { get; set; }

        public PackageSortingKind? Sorting { get; set; }
    }
}
