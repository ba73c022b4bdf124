/*
 * Builds the editor for an enumeration literal, naming it after the literal and attaching an
 * editor for its value.
 */
using CodeGen.Model;

namespace CodeGen.Modeler.Api.Model
{
    public class EnumerationLiteralEditorBuilder : NamedElementEditorBuilder<IEnumerationLiteral, EnumerationLiteralEditor>
    {
        public EnumerationLiteralEditorBuilder(IModel model, IEnumerationLiteral element) : base(model, element)
        {
        }

        protected override void Init(IEnumerationLiteral element, EnumerationLiteralEditor editor)
        {
            base.Init(element, editor);
            var enumeration = element.Enumeration;
            // The value is typed by the owning enumeration's base type; no multiplicity element is
            // passed, so the multiplicity check never sets it to None.
            editor.Specification = CreateValueSpecificationEditor(enumeration.BaseType, element.Specification);
            editor.EnumerationId = enumeration.Id;
        }
    }    
}
