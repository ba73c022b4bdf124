namespace CodeGen.Model
{
    /// <summary>
    /// Extensions to the <see cref="IEnumerationLiteral"/> interface.
    /// </summary>
    public static class EnumerationLiteralExtensions
    {
        /// <summary>
        /// Gets the <see cref="IEnumeration"/> that owns the specified enumeration literal.
        /// </summary>
        public static IEnumeration GetEnumeration(this IEnumerationLiteral element)
        {
            // A literal with no owner gives null instead of throwing.
            if (element.Owner == null) return null;
            var owner = element.Owner;
            // An owner that is not an enumeration also gives null, so callers must handle null in
            // both cases.
            return owner.IsEnumeration() ? (IEnumeration)owner : null;
        }

        /// <summary>
        /// Gets the value of the specified specification.
        /// </summary>
        public static object GetSpecificationValue(IEnumerationLiteral enumerationLiteral)
        {
            // Gives null when the literal has no specification.
            return enumerationLiteral.Specification?.GetValue();
        }
    }
}
