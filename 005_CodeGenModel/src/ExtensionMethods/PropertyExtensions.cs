namespace CodeGen.Model
{
    /// <summary>
    /// Extensions to the <see cref="IProperty"/> interface.
    /// </summary>
    public static class PropertyExtensions
    {
        /// <summary>
        /// Gets the default value of the specified property.
        /// </summary>
        public static object GetDefault(this IProperty property) => HasDefaultValueExtensions.GetDefault(property);

        /// <summary>
        /// Gets the association that has the specified property as one of its ends, or null if the property is not an association end.
        /// </summary>
        /// <param name="property">The property.</param>
        /// <param name="includeHidden">true to include associations that are not visible; otherwise, false. The default is false.</param>
        public static IAssociation GetAssociation(this IProperty property, bool includeHidden = false)
        {
            // An end that is owned by the association itself.
            if (property.Owner is IAssociation owningAssociation)
                return includeHidden || owningAssociation.IsVisible(true) ? owningAssociation : null;

            // An end that is owned by a classifier: associations are packaged in the model.
            var model = property.GetParentModelOrSelf();
            // With no model, or a model with no packaged elements, the property cannot be found as
            // a classifier-owned end.
            if (model?.PackagedElements == null)
                return null;

            // If the property were an end of several associations, only the first one found is
            // returned.
            return model.FirstOrDefaultAssociationContainingEnd(property, includeHidden);
        }

        /// <summary>
        /// Gets a value indicating if the specified property has a type and that type is visible.
        /// </summary>
        public static bool HasVisibleType(this IProperty property) => property.GetTypeIfVisible() != null;

        /// <summary>
        /// Gets a value indicating if the specified property can be made an end of a new association: it must be owned by a 
        /// classifier and have a visible type that is a class, an interface or a data type (stereotypes, enumerations and primitive types excluded).
        /// </summary>
        public static bool CanBeAssociationEnd(this IProperty property)
        {
            // Properties of stereotypes are tag definitions, so they are refused even though a
            // stereotype is a membered classifier.
            if (!property.Owner.IsMemberedClassifier() || property.Owner.IsStereotype())
                return false;

            var type = property.GetTypeIfVisible();
            // The exact DataType test leaves out enumerations and primitive types. Stereotype
            // types are refused even where one of the other tests would accept them.
            return type != null && (type.IsClass() || type.IsInterface() || type.ElementType == ElementType.DataType) && !type.IsStereotype();
        }

        /// <summary>
        /// Gets a value indicating if the specified property is a tag definition, i.e. a property of a stereotype.
        /// </summary>
        public static bool IsTagDefinition(this IProperty property) => property.Owner.IsStereotype();
    }
}
