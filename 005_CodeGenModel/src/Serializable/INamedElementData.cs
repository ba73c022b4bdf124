using System;

namespace CodeGen.Model.Serializable
{
    /// <summary>
    /// Represents a named element, for example a Package,
    /// Type or Property.
    /// </summary>
    public interface INamedElementData : IElementData
    {
        /// <summary>
        /// Sets this namedelement to deprecated.
        /// </summary>
        bool IsDeprecated { get; set; }

        /// <summary>
        /// Gets or sets the name of the element.
        /// </summary>
        string Name { get; set; }
        
        /// <summary>
        /// Gets or sets the visibility of the element.
        /// </summary>
        VisibilityKind? Visibility { get; set; }
    }
}
