using System.Collections.Generic;

namespace CodeGen.Model
{
    /// <summary>
    /// Extensions to the <see cref="IProfile"/> interface.
    /// </summary>
    public static class ProfileExtensions
    {
        /// <summary>
        /// Gets the visible stereotypes that are owned by the specified profile or by any of its nested packages.
        /// </summary>
        public static IEnumerable<IStereotype> GetStereotypes(this IProfile profile) => profile.GetAllVisiblePackagedElements<IStereotype>();
    }
}
