/*
 * Adds a literal to an enumeration's owned literals through the document and reports a Create
 * result. The inherited undo and redo delete and restore the same literal.
 */
using CodeGen.Model.Extensions;
using System;

namespace CodeGen.Model.Command
{
    /// <summary>
    /// A command that adds an enumeration literal to a enumeration.
    /// </summary>
    public class AddEnumerationLiteralCommand : AddElementCommand<IEnumeration, IEnumerationLiteral>
    {
        private readonly IEnumerationLiteral _literal;

        public AddEnumerationLiteralCommand(IDocument document, IEnumeration target, IEnumerationLiteral literal) : base(document, target, literal)
        {
            // Only this field is null-checked; the base keeps its own reference to the same
            // literal for undo and redo.
            _literal = literal ?? throw new ArgumentNullException(nameof(literal));
        }
        #region CmlCommand overrides

        protected override CmlCommandResult OnExecute()
        {
            Document.InsertOwnedLiteral(TargetElement, _literal);
            return Success(ActionKind.Create, _literal);
        }

        #endregion

    }
}
