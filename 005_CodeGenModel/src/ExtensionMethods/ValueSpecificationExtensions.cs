using System.Globalization;

namespace CodeGen.Model
{
    /// <summary>
    /// Extensions to the <see cref="IValueSpecification"/> interface and its literal specifications.
    /// </summary>
    public static class ValueSpecificationExtensions
    {
        /// <summary>
        /// Gets the value of the specified literal as a string ("*" for an unlimited value).
        /// </summary>
        public static string GetStringValue(this ILiteralUnlimitedNatural literal) => literal.Value.ToString();

        /// <summary>
        /// Gets the value of the specified literal.
        /// </summary>
        public static object GetValue(this ILiteralUnlimitedNatural literal) => literal.Value;

        /// <summary>
        /// Gets the value of the specified literal.
        /// </summary>
        public static string GetStringValue(this ILiteralString literal) => literal.Value;

        /// <summary>
        /// Gets the value of the specified literal.
        /// </summary>
        public static object GetValue(this ILiteralString literal) => literal.Value;

        /// <summary>
        /// Gets the value of the specified literal as a string, formatted with the invariant culture.
        /// </summary>
        public static string GetStringValue(this ILiteralReal literal) => literal.Value.ToString(CultureInfo.InvariantCulture);

        /// <summary>
        /// Gets the value of the specified literal.
        /// </summary>
        public static object GetValue(this ILiteralReal literal) => literal.Value;

        /// <summary>
        /// Gets the string value of a null literal, which is null.
        /// </summary>
        public static string GetStringValue(this ILiteralNull literal) => null;

        /// <summary>
        /// Gets the value of a null literal, which is null.
        /// </summary>
        public static object GetValue(this ILiteralNull literal) => null;

        /// <summary>
        /// Gets the value of the specified literal as a string, formatted with the invariant culture.
        /// </summary>
        public static string GetStringValue(this ILiteralInteger literal) => literal.Value.ToString(CultureInfo.InvariantCulture);

        /// <summary>
        /// Gets the value of the specified literal.
        /// </summary>
        public static object GetValue(this ILiteralInteger literal) => literal.Value;

        /// <summary>
        /// Gets the value of the specified literal as a string ("true" or "false").
        /// </summary>
        public static string GetStringValue(this ILiteralBoolean literal) => literal.Value ? "true" : "false";

        /// <summary>
        /// Gets the value of the specified literal.
        /// </summary>
        public static object GetValue(this ILiteralBoolean literal) => literal.Value;
    }
}
