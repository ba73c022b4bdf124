/*
 * Builds the operation editor: the operation's type and multiplicity come from its return
 * parameter, and its owned parameters are summarized as display rows.
 */
using System.Linq;
using CodeGen.Model;
using CodeGen.Model.Extensions;

namespace CodeGen.Modeler.Api.Model
{
    /// <summary>
    /// A Builder object for <see cref="OperationEditor"/> objects.
    /// </summary>
    public class OperationEditorBuilder : FeatureEditorBuilder<IOperation, OperationEditor>
    {
        /// <summary>
        /// Looked up once in the constructor; Init runs only later from Build, so GetTypeId and
        /// GetMultiplicityElement can read it during base initialization.
        /// </summary>
        private readonly IParameter _returnParameter;

        /// <summary>
        /// Initializes a new instance of an OperationEditorBuilder object for the specified element.
        /// </summary>
        /// <param name="model">The Model that is currently open.</param>
        /// <param name="element">The element to build an ElementEditor for.</param>
        public OperationEditorBuilder(IModel model, IOperation element) : base(model, element)
        {            
            _returnParameter = element.GetReturnParameter();
        }

        protected override void Init(IOperation element, OperationEditor editor)
        {
            base.Init(element, editor);
            editor.IsAbstract = element.IsAbstract;
            editor.IsQuery = element.IsQuery;
            editor.IsConstructor = element.IsConstructor;
            
            // Parameters are sorted with OrderedElementComparer; a blank name and a missing
            // default are shown as DisplayValueConstants.EMPTY, and Type joins type name and
            // multiplicity, e.g. type name T with multiplicity string M becomes "T [M]".
            var paramInfos = element.GetOwnedParameters()
                .OrderBy(p => p, OrderedElementComparer.Instance)
                .Select(p => new ParameterInfo
                {
                    Name = string.IsNullOrWhiteSpace(p.Name) ? DisplayValueConstants.EMPTY : p.Name,
                    Direction = p.Direction.ToString(),
                    Type = GetTypeNameWithMultiplicity(p),
                    ElementId = p.Id,
                    DefaultValue = p.DefaultValue?.GetStringValue() ?? DisplayValueConstants.EMPTY
                }).ToList();

            // Parameters keeps the editor's default when the operation has no owned parameters.
            if (paramInfos.Count > 0)
            {
                editor.Parameters = paramInfos;
            }
        }

        /// <summary>
        /// Null when the operation has no return parameter, and that null is what the typed-element
        /// setup stores as TypeId.
        /// </summary>
        protected override string GetTypeId(IOperation element)
        {
            return _returnParameter?.GetTypeIdIfVisible();
        }

        protected override IMultiplicityElement GetMultiplicityElement(IOperation element)
        {
            // A null return parameter makes the typed-element setup skip Multiplicity, IsOrdered
            // and IsUnique.
            return _returnParameter;
        }
    }
}
