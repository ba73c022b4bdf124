/*
 * Converts an optional visibility kind to display text: the lower-cased enum member name when a
 * value is set, otherwise the shared unspecified marker.
 */
using CodeGen.Model;
using CodeGen.Modeler.Api.Model;
using System;

namespace CodeGen.Modeler.Api.Cml
{
    public static class VisibilityKindExtensions
    {
        public static string DisplayValue(this VisibilityKind? visibility)
        {
            if (visibility.HasValue)
            {
                return visibility.ToString().ToLower();
            }
            else
            {
                return DisplayValueConstants.UNSPECIFIED;
            }
        }

    }
}
