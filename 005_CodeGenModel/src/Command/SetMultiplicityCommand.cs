/*
 * Sets the lower and upper value specifications directly on a multiplicity element rather than
 * through the document. Execute saves the previous pair so undo can restore it, and redo reapplies
 * the new pair. Every step returns a SetMultiplicityCommandResult that reports an Update, naming
 * the element's owner and the element itself.
 */
using System;

namespace CodeGen.Model.Command
{
    /// <summary>
    /// A command that changes the multiplicity of a multiplicity element.
    /// </summary>
    public class SetMultiplicityCommand : CmlCommand<IMultiplicityElement>
    {
        private readonly IValueSpecification _newLowerValue;
        private readonly IValueSpecification _newUpperValue;
        /// <summary>
        /// Captured in OnExecute, so an undo before any execute sets both bounds to null.
        /// </summary>
        private IValueSpecification _oldLowerValue;
        private IValueSpecification _oldUpperValue;

        public SetMultiplicityCommand(IDocument document, IMultiplicityElement targetElement, IValueSpecification lowerValue, IValueSpecification upperValue) : base(document, targetElement)
        {
            _newLowerValue = lowerValue;
            _newUpperValue = upperValue;
        }

        #region CmlCommand<IMultiplicityElement> overrides

        protected override CmlCommandResult OnExecute()
        {
            _oldLowerValue = TargetElement.LowerValue;
            _oldUpperValue = TargetElement.UpperValue;

            // Both bounds are replaced together, so passing null for one clears it rather than
            // leaving it unchanged.
            TargetElement.LowerValue = _newLowerValue;
            TargetElement.UpperValue = _newUpperValue;

            return Success();
        }

        protected override CmlCommandResult OnUndo()
        {
            TargetElement.LowerValue = _oldLowerValue;
            TargetElement.UpperValue = _oldUpperValue;
            return Success();
        }

        protected override CmlCommandResult OnRedo()
        {
            TargetElement.LowerValue = _newLowerValue;
            TargetElement.UpperValue = _newUpperValue;
            return Success();
        }

        /// <summary>
        /// Unlike the inherited Success overloads, which report TargetElement as owner, this
        /// reports TargetElement.Owner as owner and TargetElement as the owned element.
        /// </summary>
        private CmlCommandResult Success()
        {
            return new SetMultiplicityCommandResult() { IsSuccess = true, OwnerElement = TargetElement.Owner, OwnedElement = TargetElement, Action = ActionKind.Update };
        }
        #endregion

    }

    /// <summary>
    /// Specific result for a SetMultiplicityCommand.
    /// </summary>
    public class SetMultiplicityCommandResult : CmlCommandResult
    {
    }
}
