namespace CodeGen.Model.Command
{
    /// <summary>
    /// An base implementation of ICommand.
    /// </summary>
    /// <typeparam name="TResult">The return type of the execute methods.</typeparam>
    public abstract class CommandBase<TResult> : ICommand where TResult : CommandResult
    {
        #region ICommand implementation
        /// <summary>
        /// The public methods only forward to the typed hooks. Each typed result is returned as the
        /// base CommandResult type.
        /// </summary>
        public virtual CommandResult Execute()
        {
            return OnExecute();
        }
        public virtual CommandResult Undo()
        {
            return OnUndo();
        }
        public virtual CommandResult Redo()
        {
            return OnRedo();
        }
        #endregion

        /// <summary>
        /// Subclasses implement all three hooks; there is no default behaviour.
        /// </summary>
        protected abstract TResult OnExecute();
        protected abstract TResult OnUndo();
        protected abstract TResult OnRedo();
    }
}
