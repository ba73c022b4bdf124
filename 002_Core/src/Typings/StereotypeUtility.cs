using CodeGen.Model;
using CodeGen.Model.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace CodeGen.Modeler.Services.Typings
{
    class StereotypeUtility
    {
        /// <summary>
        /// Groups stereotypes by the meta class that they extend
        /// E.g. 
        ///     Package -> PackageStereotype1, PackageStereotype2
        ///     Class -> ClassStereotype1, ClassStereotype2,                
        /// </summary>
        /// <param name="stereotypes">The stereotypes.</param>
        /// <param name="includeParentStereotypes">Indicates if the result should include parent interfaces (Warning: setting this to true may result in duplicate interface definitions)</param>
        public static IDictionary<ElementType, List<IStereotype>> GetStereotypesByMetaClass(IEnumerable<IStereotype> stereotypes, bool includeParentStereotypes)
        {
            // One key per metaclass. Each list keeps first-seen order and holds each stereotype
            // once.
            var result = new Dictionary<ElementType, List<IStereotype>>();
            foreach (var stereotype in stereotypes)
            {
                if (stereotype.Extends != null)
                {
                    // Parents are fetched once per stereotype, and only when requested.
                    var parents = includeParentStereotypes ? stereotype.GetAllParents()?.OfType<IStereotype>()?.ToList() : null;
                    foreach (var elementTypeToExtend in stereotype.Extends.Select(e => e.MetaClass))
                    {
                        if (!result.TryGetValue(elementTypeToExtend, out List<IStereotype> stereotypesForMetaClass))
                        {
                            stereotypesForMetaClass = new List<IStereotype>();
                            result.Add(elementTypeToExtend, stereotypesForMetaClass);
                        }
                        // Guards against adding a stereotype twice when it was already added as
                        // another stereotype's parent.
                        if (!stereotypesForMetaClass.Contains(stereotype))
                            stereotypesForMetaClass.Add(stereotype);
                        // Add parent stereotypes
                        if (parents != null)
                        {
                            // Parents come after the stereotype itself, under every metaclass that
                            // the child extends, even where the parent does not extend it.
                            foreach (var parent in parents.Where(parent => !stereotypesForMetaClass.Contains(parent)))
                                stereotypesForMetaClass.Add(parent);
                        }
                    }
                }
            }
            return result;
        }
    }
}
