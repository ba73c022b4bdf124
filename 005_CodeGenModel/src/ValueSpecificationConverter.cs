/*
 * Converts a value specification into the literal kind that matches a primitive target type.
 * ConvertToType picks the converter by the type's Id; a value already of the target literal kind
 * is returned as is, otherwise its string form is parsed or wrapped through ElementFactory under
 * the original value's owner. Non-primitive types give null, and primitives other than integer,
 * string, real and boolean fall back to a string literal.
 */
using System;

namespace CodeGen.Model
{
    public class ValueSpecificationConverter
    {
        public static IValueSpecification ConvertToType(IType type, IValueSpecification value)
        {
            if (type == null)
                throw new ArgumentNullException(nameof(type));

            if (value == null)
                return null;

            // A non-primitive target yields null, not an error.
            if (!type.IsPrimitiveType())
                return null;

            IElement owner = value.Owner;

            switch (type.Id)
            {
                case Primitives.PRIMITIVE_INTEGER_ID:
                    return ConvertToLiteralInteger(owner, value);
                case Primitives.PRIMITIVE_STRING_ID:
                    return ConvertToLiteralString(owner, value);
                case Primitives.PRIMITIVE_REAL_ID:
                    return ConvertToLiteralReal(owner, value);
                case Primitives.PRIMITIVE_BOOLEAN_ID:
                    return ConvertToLiteralBoolean(owner, value);
            }

            // Fallback: convert to LiteralString
            return ConvertToLiteralString(owner, value);
        }

        private static ILiteralInteger ConvertToLiteralInteger(IElement owner, IValueSpecification value)
        {
            // Returns the same instance, not a copy, when no conversion is needed.
            if (value.ElementType == ElementType.LiteralInteger)
                return (ILiteralInteger)value;
            string strValue = value.GetStringValue();
            return ElementFactory.ParseLiteralInteger(owner, strValue);
        }

        private static ILiteralReal ConvertToLiteralReal(IElement owner, IValueSpecification value)
        {
            if (value.ElementType == ElementType.LiteralReal)
                return (ILiteralReal)value;
            string strValue = value.GetStringValue();
            return ElementFactory.ParseLiteralReal(owner, strValue);
        }


        private static ILiteralBoolean ConvertToLiteralBoolean(IElement owner, IValueSpecification value)
        {
            if (value.ElementType == ElementType.LiteralBoolean)
                return (ILiteralBoolean)value;
            string strValue = value.GetStringValue();
            return ElementFactory.ParseLiteralBoolean(owner, strValue);
        }

        private static ILiteralString ConvertToLiteralString(IElement owner, IValueSpecification value)
        {
            if (value.ElementType == ElementType.LiteralString)
                return (ILiteralString)value;
            string strValue = value.GetStringValue();
            // Blank text produces null instead of an empty string literal, so a blank value is
            // dropped when converting to string.
            if (string.IsNullOrWhiteSpace(strValue))
                return null;
            return ElementFactory.CreateLiteralString(owner, strValue);
        }
    }
}
