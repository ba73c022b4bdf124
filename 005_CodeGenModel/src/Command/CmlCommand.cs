using System;
using CodeGen.Model;

namespace CodeGen.Model.Command
{
    /// <summary>
    /// A command that has a target element.
    /// </summary>
    public abstract class CmlCommand<TTarget> : CommandBase<CmlCommandResult> where TTarget : class, IElement
    {
        protected IDocument Document { get; }
        /// <summary>
        /// The same target is used by execute, undo and redo, so it is fixed at construction.
        /// </summary>
        protected readonly TTarget TargetElement;

        /// <summary>
        /// The target may be null, which is the default, and results then carry a null
        /// OwnerElement. The document is required because subclasses apply their changes through
        /// it.
        /// </summary>
        protected CmlCommand(IDocument document, TTarget targetElement = null)
        {
            Document = document ?? throw new ArgumentNullException(nameof(document));
            TargetElement = targetElement;
        }

        /// <summary>
        /// Returns a result that indicates that the action completed successfully.
        /// </summary>
        /// <param name="action"></param>
        protected virtual CmlCommandResult Success(ActionKind action)
        {
            // All four helpers report TargetElement as the owner. They differ only in IsSuccess
            // and whether an owned element is recorded.
            return new CmlCommandResult() { IsSuccess = true, OwnerElement = TargetElement, Action = action };
        }

        /// <summary>
        /// Returns a result that indicates that the action completed successfully.
        /// </summary>
        /// <param name="action"></param>
        /// <param name="ownedElement">The element that was changed by this action.</param>
        protected virtual CmlCommandResult Success(ActionKind action, IElement ownedElement)
        {
            return new CmlCommandResult() { IsSuccess = true, OwnerElement = TargetElement, OwnedElement = ownedElement, Action = action };
        }

        /// <summary>
        /// Returns a result that indicates that the action failed.
        /// </summary>
        /// <param name="action"></param>
        protected virtual CmlCommandResult Error(ActionKind action)
        {
            // Error results leave Message unset, and IsDirty and IsHistory stay false, as in the
            // Success helpers.
            return new CmlCommandResult() { IsSuccess = false, OwnerElement = TargetElement, Action = action };
        }

        /// <summary>
        /// Returns a result that indicates that the action failed.
        /// </summary>
        /// <param name="action"></param>
        /// <param name="ownedElement">The element that was changed by this action.</param>
        protected virtual CmlCommandResult Error(ActionKind action, IElement ownedElement)
        {
            // The owned element is the one the failed action was meant to change.
            return new CmlCommandResult() { IsSuccess = false, OwnerElement = TargetElement, OwnedElement = ownedElement, Action = action };
        }
    }

    /// <summary>
    /// The result of a module command.
    /// </summary>
    public class CmlCommandResult : CommandResult
    {
        /// <summary>
        /// Gets or sets the element that owns the element that was affected by this action (if any).
        /// </summary>
        public IElement OwnerElement { get; set; }

        /// <summary>
        /// Gets or sets the element that was affected by this action (if any).
        /// </summary>
        public IElement OwnedElement { get; set; }
    }
}
