/*
 * Shared helpers for the typings writers. They hold constants for the module alias and
 * indentation, write JSDoc blocks, and map model types to TypeScript type names. All helpers are
 * static and write straight to the given TextWriter. Indentation is counted in units of
 * INDENT_STRING, four spaces each.
 */
using System.IO;
using CodeGen.Model;
using System.Linq;
using CodeGen.Model.Extensions;

namespace CodeGen.Modeler.Services.Typings
{
    public abstract class TypingsWriterBase
    {
        /// <summary>
        /// Must match the alias in the `import * as elements` statement, because generated
        /// signatures use it as a prefix.
        /// </summary>
        protected const string MODEL_ALIAS = "elements";
        protected const string MODEL_NAME = "@yellicode/elements";
        protected const string INDENT_STRING = "    ";
        protected const string INDENT_STRING_DOUBLE = "        ";


        /// <summary>
        /// Writes a JsDoc comment block
        /// </summary>
        protected static void WriteJsDocComments(TextWriter writer, int indent, params string[] body)
        {
            if (body == null || body.Length == 0)
                return;
            WriteIndent(writer, indent);
            writer.WriteLine("/**");
            foreach (var line in body.Where(line => !string.IsNullOrWhiteSpace(line)))
            {
                WriteIndent(writer, indent);
                writer.WriteLine("* " + line);
            }
            WriteIndent(writer, indent);
            writer.WriteLine("*/");
        }
        /// <summary>
        /// Writes a JsDoc comment block for the specified element, if it has a comment.
        /// </summary>
        protected static void WriteJsDocComments(TextWriter writer, IElement element)
        {
            string description = element.GetFirstCommentBody();
            if (string.IsNullOrWhiteSpace(description))
                return;
            // Properties and enumeration literals sit inside an interface or enum body, so they
            // get one level of indent. Other elements stay at the top level.
            int indent = element.IsProperty() || element.IsEnumerationLiteral() ? 1 : 0;
            WriteJsDocComments(writer, indent, description);
        }
        protected static void WriteIndent(TextWriter writer, int indent)
        {
            for (var i = 0; i < indent; i++)
                writer.Write(INDENT_STRING);
        }
        protected static string GetTypeName(ITypedElement element)
        {
            // A hidden or missing type returns null; callers substitute `any`.
            var type = element.GetTypeIfVisible();
            if (type == null)
                return null;
            // Types that are not primitives use their model name unchanged.
            if (!Primitives.IsPrimitiveId(type.Id))
            {
                return type.Name;
            }
            // Integer and Real both map to number. A primitive id not listed here falls through to
            // the model name.
            switch (type.Id)
            {
                case Primitives.PRIMITIVE_BOOLEAN_ID:
                    return "boolean";
                case Primitives.PRIMITIVE_INTEGER_ID:
                case Primitives.PRIMITIVE_REAL_ID:
                    return "number";
                case Primitives.PRIMITIVE_STRING_ID:
                    return "string";
                case Primitives.PRIMITIVE_OBJECT_ID:
                    return "any";
            }
            return type.Name;
        }
        protected static string GetPluralElementTypeName(ElementType elementType)
        {
            // Example: Class gives "Classes", Property gives "Attributes", and Package falls to
            // the default and gives "Packages".
            switch (elementType)
            {
                case ElementType.Class:
                    return "Classes";
                case ElementType.EnumerationLiteral:
                    return "Literals";
                case ElementType.Property:
                    return "Attributes";
                default:
                    return $"{elementType}s";
            }
        }
    }
}
