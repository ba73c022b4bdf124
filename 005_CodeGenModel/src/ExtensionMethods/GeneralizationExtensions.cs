namespace CodeGen.Model
{
    /// <summary>
    /// Extensions to the <see cref="IGeneralization"/> interface.
    /// </summary>
    public static class GeneralizationExtensions
    {
        /// <summary>
        /// Gets the specific <see cref="IClassifier"/> of the specified generalization.
        /// </summary>
        public static IClassifier GetSpecific(this IGeneralization generalization)
        {
            var owner = generalization.Owner;
            // Only a classifier owner counts as the specific side. Any other owner gives null.
            if (!owner.IsClassifier()) return null;
            return (IClassifier)owner;
        }
    }
}
