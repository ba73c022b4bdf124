/*
 * Places a packageable element inside a package through the document's InsertPackagedElement and
 * reports a Create result. Undo and redo are inherited as delete and undelete of the same element.
 */
using System;

namespace CodeGen.Model.Command
{
    /// <summary>
    /// A command that adds a packaged element to a package.
    /// </summary>
    public class AddPackagedElementCommand : AddElementCommand<IPackage, IPackageableElement>
    {
        private readonly IPackageableElement _element;

        public AddPackagedElementCommand(IDocument document, IPackage target, IPackageableElement element) : base(document, target, element)
        {
            _element = element ?? throw new ArgumentNullException(nameof(element));
        }
        #region CmlCommand overrides

        protected override CmlCommandResult OnExecute()
        {
            Document.InsertPackagedElement(TargetElement, _element);
            return Success(ActionKind.Create, _element);
        }

        #endregion

    }
}
