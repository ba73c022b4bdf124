using CodeGen.Model;
using CodeGen.Model.Extensions;

namespace CodeGen.Modeler.Api.Model
{
    /// <summary>
    /// A Builder object for <see cref="PropertyEditor"/> objects.
    /// </summary>
    public abstract class PropertyEditorBuilder<TElement, TEditor> : FeatureEditorBuilder<TElement, TEditor>
        where TEditor : PropertyEditor, new()
        where TElement : class, IProperty
    {
        protected PropertyEditorBuilder(IModel model, TElement element) : base(model, element)
        {
        }

        /// <summary>
        /// Runs after the feature and typed-element setup, so only property-specific fields are
        /// added here.
        /// </summary>
        protected override void Init(TElement element, TEditor editor)
        {            
            base.Init(element, editor);
            editor.Aggregation = element.Aggregation;
            editor.IsReadOnly = element.IsReadOnly;
            editor.IsDerived = element.IsDerived;
            editor.IsDerivedUnion = element.IsDerivedUnion;
            editor.IsID = element.IsID;
            // The default value editor is built against the property's declared type, with the
            // property itself passed along.
            editor.DefaultValue = CreateValueSpecificationEditor(element.Type, element.DefaultValue, element);
            editor.IsTagDefinition = element.IsTagDefinition();
        }

        /// <summary>
        /// A property is its own multiplicity element, so the base Init always fills Multiplicity,
        /// IsOrdered and IsUnique.
        /// </summary>
        protected override IMultiplicityElement GetMultiplicityElement(TElement element)
        {
            return element;
        }

        protected override string GetTypeId(TElement element)
        {
            // The type id comes from GetTypeIdIfVisible rather than from Type directly.
            return element.GetTypeIdIfVisible();
        }
    }

    /// <summary>
    /// A Builder object for <see cref="PropertyEditor"/> objects that apply to a <see cref="IProperty"/>.
    /// </summary>
    public class PropertyEditorBuilder : PropertyEditorBuilder<IProperty, PropertyEditor>
    {
        /// <summary>
        /// Initializes a new instance of an PropertyEditorBuilder object for the specified element.
        /// </summary>
        /// <param name="model">The Model that is currently open.</param>
        /// <param name="element">The element to build an ElementEditor for.</param>
        public PropertyEditorBuilder(IModel model, IProperty element) : base(model, element)
        {
        }
    }
}
