using CodeGen.Model;
using System.Linq;
namespace CodeGen.Model.Extensions
{
    public static class TaggedValueExtensions
    {
        /// <summary>
        /// Returns the first tagged value that is defined by the specified property, or null if no such tagged value exist for this element.
        /// </summary>
        /// <param name="element"></param>
        public static ITaggedValueSpecification FirstOrDefaultTaggedValue(this IElement element, IProperty definition)
        {
            // Definitions are matched by reference. A null TaggedValues collection yields null
            // instead of throwing.
            return element.TaggedValues?.FirstOrDefault(v => ReferenceEquals(v.Definition, definition));
        }
    }
}
