namespace CodeGen.Modeler.Services
{
    /// <summary>
    /// Represents the document action to take.
    /// </summary>
    public enum DocumentActionKind
    {
        /// <summary>
        /// Zero is the default, so an unset value of this type reads as None.
        /// </summary>
        None = 0,
        /// <summary>
        /// Later members number upward in order, so reordering changes their values.
        /// </summary>
        Create,
        Save,
        Open,
        Close,
        /// <summary>
        /// Adds a reference to and external file that contains model elements
        /// </summary>
        AddReference,
        /// <summary>
        /// Removes a reference to and external file that contains model elements
        /// </summary>
        DeleteReference
    }
}
