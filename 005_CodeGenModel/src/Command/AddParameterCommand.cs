/*
 * Adds a parameter to an operation through the document and reports a Create result, with undo and
 * redo inherited.
 */
using System;

namespace CodeGen.Model.Command
{
    /// <summary>
    /// A command that adds an parameter to an operation.
    /// </summary> 
    public class AddParameterCommand : AddElementCommand<IOperation, IParameter>
    {
        private readonly IParameter _parameter;

        public AddParameterCommand(IDocument document, IOperation operation, IParameter parameter) : base(document, operation, parameter)
        {
            _parameter = parameter ?? throw new ArgumentNullException(nameof(parameter));
        }

        #region CmlCommand overrides

        protected override CmlCommandResult OnExecute()
        {
            Document.InsertParameter(TargetElement, _parameter);

            CmlCommandResult result = Success(ActionKind.Create, _parameter);
            // Only a parameter with Return direction marks the result as a history entry; for
            // every other direction IsHistory keeps its default of false.
            if (_parameter.Direction == ParameterDirectionKind.Return)
            {
                result.IsHistory = true;
            }
            return result;
        }

        #endregion

    }
}
