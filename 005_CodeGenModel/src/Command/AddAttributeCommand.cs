/*
 * Adds a property to a membered classifier's owned attributes through the document and reports a
 * Create result. Undo and redo come from AddElementCommand, which deletes and restores this same
 * property instance.
 */
using System;
using CodeGen.Model;

namespace CodeGen.Model.Command
{
    /// <summary>
    /// A command that adds an attribute to a Classifier.
    /// </summary>
    public class AddAttributeCommand : AddElementCommand<IMemberedClassifier, IProperty>
    {
        private readonly IProperty _attribute;

        public AddAttributeCommand(IDocument document, IMemberedClassifier target, IProperty attribute) : base(document, target, attribute)
        {
            // Null is rejected only after the base constructor has already received the same
            // argument.
            _attribute = attribute ?? throw new ArgumentNullException(nameof(attribute));
        }
        #region CmlCommand overrides

        protected override CmlCommandResult OnExecute()
        {
            Document.InsertOwnedAttribute(TargetElement, _attribute);
            return Success(ActionKind.Create, _attribute);
        }

        #endregion

    }
}
