using System;

namespace CodeGen.Model.Serializable
{
    /// <summary>
    /// Represents a stereotype extension.
    /// </summary>
    public interface IStereotypeExtensionData
    {
        /// <summary>
        /// Indicates if the extension is required.
        /// </summary>
        bool IsRequired { get; set; }

        /// <summary>
        /// The metaclass that the stereotype extends.
        /// </summary>
        ElementType MetaClass { get; set; }
    }
}
