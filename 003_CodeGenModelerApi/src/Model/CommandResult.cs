namespace CodeGen.Modeler.Api.Model
{
    /// <summary>
    /// The result of a command on the model, as returned to the front end.
    /// </summary>
    public class CommandResult : ApiResult
    {
        /// <summary>
        /// The kind of action that was executed.
        /// </summary>
        public ActionKind Action { get; set; }

        /// <summary>
        /// The element that was affected by the command (if any).
        /// </summary>
        public ElementInfo Element { get; set; }

        /// <summary>
        /// Indicates that the command was not executed because the user chose an option that means 'no change'.
        /// </summary>
        public bool IsCancelled { get; set; }

        /// <summary>
        /// Indicates that the document has unsaved changes.
        /// </summary>
        public bool IsDirty { get; set; }

        /// <summary>
        /// Indicates that the result comes from an undo or redo, or from a change that the editor should reload.
        /// </summary>
        public bool IsHistory { get; set; }

        /// <summary>
        /// The owner of the affected element (if any).
        /// </summary>
        public ElementInfo Owner { get; set; }

        /// <summary>
        /// The editor property that was changed (if the command changed a property).
        /// </summary>
        public PropertyUpdate Property { get; set; }
    }

    /// <summary>
    /// A command result that carries a value.
    /// </summary>
    public class CommandResult<T> : CommandResult
    {
        /// <summary>
        /// The value the command produced. Valid is the only place shown here that sets it.
        /// </summary>
        public T Value { get; set; }

        /// <summary>
        /// Creates a successful result with the given value. The other flags stay false, the
        /// elements stay null, and Action keeps its default.
        /// </summary>
        public static CommandResult<T> Valid(T value)
        {
            return new CommandResult<T>() { IsSuccess = true, Value = value };
        }
    }
}
