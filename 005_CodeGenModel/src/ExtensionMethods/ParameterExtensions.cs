namespace CodeGen.Model
{
    /// <summary>
    /// Extensions to the <see cref="IParameter"/> interface.
    /// </summary>
    public static class ParameterExtensions
    {
        /// <summary>
        /// Gets the default value of the specified parameter.
        /// </summary>
        public static object GetDefault(this IParameter parameter) => HasDefaultValueExtensions.GetDefault(parameter);
    }
}
