/*
 * Lists a class's direct superclasses from its visible generalizations, keeping only generals of
 * type TClass; returns null, not empty, when Generalizations is null.
 */
using System.Collections.Generic;
using System.Linq;

namespace CodeGen.Model
{
    public static class ClassExtensions
    {
        public static IEnumerable<TClass> GetSuperClasses<TClass>(this TClass @class) where TClass : IClass
        {
            var generalizations = @class.Generalizations;
            if (generalizations == null)
                return null;

            return generalizations.WhereIsVisible().Select(g => g.General).OfType<TClass>();
        }
    }
}
