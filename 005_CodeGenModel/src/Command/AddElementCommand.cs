/*
 * Serves as the base for commands that insert one element under TargetElement. Each subclass
 * supplies its own OnExecute to do the insertion. Undo deletes that element from the document and
 * redo undeletes it, and each reports Delete or Create, with success taken from the bool the
 * document returns.
 */
using CodeGen.Model;

namespace CodeGen.Model.Command
{
    /// <summary>
    /// A CmlCommand that adds an element.
    /// </summary>
    public abstract class AddElementCommand<TTarget, TElement> : CmlCommand<TTarget> where TTarget : class, IElement where TElement : IElement
    {
        private readonly TElement _element;

        #region CmlCommand overrides

        protected AddElementCommand(IDocument document, TTarget targetElement, TElement element) : base(document, targetElement)
        {
            _element = element;
        }

        /// <summary>
        /// Re-declared abstract so every subclass must provide its own insertion step.
        /// </summary>
        protected abstract override CmlCommandResult OnExecute();

        protected override CmlCommandResult OnUndo()
        {
            bool success = Document.DeleteElement(_element);
            if (success)
            {
                return Success(ActionKind.Delete, _element);
            }
            return Error(ActionKind.Delete, _element);
        }

        protected override CmlCommandResult OnRedo()
        {
            bool success = Document.UndeleteElement(_element);
            if (success)
            {
                return Success(ActionKind.Create, _element);
            }
            return Error(ActionKind.Create, _element);
        }
        #endregion
    }
}
