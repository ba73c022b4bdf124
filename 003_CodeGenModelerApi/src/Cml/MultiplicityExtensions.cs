/*
 * Returns the display text for an element's multiplicity, or the shared unspecified marker when no
 * multiplicity string is produced.
 */
using CodeGen.Model;
using CodeGen.Modeler.Api.Model;

namespace CodeGen.Modeler.Api.Cml
{
    public static class MultiplicityExtensions
    {
        public static string GetMultiplicityDisplayValue(this IMultiplicityElement multiplicityElement)
        {
            return multiplicityElement.CreateMultiplicityString() ?? DisplayValueConstants.UNSPECIFIED;
        }
    }
}
