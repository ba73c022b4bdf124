/*
 * Returns a typed element's visible type name for display, falling back to the shared unspecified
 * marker.
 */
using CodeGen.Model;
using CodeGen.Modeler.Api.Model;
using System;

namespace CodeGen.Modeler.Api.Cml
{
    public static class TypedElementExtensions
    {
        public static String GetTypeName(this ITypedElement typedElement)
        {
            return typedElement.GetTypeNameIfVisible() ?? DisplayValueConstants.UNSPECIFIED;
        }

    }
}
