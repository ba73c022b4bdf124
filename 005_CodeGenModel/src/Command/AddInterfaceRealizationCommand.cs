/*
 * Adds an interface realization to a behaviored classifier unless the classifier already realizes
 * the same contract. In that case an Error result is returned and the document is left untouched.
 * Undo and redo are inherited.
 */
using CodeGen.Model.Extensions;
using System;

namespace CodeGen.Model.Command
{
    /// <summary>
    /// A command that adds a interface realization to a behaviored classifer.
    /// </summary>
    public class AddInterfaceRealizationCommand : AddElementCommand<IBehavioredClassifier, IInterfaceRealization>
    {
        private readonly IInterfaceRealization _interfaceRealization;

        public AddInterfaceRealizationCommand(IDocument document, IBehavioredClassifier target, IInterfaceRealization interfaceRealization) : base(document, target, interfaceRealization)
        {
            _interfaceRealization = interfaceRealization ?? throw new ArgumentNullException(nameof(interfaceRealization));
        }

        #region CmlCommand overrides

        protected override CmlCommandResult OnExecute()
        {
            // The check uses the realization's Contract as given, so a second realization of a
            // contract already realized is refused rather than inserted twice.
            if (TargetElement.RealizesInterface(_interfaceRealization.Contract))
            {
                return Error(ActionKind.Create, _interfaceRealization);
            }
            Document.InsertInterfaceRealization(TargetElement, _interfaceRealization);
            return Success(ActionKind.Create, _interfaceRealization);
        }

        #endregion

    }
}
