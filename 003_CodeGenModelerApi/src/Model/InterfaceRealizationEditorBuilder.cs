/*
 * Builds the editor for an interface realization under the fixed caption NAME, adding only the id
 * of the realized contract.
 */
using CodeGen.Model;

namespace CodeGen.Modeler.Api.Model
{
    public class InterfaceRealizationEditorBuilder : ElementEditorBuilder<IInterfaceRealization, InterfaceRealizationEditor>
    {
        public const string NAME = "Interface Realization";

        public InterfaceRealizationEditorBuilder(IDocument document, IModel model, IInterfaceRealization element)
            : base(model, element, NAME)
        {
        }

        protected override void Init(IInterfaceRealization element, InterfaceRealizationEditor editor)
        {
            base.Init(element, editor);
            // ContractId stays null when no contract is set.
            editor.ContractId = element.Contract?.Id;
        }
    }
}
