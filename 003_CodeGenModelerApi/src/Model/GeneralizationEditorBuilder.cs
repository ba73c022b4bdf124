/*
 * Builds the editor for a generalization under the fixed caption NAME, recording the general
 * element's id, the substitutability flag and the owner's element type.
 */
using CodeGen.Model;
using CodeGen.Model.Extensions;

namespace CodeGen.Modeler.Api.Model
{
    /// <summary>
    /// A Builder object for <see cref="GeneralizationEditor"/> objects.
    /// </summary>
    public class GeneralizationEditorBuilder : ElementEditorBuilder<IGeneralization, GeneralizationEditor>
    {
        public const string NAME = "Generalization";

        public GeneralizationEditorBuilder(IDocument document, IModel model, IGeneralization element)
            : base(model, element, NAME)
        {
        }

        protected override void Init(IGeneralization element, GeneralizationEditor editor)
        {
            base.Init(element, editor);
            // GeneralId stays null when the generalization has no general element set.
            editor.GeneralId = element.General?.Id;
            editor.IsSubstitutable = element.IsSubstitutable;
            editor.OwnerElementType = element.Owner.ElementType;
        }
    }
}
