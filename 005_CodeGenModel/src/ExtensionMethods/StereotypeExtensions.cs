using System.Collections.Generic;
using System.Linq;

namespace CodeGen.Model
{
    /// <summary>
    /// Extensions to the <see cref="IStereotype"/> interface.
    /// </summary>
    public static class StereotypeExtensions
    {
        /// <summary>
        /// These are the element types stereotypes may be applied to. The array is shared by every
        /// caller of GetExtendableMetaClasses, and its order has no meaning for Contains.
        /// </summary>
        private static readonly ElementType[] _extendableMetaClasses = new[]
        {
            ElementType.Class,
            ElementType.DataType,
            ElementType.Enumeration,
            ElementType.EnumerationLiteral,
            ElementType.Interface,
            ElementType.Model,
            ElementType.Operation,
            ElementType.Package,
            ElementType.Parameter,
            ElementType.PrimitiveType,
            ElementType.Property
        };

        /// <summary>
        /// Gets the meta classes (element types) that a stereotype can extend, i.e. the types of the model elements that stereotypes can be applied to.
        /// </summary>
        public static IEnumerable<ElementType> GetExtendableMetaClasses() => _extendableMetaClasses;

        /// <summary>
        /// Gets a value indicating if the specified stereotype itself extends the specified meta class (extensions of parent stereotypes are not considered).
        /// </summary>
        public static bool ExtendsElementType(this IStereotype stereotype, ElementType elementType)
        {
            // A stereotype with no Extends collection extends nothing. Only its own extensions
            // count, not those of parents.
            return stereotype.Extends != null && stereotype.Extends.Any(e => e.MetaClass == elementType);
        }

        /// <summary>
        /// Gets the meta classes that are extended by the visible parent stereotypes (direct and indirect ones) of the specified stereotype.
        /// </summary>
        public static ICollection<ElementType> GetMetaClassesExtendedByParents(this IStereotype stereotype)
        {
            // Hidden parents contribute nothing. Distinct removes a meta class that several
            // parents extend, and ToList materializes the result at call time.
            return stereotype.EnumerateAllVisibleParents()
                .Where(parent => parent.Extends != null)
                .SelectMany(parent => parent.Extends.Select(e => e.MetaClass))
                .Distinct()
                .ToList();
        }
    }
}
