/*
 * Adds a generalization to a classifier after checking that it cannot form a cycle. Undo and redo
 * come from AddElementCommand.
 */
using CodeGen.Model.Extensions;
using System;

namespace CodeGen.Model.Command
{
    public class AddGeneralizationCommand : AddElementCommand<IClassifier, IGeneralization>
    {
        private readonly IGeneralization _generalization; 

        public AddGeneralizationCommand(IDocument document, IClassifier target, IGeneralization generalization) : base(document, target, generalization)
        {
            _generalization = generalization ?? throw new ArgumentNullException(nameof(generalization));
        }
        
        #region CmlCommand overrides

        protected override CmlCommandResult OnExecute()
        {
            // Refused with an Error result, and no change to the document, when the general is
            // missing, is the target itself, or already reaches the target through
            // HasVisibleGeneral, since any of these would make the target its own ancestor.
            if (_generalization.General == null 
                || ReferenceEquals(_generalization.General, TargetElement) 
                || _generalization.General.HasVisibleGeneral(TargetElement))
            {
                return Error(ActionKind.Create, _generalization);
            }
            Document.InsertGeneralization(TargetElement, _generalization);
            return Success(ActionKind.Create, _generalization);
        }
        #endregion
    }
}
