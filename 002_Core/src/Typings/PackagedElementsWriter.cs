/*
 * Emits TypeScript `export enum` declarations for the enumerations under a package, descending
 * into nested packages. Only elements that pass WhereIsVisible(false) and for which IsStereotype()
 * is false are considered. WritePackagedElementsRecursive and WritePackagedElement call each
 * other, and element kinds other than packages and enumerations produce nothing. WriteEnumeration
 * filters and sorts the literals and picks a base type, then WriteAmbientEnumeration writes the
 * enum block.
 */
using CodeGen.Model;
using CodeGen.Model.Extensions;
using System.IO;
using System.Linq;

namespace CodeGen.Modeler.Services.Typings
{
    abstract class PackagedElementsWriter : TypingsWriterBase
    {
        public static void WritePackagedElementsRecursive(TextWriter writer, IPackage package)
        {
            // A package with no PackagedElements collection writes nothing instead of failing.
            if (package.PackagedElements == null)
                return;
            foreach (var element in package.PackagedElements.WhereIsVisible(false).Where(p => !p.IsStereotype()))
            {
                WritePackagedElement(writer, element);
            }
        }
        private static void WritePackagedElement(TextWriter writer, IPackageableElement packageableElement)
        {
            // A nested package is walked recursively. An enumeration is written after a blank line
            // so consecutive enums are separated.
            if (packageableElement.IsPackage())
            {
                WritePackagedElementsRecursive(writer, (IPackage)packageableElement);
            }
            else if (packageableElement.IsEnumeration())
            {
                writer.WriteLine();
                WriteEnumeration(writer, (IEnumeration)packageableElement);
            }
        }
        private static void WriteEnumeration(TextWriter writer, IEnumeration enumeration)
        {
            var enumName = enumeration.GetSafeName();
            // A blank safe name would produce an invalid `export enum {`, so the whole enumeration
            // is skipped.
            if (string.IsNullOrWhiteSpace(enumName)) return;

            var enumerationLiterals = enumeration.OwnedLiterals.WhereIsVisible(true).Where(lit => !string.IsNullOrWhiteSpace(lit.Name)).ToList();
            // Literals with blank names are dropped first. If none remain, no enum is written at
            // all.
            if (enumerationLiterals.Count == 0)
                return;
            // Sorting in place by OrderedElementComparer makes output order follow that comparer,
            // not the collection order.
            enumerationLiterals.Sort(OrderedElementComparer.Instance);
            // An enumeration without a base type is treated as string-based, so its literal values
            // get quoted.
            var enumBaseTypeId = enumeration.BaseType != null ? enumeration.BaseType.Id : Primitives.PRIMITIVE_STRING_ID;
            WriteJsDocComments(writer, enumeration);
            WriteAmbientEnumeration(writer, enumBaseTypeId, enumName, enumerationLiterals);
        }
        private static void WriteAmbientEnumeration(TextWriter writer, string baseTypeId, string name, System.Collections.Generic.IList<IEnumerationLiteral> literals)
        {
            writer.WriteLine($"export enum {name} {{");
            var i = 0;
            foreach (var literal in literals)
            {
                WriteJsDocComments(writer, literal);
                writer.Write(INDENT_STRING + literal.Name);
                // A literal without a Specification gets no initializer.
                if (literal.Specification != null)
                {
                    var enumValue = literal.Specification.GetStringValue();
                    // Example: with a string base type, literal Red with value "red" becomes `Red
                    // = 'red'`; with an integer base type and value 1 it becomes `Red = 1`.
                    if (baseTypeId == Primitives.PRIMITIVE_STRING_ID)
                        enumValue = "'" + enumValue + "'";
                    writer.Write($" = {enumValue}");
                }
                // A comma follows every literal except the last; for three literals, only the
                // first two get one.
                if (i < literals.Count - 1)
                    writer.Write(',');
                writer.WriteLine();
                i++;
            }
            writer.WriteLine("}");
        }
    }
}
