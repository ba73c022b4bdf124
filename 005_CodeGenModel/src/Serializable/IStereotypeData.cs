using System;
using System.Collections.Generic;

namespace CodeGen.Model.Serializable
{
    /// <summary>
    /// Represents a UML stereotype.
    /// </summary>
    public interface IStereotypeData : IClassData
    {
        /// <summary>
        /// The collection of metaclasses that this stereotype extends.
        /// </summary>
        ICollection<IStereotypeExtensionData> Extends { get; set; }

        /// <summary>
        /// The name of this stereotype, with [spaces] replaced by underscore characters.
        /// </summary>
        string SafeName { get; set; }
    }
}
