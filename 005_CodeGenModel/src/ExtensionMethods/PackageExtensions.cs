using System.Collections.Generic;
using System.Linq;

namespace CodeGen.Model
{
    /// <summary>
    /// Extensions to the <see cref="IPackage"/> interface.
    /// </summary>
    public static class PackageExtensions
    {
        /// <summary>
        /// Gets the visible classes that are directly owned by the specified package.
        /// </summary>
        public static IEnumerable<IClass> GetClasses(this IPackage package) => GetVisiblePackagedElements<IClass>(package);

        /// <summary>
        /// Gets the visible data types (including enumerations and primitive types) that are directly owned by the specified package.
        /// </summary>
        public static IEnumerable<IDataType> GetDataTypes(this IPackage package) => GetVisiblePackagedElements<IDataType>(package);

        /// <summary>
        /// Gets the visible enumerations that are directly owned by the specified package.
        /// </summary>
        public static IEnumerable<IEnumeration> GetEnumerations(this IPackage package) => GetVisiblePackagedElements<IEnumeration>(package);

        /// <summary>
        /// Gets the visible interfaces that are directly owned by the specified package.
        /// </summary>
        public static IEnumerable<IInterface> GetInterfaces(this IPackage package) => GetVisiblePackagedElements<IInterface>(package);

        /// <summary>
        /// Gets the visible packages that are directly owned by the specified package.
        /// </summary>
        public static IEnumerable<IPackage> GetNestedPackages(this IPackage package) => GetVisiblePackagedElements<IPackage>(package);

        /// <summary>
        /// Gets the visible types (classifiers other than associations) that are directly owned by the specified package.
        /// </summary>
        public static IEnumerable<IClassifier> GetTypes(this IPackage package) => GetVisiblePackagedElements<IClassifier>(package).Where(c => !c.IsAssociation());

        /// <summary>
        /// Gets the visible classes that are owned by the specified package or by any of its nested packages.
        /// </summary>
        public static IEnumerable<IClass> GetAllClasses(this IPackage package) => package.GetAllVisiblePackagedElements<IClass>();

        /// <summary>
        /// Gets the visible data types (including enumerations and primitive types) that are owned by the specified package or by any of its nested packages.
        /// </summary>
        public static IEnumerable<IDataType> GetAllDataTypes(this IPackage package) => package.GetAllVisiblePackagedElements<IDataType>();

        /// <summary>
        /// Gets the visible enumerations that are owned by the specified package or by any of its nested packages.
        /// </summary>
        public static IEnumerable<IEnumeration> GetAllEnumerations(this IPackage package) => package.GetAllVisiblePackagedElements<IEnumeration>();

        /// <summary>
        /// Gets the visible interfaces that are owned by the specified package or by any of its nested packages.
        /// </summary>
        public static IEnumerable<IInterface> GetAllInterfaces(this IPackage package) => package.GetAllVisiblePackagedElements<IInterface>();

        /// <summary>
        /// Gets the visible types (classifiers other than associations) that are owned by the specified package or by any of its nested packages.
        /// </summary>
        public static IEnumerable<IClassifier> GetAllTypes(this IPackage package) => package.GetAllVisiblePackagedElements<IClassifier>().Where(c => !c.IsAssociation());

        /// <summary>
        /// Gets all visible elements of type <typeparamref name="TElement"/> that are owned by the specified package or by any of its nested packages.
        /// Elements of hidden packages are not included.
        /// </summary>
        public static IEnumerable<TElement> GetAllVisiblePackagedElements<TElement>(this IPackage package) where TElement : class, IPackageableElement
        {
            // A missing or hidden root package yields nothing. Every package the recursion enters
            // has passed this check or the element check below, so the recursion never needs to
            // look at owners.
            if (package == null || !package.IsVisible())
                return Enumerable.Empty<TElement>();

            // The result is built eagerly, so it is a snapshot: elements added, deleted or hidden
            // later are not reflected in it.
            var result = new List<TElement>();
            AddVisiblePackagedElementsRecursive(package, result);
            return result;
        }

        /// <summary>
        /// Gets the types that the specified model or profile offers to other models: all visible types of type <typeparamref name="TType"/> that are owned by 
        /// the package or by any of its nested packages, have no visibility or a public visibility, and are not stereotypes or associations.
        /// </summary>
        public static IEnumerable<TType> GetAllExportedTypes<TType>(this IPackage package) where TType : class, IType
        {
            // A null Visibility counts as public here. So a type is exported unless it is
            // explicitly given a non-public visibility.
            return package.GetAllVisiblePackagedElements<TType>()
                .Where(t => !t.IsStereotype() && !t.IsAssociation() && (t.Visibility == null || t.Visibility == VisibilityKind.Public));
        }

        /// <summary>
        /// Gets the visible profiles that are applied to the specified package itself.
        /// </summary>
        public static IEnumerable<IProfile> GetAppliedProfiles(this IPackage package)
        {
            // Only profiles applied to this package itself. Use GetAllAppliedProfiles to include
            // those of the owning packages.
            return package.AppliedProfiles.WhereIsVisible();
        }

        /// <summary>
        /// Gets the visible profiles that are applied to any of the packages that own the specified package (directly or indirectly).
        /// </summary>
        public static IEnumerable<IProfile> GetProfilesAppliedToParents(this IPackage package)
        {
            var result = new List<IProfile>();
            // The walk stops at the first owner that is not a package, or at the root (null
            // owner).
            var parent = package.Owner as IPackage;
            while (parent != null)
            {
                result.AddRange(parent.GetAppliedProfiles());
                parent = parent.Owner as IPackage;
            }
            // Profiles are collected nearest parent first. Distinct keeps the first occurrence of
            // a profile that is applied to several ancestors.
            return result.Distinct();
        }

        /// <summary>
        /// Gets the visible profiles that are applied to the specified package, including the profiles applied to the packages that own it.
        /// </summary>
        public static IEnumerable<IProfile> GetAllAppliedProfiles(this IPackage package)
        {
            // Own profiles come before inherited ones. A profile applied both here and to a parent
            // appears once, in its own-package position.
            return package.GetAppliedProfiles().Concat(package.GetProfilesAppliedToParents()).Distinct();
        }

        private static IEnumerable<TElement> GetVisiblePackagedElements<TElement>(IPackage package) where TElement : IPackageableElement
        {
            // Direct children only. A package with no element collection yields an empty sequence
            // rather than throwing.
            if (package.PackagedElements == null)
                return Enumerable.Empty<TElement>();

            return package.PackagedElements.OfType<TElement>().WhereIsVisible();
        }

        /// <summary>
        /// Precondition: the package itself is visible. Hidden nested packages are skipped together
        /// with everything inside them, because recursion only enters packages that passed the
        /// filter.
        /// </summary>
        private static void AddVisiblePackagedElementsRecursive<TElement>(IPackage package, List<TElement> result) where TElement : class, IPackageableElement
        {
            if (package.PackagedElements == null)
                return;

            // The package itself is visible, so checking the element alone is enough.
            foreach (IPackageableElement element in package.PackagedElements.WhereIsVisible(false))
            {
                // A nested package that matches TElement is added before its contents, so the
                // result is in pre-order: parent, then descendants.
                if (element is TElement typedElement)
                    result.Add(typedElement);

                if (element is IPackage nestedPackage)
                    AddVisiblePackagedElementsRecursive(nestedPackage, result);
            }
        }
    }
}
