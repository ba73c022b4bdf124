/*
 * Installs a model as the document's root through SetModel and keeps whatever model SetModel hands
 * back, so that undo can put it back. Redo installs the new model again. All three steps report
 * success.
 */
namespace CodeGen.Model.Command
{
    /// <summary>
    /// A command creates a model document (i.e. the root model element).
    /// </summary>
    public class CreateModelCommand : AddElementCommand<IElement, IModel>
    {
        private readonly IModel _model;
        /// <summary>
        /// Filled only by OnExecute, so an Undo before any Execute passes null to SetModel.
        /// </summary>
        private IModel _originalModel;
        private readonly ModelKind _modelKind;

        /// <summary>
        /// No target is passed, so every result from this command carries a null OwnerElement; the
        /// model itself is not null-checked.
        /// </summary>
        public CreateModelCommand(IDocument document, IModel model, ModelKind modelKind) : base(document, null, model)
        {
            _model = model;
            _modelKind = modelKind;
        }

        #region CmlCommand<IElement> overrides

        protected override CmlCommandResult OnExecute()
        {
            _originalModel = Document.SetModel(_model, _modelKind);
            return Success(ActionKind.Create, _model);
        }

        protected override CmlCommandResult OnUndo()
        {
            Document.SetModel(_originalModel, _modelKind);
            return Success(ActionKind.Delete, _model);
        }

        protected override CmlCommandResult OnRedo()
        {
            Document.SetModel(_model, _modelKind);
            return Success(ActionKind.Create, _model);
        }
        #endregion

    }
}
