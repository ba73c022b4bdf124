namespace CodeGen.Model
{
    /// <summary>
    /// Extensions to the <see cref="ITypedElement"/> interface.
    /// </summary>
    public static class TypedElementExtensions
    {
        /// <summary>
        /// Gets the type of the specified element if the element has a type and that type is visible; otherwise, null.
        /// </summary>
        public static IType GetTypeIfVisible(this ITypedElement element)
        {
            var type = element.Type;
            // Type is read once. IsVisible(true) also checks the type's owners, so a type inside a
            // hidden package counts as no type.
            return type != null && type.IsVisible(true) ? type : null;
        }

        /// <summary>
        /// Gets the id of the visible type of the specified element, or null if it has no visible type.
        /// </summary>
        public static string GetTypeIdIfVisible(this ITypedElement element) => element.GetTypeIfVisible()?.Id;

        /// <summary>
        /// Gets the name of the visible type of the specified element, or null if it has no visible type.
        /// </summary>
        public static string GetTypeNameIfVisible(this ITypedElement element) => element.GetTypeIfVisible()?.Name;

        /// <summary>
        /// Gets the name of the type of the specified element. This method considers only visible types.
        /// </summary>
        public static string GetTypeName(this ITypedElement element) => element.GetTypeNameIfVisible();
    }
}
