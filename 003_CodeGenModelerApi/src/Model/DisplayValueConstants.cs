namespace CodeGen.Modeler.Api.Model
{
    /// <summary>
    /// Values that the editors display instead of a model value.
    /// </summary>
    public static class DisplayValueConstants
    {
        /// <summary>
        /// The id of an option that is no element (e.g. a divider in a list of types). Choosing it changes nothing.
        /// </summary>
        public const string IGNORE_VALUE = "__ignore__";

        /// <summary>
        /// Displayed where there is no value.
        /// </summary>
        public const string EMPTY = "-";

        /// <summary>
        /// Displayed where a value (type, multiplicity, visibility) has not been specified.
        /// </summary>
        public const string UNSPECIFIED = "unspecified";
    }
}
