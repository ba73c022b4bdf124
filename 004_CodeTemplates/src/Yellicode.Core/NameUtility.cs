namespace Yellicode.Core
{
    /// <summary>
    /// Changes the case of names.
    /// </summary>
    public static class NameUtility
    {
        /// <summary>
        /// Returns the name with its first letter in upper case.
        /// </summary>
        public static string Capitalize(string name)
        {
            // Null and empty pass through unchanged. Invariant casing keeps the result independent
            // of the current culture, e.g. "name" becomes "Name".
            if (string.IsNullOrEmpty(name))
                return name;
            return char.ToUpperInvariant(name[0]) + name.Substring(1);
        }

        /// <summary>
        /// Returns the name with its first letter in lower case.
        /// </summary>
        public static string Uncapitalize(string name)
        {
            // Follows the same rules as Capitalize.
            if (string.IsNullOrEmpty(name))
                return name;
            return char.ToLowerInvariant(name[0]) + name.Substring(1);
        }
    }
}
