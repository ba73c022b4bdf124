using System.Linq;

namespace CodeGen.Model
{
    /// <summary>
    /// Extensions to the <see cref="IModel"/> interface.
    /// </summary>
    public static class ModelExtensions
    {
        /// <summary>
        /// Returns true if the specified model owns at least one association that contains the specified association end.
        /// </summary>
        /// <remarks>Visibility of the association is taken into consideration.</remarks>
        /// <param name="model">The model that contains the association end.</param>
        /// <param name="associationEnd">The association end.</param>
        public static bool HasAssociationEnd(this IModel model, IProperty associationEnd)
        {
            // Searches only associations packaged directly in the model. Hidden ones are removed
            // before ContainsEnd runs.
            return model.PackagedElements.OfType<IAssociation>().WhereIsVisible().ContainsEnd(associationEnd);
        }

        /// <summary>
        /// Gets the first association that is owned by the specified model and that contains the specified <see cref="IProperty"/> as one of its ends.
        /// </summary>
        /// <param name="model">The model to search the association in.</param>
        /// <param name="associationEnd">The association end.</param>
        /// <param name="includeHidden">true to include associations that have their <see cref="IElement.IsVisible()"/> property set to false; otherwise, false. The default is false.</param>
        public static IAssociation FirstOrDefaultAssociationContainingEnd(this IModel model, IProperty associationEnd, bool includeHidden)
        {
            // When includeHidden is true, every association passes. Otherwise the visibility test
            // uses IsVisible(true).
            return model.PackagedElements.OfType<IAssociation>().Where(a => includeHidden || a.IsVisible(true)).FirstOrDefaultContainingEnd(associationEnd);
        }        

        /// <summary>
        /// Gets all visible, direct and owned associations of the specified model.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<IAssociation> VisibleAssociations(this IModel model)
        {
            // OfType skips null entries and associations in nested packages. WhereIsVisible is
            // passed false here, unlike the IsVisible(true) check above.
            return model.PackagedElements.OfType<IAssociation>().WhereIsVisible(false);            
        }
    }
}
