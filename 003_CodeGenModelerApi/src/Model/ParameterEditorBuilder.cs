using CodeGen.Model;

namespace CodeGen.Modeler.Api.Model
{
    /// <summary>
    /// A Builder object for <see cref="ParameterEditor"/> objects.
    /// </summary>
    public class ParameterEditorBuilder : TypedElementEditorBuilder<IParameter, ParameterEditor>
    {
        /// <summary>
        /// Initializes a new instance of an ParameterEditorBuilder object for the specified element.
        /// </summary>
        /// <param name="model">The Model that is currently open.</param>
        /// <param name="element">The element to build an ElementEditor for.</param>
        public ParameterEditorBuilder(IModel model, IParameter element) : base(model, element)
        {
        }


        protected override void Init(IParameter element, ParameterEditor editor)
        {
            base.Init(element, editor);
            // The default value editor is built against the parameter's own type, with the
            // parameter itself passed along.
            editor.DefaultValue = CreateValueSpecificationEditor(element.Type, element.DefaultValue, element);
            editor.Direction = element.Direction;
            editor.IsException = element.IsException;
            editor.IsStream = element.IsStream;
        }

        /// <summary>
        /// A parameter is its own multiplicity element, so the base Init always fills Multiplicity,
        /// IsOrdered and IsUnique.
        /// </summary>
        protected override IMultiplicityElement GetMultiplicityElement(IParameter element)
        {
            return element;
        }

        protected override string GetTypeId(IParameter element)
        {
            // The type id comes from GetTypeIdIfVisible on the parameter itself.
            return element.GetTypeIdIfVisible();
        }
    }
}
