using System.Collections.Generic;
using System.Linq;

namespace CodeGen.Model
{
    /// <summary>
    /// Extensions to the <see cref="IPackageableElement"/> interface.
    /// </summary>
    public static class PackageableElementExtensions
    {
        /// <summary>
        /// Gets the package that owns the specified element, or null if the element is not owned by a package.
        /// </summary>
        public static IPackage GetPackage(this IPackageableElement element)
        {
            // Null both for an unowned element and for one whose owner is some other kind of
            // element.
            return element.Owner as IPackage;
        }

        /// <summary>
        /// Gets the packages that own the specified element (directly or indirectly), starting with the outermost package.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="skipFirst">true to leave out the outermost package (usually the model); otherwise, false.</param>
        public static IEnumerable<IPackage> GetNestingPackages(this IPackageableElement element, bool skipFirst)
        {
            var result = new List<IPackage>();
            var package = element.GetPackage();
            while (package != null)
            {
                // Inserting at the front turns the inner-to-outer walk into outer-to-inner order.
                // Model > A > B gives [Model, A, B], or [A, B] with skipFirst.
                result.Insert(0, package);
                package = package.GetPackage();
            }

            // The count check lets an element with no package return an empty list when skipFirst
            // is set.
            if (skipFirst && result.Count > 0)
                result.RemoveAt(0);

            return result;
        }

        /// <summary>
        /// Gets the names of the nesting packages of the specified element, joined by the specified separator. The namespace
        /// starts at the innermost nesting package that is a namespace root, if there is one.
        /// </summary>
        public static string GetNamespaceName(this IPackageableElement element, string separator)
        {
            var names = new List<string>();
            // The instance implementations pass skipFirst true, so the outermost package never
            // contributes a name.
            foreach (IPackage package in element.GetNestingPackages())
            {
                // A namespace root discards the names collected so far but keeps its own name. For
                // A > B(root) > C the result is "B.C" with ".".
                if (package.IsNamespaceRoot)
                    names.Clear();

                // Unnamed packages are left out, so the result never has doubled separators.
                if (!string.IsNullOrEmpty(package.Name))
                    names.Add(package.Name);
            }
            return string.Join(separator, names);
        }

        /// <summary>
        /// Gets the name of the specified element, preceded by its namespace name (<see cref="GetNamespaceName"/>) and the specified separator.
        /// </summary>
        public static string GetQualifiedName(this IPackageableElement element, string separator)
        {
            var namespaceName = element.GetNamespaceName(separator);
            // Without a namespace only the bare name is returned, with no leading separator.
            return string.IsNullOrEmpty(namespaceName) ? element.Name : namespaceName + separator + element.Name;
        }

        /// <summary>
        /// Gets a value indicating if stereotypes can be applied to the specified element, i.e. if its type is one of 
        /// <see cref="StereotypeExtensions.GetExtendableMetaClasses"/>.
        /// </summary>
        public static bool IsExtendableWithStereotypes(this IPackageableElement element)
        {
            // An exact match on ElementType. Associations and stereotypes are not in the list, so
            // they cannot take stereotypes.
            return StereotypeExtensions.GetExtendableMetaClasses().Contains(element.ElementType);
        }
    }
}
