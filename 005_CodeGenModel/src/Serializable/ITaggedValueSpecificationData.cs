using System;

namespace CodeGen.Model.Serializable
{
    /// <summary>
    /// Represents an object carrying data conforming
    /// to a user-definable extended property.
    /// </summary>
    public interface ITaggedValueSpecificationData
    {
        /// <summary>
        /// Gets or sets a value defintion. 
        /// </summary>
        string Definition { get; set; }

        /// <summary>
        /// Gets or sets the value of this tagged value.
        /// </summary>
        IValueSpecificationData Specification { get; set; }
    }
}
