/*
 * Inserts an operation into a membered classifier's owned operations through the document and
 * reports a Create result naming it. The AddElementCommand base handles undo by deleting the
 * operation and redo by undeleting it.
 */
using System;
using CodeGen.Model;

namespace CodeGen.Model.Command
{
    /// <summary>
    /// A command that adds an owned operation to a membered classifier.
    /// </summary>
    public class AddOperationCommand : AddElementCommand<IMemberedClassifier, IOperation>
    {
        private readonly IOperation _operation;

        public AddOperationCommand(IDocument document, IMemberedClassifier target, IOperation operation) : base(document, target, operation)
        {
            _operation = operation ?? throw new ArgumentNullException(nameof(operation));
        }

        #region CmlCommand overrides

        protected override CmlCommandResult OnExecute()
        {
            Document.InsertOwnedOperation(TargetElement, _operation);
            return Success(ActionKind.Create, _operation);
        }

        #endregion
    }
}
