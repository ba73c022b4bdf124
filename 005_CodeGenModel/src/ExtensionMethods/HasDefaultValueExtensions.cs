namespace CodeGen.Model
{
    /// <summary>
    /// Extensions to the <see cref="IHasDefaultValue"/> interface.
    /// </summary>
    public static class HasDefaultValueExtensions
    {
        /// <summary>
        /// Gets the default value of the specified element.
        /// </summary>
        public static object GetDefault(this IHasDefaultValue property)
        {
            // Gives null when no default value is set. Otherwise gives whatever GetValue returns.
            return property.DefaultValue?.GetValue();
        }
    }
}
