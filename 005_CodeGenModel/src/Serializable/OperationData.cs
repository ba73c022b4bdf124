/*
 * Describes an operation: its name, visibility, six flags defaulting to false, an integer Order
 * and its owned parameters, reported as the Operation kind.
 */
using System.Collections.Generic;
using System.Diagnostics;
using CodeGen.Model.Serializable;

namespace CodeGen.Model.Serializable
{

    [DebuggerDisplay("Operation {Id}")]
    public class OperationData : ElementData, IOperationData
    {
        public override ElementType ElementType => ElementType.Operation;

        public bool IsAbstract { get; set; } = false;

        public bool IsConstructor { get; set; } = false;

        public bool IsDeprecated { get; set; } = false;

        public bool IsLeaf { get; set; } = false;

        public bool IsQuery { get; set; } = false;

        public bool IsStatic { get; set; } = false;

        public string Name { get; set; }

        /// <summary>
        /// Order has no initializer and so defaults to 0.
        /// </summary>
        public int Order { get; set; }

        /// <summary>
        /// ParameterData carries its own Order as well, separate from its position in this
        /// collection, which stays null until assigned.
        /// </summary>
        public ICollection<IParameterData> OwnedParameters { get; set; }

        public VisibilityKind? Visibility { get; set; }
    }
}
