/*
 * Defines a fixed set of six primitive types by id and name and converts between them.
 * IsPrimitiveId matches ids exactly and case-sensitively. GetPrimitiveIdFromName lower-cases the
 * name first and also accepts the aliases bool and int. Each name that EnumerateAll yields maps
 * back to its own id, so UnlimitedNatural becomes unlimitednatural_id.
 */
using System;
using System.Collections.Generic;

namespace CodeGen.Model
{
    /// <summary>
    /// Provides a list of primitives types and values and allows conversion between primitive id's and names. 
    /// </summary>
    public class Primitives
    {
        public const string PRIMITIVE_BOOLEAN_ID = "boolean_id";
        public const string PRIMITIVE_INTEGER_ID = "integer_id";
        public const string PRIMITIVE_REAL_ID = "real_id";
        public const string PRIMITIVE_STRING_ID = "string_id";
        public const string PRIMITIVE_OBJECT_ID = "object_id";
        public const string PRIMITIVE_UNLIMITEDNATURAL_ID = "unlimitednatural_id";

        /// <summary>
        /// A null id falls to the default case and returns false.
        /// </summary>
        public static bool IsPrimitiveId(string id)
        {
            switch (id)
            {
                case PRIMITIVE_BOOLEAN_ID:
                case PRIMITIVE_INTEGER_ID:
                case PRIMITIVE_REAL_ID:
                case PRIMITIVE_STRING_ID:
                case PRIMITIVE_OBJECT_ID:
                case PRIMITIVE_UNLIMITEDNATURAL_ID:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Each pass over this iterator builds new PrimitiveType objects with no owner, so two
        /// passes produce distinct instances with the same ids and names.
        /// </summary>
        public static IEnumerable<IPrimitiveType> EnumerateAll()
        {
            yield return new PrimitiveType(null)
            {
                Id = PRIMITIVE_BOOLEAN_ID,
                Name = "boolean"
            };
            yield return new PrimitiveType(null)
            {
                Id = PRIMITIVE_INTEGER_ID,
                Name = "integer"
            };
            yield return new PrimitiveType(null)
            {
                Id = PRIMITIVE_REAL_ID,
                Name = "real"
            };
            yield return new PrimitiveType(null)
            {
                Id = PRIMITIVE_STRING_ID,
                Name = "string"
            };
            yield return new PrimitiveType(null)
            {
                Id = PRIMITIVE_OBJECT_ID,
                Name = "object"
            };
            yield return new PrimitiveType(null)
            {
                Id = PRIMITIVE_UNLIMITEDNATURAL_ID,
                Name = "UnlimitedNatural"
            };
        }

        public static string GetPrimitiveIdFromName(string name)
        {
            // A null name returns null through the null-conditional operator; ToLower uses the
            // current culture.
            switch (name?.ToLower())
            {
                case "boolean":
                case "bool":
                    return PRIMITIVE_BOOLEAN_ID;
                case "int":
                case "integer":
                    return PRIMITIVE_INTEGER_ID;
                case "real":
                    return PRIMITIVE_REAL_ID;
                case "string":
                    return PRIMITIVE_STRING_ID;
                case "object":
                    return PRIMITIVE_OBJECT_ID;
                case "unlimitednatural":
                    return PRIMITIVE_UNLIMITEDNATURAL_ID;
                // Unknown names, such as double, return null instead of throwing.
                default:
                    return null;
            }
        }                    
    }
}
