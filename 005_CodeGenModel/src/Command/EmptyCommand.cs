namespace CodeGen.Model.Command
{
    /// <summary>
    /// A command that does nothing. This is usefull as a placeholder when a command is expected, but not user is provided (i.e. it basically is the default).
    /// </summary>
    public class EmptyCommand : ICommand
    {
        /// <summary>
        /// Gets the singleton instance of this class.
        /// </summary>
        public static readonly EmptyCommand Instance = new EmptyCommand();

        /// <summary>
        /// Use Instance instead. Execute, Undo and Redo all return NoChanges and do nothing, so
        /// this can stand wherever a command is required.
        /// </summary>
        private EmptyCommand()
        {
        }

        public CommandResult Execute()
        {
            return CommandResult.NoChanges();
        }
        public CommandResult Undo()
        {
            return CommandResult.NoChanges();
        }
        public CommandResult Redo()
        {
            return CommandResult.NoChanges();
        }
    }
}
