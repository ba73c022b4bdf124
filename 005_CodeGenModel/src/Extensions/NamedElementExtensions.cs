using CodeGen.Model;
using System.Linq;
using System.Text;

namespace CodeGen.Model.Extensions
{
    /// <summary>
    /// Turns names into identifiers made only of letters, digits and underscores.
    /// </summary>
    public static class NamedElementExtensions
    {
        /// <summary>
        /// Gets the name of this element, excluding invalid characters.
        /// </summary>
        /// <param name="element">The element for which to return the name.</param>
        public static string GetSafeName(this INamedElement element)
        {
            return GetSafeName(element.Name);
        }

        /// <summary>
        /// Excludes invalid characters from the specified name.
        /// </summary>
        /// <param name="name">The original name.</param>
        /// <returns></returns>
        public static string GetSafeName(string name)
        {
            // Null, empty and whitespace-only names all give an empty string.
            if (string.IsNullOrWhiteSpace(name))
            {
                return string.Empty;
            }

            StringBuilder valueBuilder = new StringBuilder();
            // Any other character is dropped, including '_' itself: "a_b" gives "ab", and "123"
            // gives "".
            foreach (char c in name)
            {
                if (char.IsWhiteSpace(c))
                {
                    // Each whitespace character becomes one underscore, so "my  name" gives
                    // "my__name".
                    valueBuilder.Append('_');
                }
                else if (char.IsDigit(c) && valueBuilder.Length > 0) // not on first position
                {
                    // Digits are dropped only while nothing has been written yet: "12ab" gives
                    // "ab", but " 1a" gives "_1a".
                    valueBuilder.Append(c);
                }
                else if (char.IsLetter(c))
                {
                    valueBuilder.Append(c);
                }                              
            }

            return valueBuilder.ToString();
        }
    }
}
