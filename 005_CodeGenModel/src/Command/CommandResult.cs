namespace CodeGen.Model.Command
{
    public class CommandResult
    {
        /// <summary>
        /// One shared instance is returned by every NoChanges call. Changing its properties would
        /// change every later no-change result, so treat it as read-only.
        /// </summary>
        private static readonly CommandResult _noChanges = new CommandResult() { Action = ActionKind.None, IsSuccess = true };

        /// <summary>
        /// Gets or sets the kind of action that was executed.
        /// </summary>
        public ActionKind Action { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this result is successful.
        /// </summary>
        public bool IsSuccess { get; set; }
        /// <summary>
        /// Gets or sets the error message for this result.
        /// </summary>
        public string Message { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether the subject is now dirty (i.e. must be saved to keep the changes).
        /// </summary>
        public bool IsDirty { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this result should become an entry in the history stack.
        /// </summary>
        public bool IsHistory { get; set; }

        /// <summary>
        /// Returns a result that indicates that the action failed with the specified error message.
        /// </summary>
        public static CommandResult Failed(string errorMessage)
        {
            // Action is left at its default value, and IsDirty and IsHistory stay false.
            return new CommandResult() { IsSuccess = false, Message = errorMessage };
        }

        /// <summary>
        /// Returns a result that indicates that the action has completed, but no changes were made.
        /// </summary>
        public static CommandResult NoChanges()
        {
            // Returns the same object each time, not a new one.
            return _noChanges;
        }
    }
}
