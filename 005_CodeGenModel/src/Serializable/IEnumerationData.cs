using System;
using System.Collections.Generic;

namespace CodeGen.Model.Serializable
{
    /// <summary>
    /// Represents a set of enumeration literals.
    /// </summary>
    public interface IEnumerationData : IDataTypeData
    {
        /// <summary>
        /// The primitive type for the literals.
        /// </summary>
        string BaseType { get; set; }

        /// <summary>
        /// The collection of Literals that are owned by this Enumeration.
        /// </summary>
        ICollection<IEnumerationLiteralData> OwnedLiterals { get; set; }
    }
}
