/*
 * Orders packageable elements with packages always first, sorted among themselves by name. The
 * remaining elements are sorted either by name alone or by element type and then name. Two shared
 * instances cover the two sorting kinds, and Create returns one of them instead of building a new
 * comparer. Null elements sort before everything.
 */
using System;
using System.Collections.Generic;

namespace CodeGen.Model
{
    public class PackageableElementComparer : IComparer<IPackageableElement>
    {
        /// <summary>
        /// Set at construction; it decides how elements that are not packages are ordered.
        /// </summary>
        private readonly PackageSortingKind _sortingKind;

        public static readonly PackageableElementComparer ByName = new PackageableElementComparer(PackageSortingKind.Name);
        public static readonly PackageableElementComparer ByType = new PackageableElementComparer(PackageSortingKind.Type);

        private PackageableElementComparer(PackageSortingKind sortingKind)
        {
            _sortingKind = sortingKind;
        }

        /// <summary>
        /// Any kind other than Type maps to ByName.
        /// </summary>
        public static PackageableElementComparer Create(PackageSortingKind sortingKind)
        {
            if (sortingKind == PackageSortingKind.Type)
                return ByType;

            return ByName;
        }

        public int Compare(IPackageableElement x, IPackageableElement y)
        {            
            if (x == null && y == null)
            {
                return 0;
            }
            if (x == null)
            {
                return -1;
            }
            if (y == null)
            {
                return 1;
            }

            // Packages are listed first
            if (x.ElementType == ElementType.Package)
            {
                if (y.ElementType == ElementType.Package)
                {
                    // Two packages are ordered by name even when sorting by type.
                    return NamedElementComparer.Instance.Compare(x, y);
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                if (y.ElementType == ElementType.Package)
                {
                    return 1;
                }
            }

            // Reached only when neither element is a package.
            if (_sortingKind == PackageSortingKind.Type)
                return ByTypeComparer.Instance.Compare(x, y);

            return NamedElementComparer.Instance.Compare(x, y);
        }

        /// <summary>
        /// Provides a comparer for packageable elements that returns an -1, 0 or +1 signed number depending on whether 
        /// the value of the x parameter is less than, equal to, or greater than the value of the y parameter.
        /// The comparer uses the element type first, then name as the second sort keys.
        /// </summary>
        private class ByTypeComparer : IComparer<IPackageableElement>
        {
            /// <summary>
            /// The constructor is private, so this is the only instance.
            /// </summary>
            public static readonly ByTypeComparer Instance = new ByTypeComparer();

            private ByTypeComparer() { }

            public int Compare(IPackageableElement x, IPackageableElement y)
            {
                if (x == null && y == null)
                {
                    return 0;
                }
                if (x == null)
                {
                    return -1;
                }
                if (y == null)
                {
                    return 1;
                }

                // ElementTypeComparer decides the order between types. Elements of the same type,
                // for example two classes, are then ordered by name without regard to case.
                int result = ElementTypeComparer.Instance.Compare(x.ElementType, y.ElementType);
                if (result== 0)
                {
                    return NamedElementComparer.Instance.Compare(x, y);
                }

                return result;
            }
        }
    }

    
}
