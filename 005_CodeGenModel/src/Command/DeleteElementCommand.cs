/*
 * Deletes an element through the document, using the element's owner as the command target so
 * results name both the owner and the deleted element. Undo undeletes it, and redo repeats the
 * deletion.
 */
using System;
using CodeGen.Model;

namespace CodeGen.Model.Command
{
    /// <summary>
    /// A command that deletes an element.
    /// </summary>
    public class DeleteElementCommand : CmlCommand<IElement>
    {
        private readonly IElement _element;

        /// <summary>
        /// The null-conditional keeps a null element from failing inside the base call, so the
        /// ArgumentNullException below is what reports it.
        /// </summary>
        public DeleteElementCommand(IDocument document, IElement element) : base(document, element?.Owner)
        {
            _element = element ?? throw new ArgumentNullException(nameof(element));
        }
        #region CmlCommand overrides

        protected override CmlCommandResult OnExecute()
        {
            Document.DeleteElement(_element);
            return Success(ActionKind.Delete, _element);
        }

        protected override CmlCommandResult OnUndo()
        {
            Document.UndeleteElement(_element);
            return Success(ActionKind.Create, _element);
        }

        protected override CmlCommandResult OnRedo()
        {
            return OnExecute();
        }

        #endregion

    }
}
