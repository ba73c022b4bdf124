/*
 * Changes an interface realization's Contract, refusing with an Error result when the owning
 * behaviored classifier already realizes the new contract.
 */
using CodeGen.Model.Extensions;
using System;

namespace CodeGen.Model.Command
{
    public class SetContractCommand : SetPropertyCommand<IInterfaceRealization>
    {
        private readonly IInterface _newContract;

        public SetContractCommand(IDocument document, IInterfaceRealization targetElement, IInterface contract): base(document, targetElement, nameof(targetElement.Contract), contract)
        {
            _newContract = contract ?? throw new ArgumentNullException(nameof(contract));
        }

        /// <inheritdoc/>
        protected override CmlCommandResult OnExecute()
        {
            // The duplicate check runs only when the owner is a behaviored classifier; otherwise
            // the base update goes ahead unchecked.
            if (TargetElement.Owner.IsBehavioredClassifier() && ((IBehavioredClassifier)TargetElement.Owner).RealizesInterface(_newContract))
            {
                return Error(ActionKind.Update, _newContract);
            }            
            return base.OnExecute();
        }
    }
}
