using System;

namespace CodeGen.Model.Serializable
{
    /// <summary>
    /// Represents a UML parameter.
    /// </summary>
    public interface IParameterData : ITypedElementData, IMultiplicityElementData, IOrderedElementData
    {
        /// <summary>
        /// A specification associated with the parameter.
        /// </summary>
        IValueSpecificationData DefaultValue { get; set; }

        /// <summary>
        /// Gets or sets the direction of the parameter.
        /// </summary>
        ParameterDirectionKind Direction { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the parameter is exceptional.
        /// </summary>
        bool IsException { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether parameter values are passed as a stream.
        /// </summary>
        bool IsStream { get; set; }
    }
}
