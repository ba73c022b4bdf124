/*
 * Repoints a generalization's General, guarding against cycles before the base property update
 * runs.
 */
using CodeGen.Model.Extensions;
using System;

namespace CodeGen.Model.Command
{
    public class SetGeneralCommand : SetPropertyCommand<IGeneralization>
    {
        private readonly IClassifier _newGeneral;

        public SetGeneralCommand(IDocument document, IGeneralization targetElement, IClassifier general) :  base(document, targetElement, nameof(targetElement.General), general)
        {
            _newGeneral = general ?? throw new ArgumentNullException(nameof(general));
        }

        /// <inheritdoc/>
        protected override CmlCommandResult OnExecute()
        {
            // Refused when the new general is the owning classifier itself or already has that
            // owner as a visible general; the owner is cast to IClassifier without a check.
            if (ReferenceEquals(TargetElement.Owner, _newGeneral) || _newGeneral.HasVisibleGeneral((IClassifier)TargetElement.Owner))
            {
                return Error(ActionKind.Update, _newGeneral);
            }
            return base.OnExecute();
        }
    }
}
