using System;
using System.Text;

namespace CodeGen.Model
{
    /// <summary>
    /// Extensions to the <see cref="IMultiplicityElement"/> interface.
    /// </summary>
    public static class MultiplicityElementExtensions
    {
        /// <summary>
        /// The upper bound when the multiplicity is null (1).
        /// </summary>
        public const int DEFAULT_UPPER_BOUND = 1;

        /// <summary>
        /// The lower bound when the multiplicity is null (1).
        /// </summary>
        public const int DEFAULT_LOWER_BOUND = 1;

        /// <summary>
        /// Written between the bounds by CreateMultiplicityString. It must match _separator so that
        /// a created string such as "0..*" parses back.
        /// </summary>
        private const string SEPARATOR_STRING = "..";

        /// <summary>
        /// String.Split needs an array for a multi-character separator. Keep it equal to
        /// SEPARATOR_STRING.
        /// </summary>
        private static readonly string[] _separator = new[] { ".." };

        /// <summary>
        /// Gets a value that represents the lower bound for the specified <see cref="IMultiplicityElement"/>.
        /// </summary>
        public static int? GetLower(this IMultiplicityElement element)
        {
            var lowerValue = element.LowerValue;
            if (lowerValue == null) return null;

            switch (lowerValue.ElementType)
            {
                case ElementType.LiteralInteger:
                    return ((ILiteralInteger)lowerValue).Value;
                case ElementType.LiteralString:
                    // A non-numeric string gives null, which GetLowerBound then turns into 1.
                    return int.TryParse(lowerValue.GetStringValue(), out var stringInt) ? stringInt : (int?)null;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Gets a value that represents the upper bound for the specified <see cref="IMultiplicityElement"/>.
        /// </summary>
        public static UnlimitedNatural? GetUpper(this IMultiplicityElement element)
        {
            var upperValue = element.UpperValue;
            if (upperValue == null) return null;

            switch (upperValue.ElementType)
            {
                // Integer and string literals both go through their string form. Unlike GetLower,
                // nothing is caught here, so an exception from UnlimitedNatural.Parse on an
                // unparsable string reaches the caller.
                case ElementType.LiteralInteger:
                case ElementType.LiteralString:
                    // Some serialized format store integer literals as strings.    
                    return UnlimitedNatural.Parse(upperValue.GetStringValue());
                case ElementType.LiteralUnlimitedNatural:
                    return ((LiteralUnlimitedNatural)upperValue).Value;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Gets a value that represents the upper bound for the specified <see cref="IMultiplicityElement"/>. If no explicit value is specified, 1 will be returned.
        /// </summary>
        public static UnlimitedNatural GetUpperBound(this IMultiplicityElement element)
        {
            // A missing or unrecognised upper value counts as 1, so an element without a
            // multiplicity is single-valued.
            return element.GetUpper().GetValueOrDefault((UnlimitedNatural)(uint)DEFAULT_UPPER_BOUND);
        }

        /// <summary>
        /// Gets a value that represents the lower bound for the specified <see cref="IMultiplicityElement"/>. If no explicit value is specified, 1 will be returned.
        /// </summary>
        public static int GetLowerBound(this IMultiplicityElement element)
        {
            return element.GetLower().GetValueOrDefault(DEFAULT_LOWER_BOUND);
        }

        /// <summary>
        /// Gets a value that indicates if the specified <see cref="IMultiplicityElement"/> has a multiplicity of [0..*], [1..*] or [n..m] where m>1.
        /// </summary>
        public static bool IsMultivalued(this IMultiplicityElement element)
        {
            return element.GetUpperBound() > (UnlimitedNatural)(uint)DEFAULT_UPPER_BOUND;
        }

        /// <summary>
        /// Gets a value that indicates if the specified <see cref="IMultiplicityElement"/> has a single-valued multiplicity of 1 (and not \*, 0..1, 1..1, or 0..*).
        /// </summary>
        public static bool IsSingleValued(this IMultiplicityElement element)
        {
            var upper = element.GetUpperBound();
            // True whenever the upper bound is 1, whatever the lower bound is. So 0..1, 1..1 and
            // an absent multiplicity all qualify.
            return upper.IsInfinity ? false : upper.Value == DEFAULT_UPPER_BOUND;
        }

        /// <summary>
        /// Gets a value that indicates if the specified <see cref="IMultiplicityElement"/> has a multiplicity of [0..1].
        /// </summary>
        public static bool IsOptionalAndSinglevalued(this IMultiplicityElement element)
        {
            return element.GetLowerBound() == 0 && IsSingleValued(element);
        }

        /// <summary>
        /// Gets a value that indicates if the specified <see cref="IMultiplicityElement"/> has a multiplicity of [1..1] (lower bound not 0, single-valued).
        /// </summary>
        public static bool IsRequiredAndSinglevalued(this IMultiplicityElement element)
        {
            // Any lower bound but 0 counts as required, including 2 and an absent lower value,
            // which defaults to 1.
            return element.GetLowerBound() != 0 && IsSingleValued(element);
        }

        /// <summary>
        /// Gets a value that indicates if the specified <see cref="IMultiplicityElement"/> has an optional multiplicity of 0 (0..0 or 0..1, 0..*), or -if not multi-valued- lower = 1..
        /// </summary>
        public static bool IsOptional(this IMultiplicityElement element)
        {
            return element.GetLowerBound() == 0;
        }

        /// <summary>
        /// Gets a value that indicates if the specified <see cref="IMultiplicityElement"/> has a multiplicity of [0,0].
        /// </summary>
        public static bool MustBeEmpty(this IMultiplicityElement element)
        {
            var upper = element.GetUpperBound();
            // Infinity is tested first so that Value is read only for a finite bound.
            return element.GetLowerBound() == 0 && !upper.IsInfinity && upper.Value == 0;
        }

        /// <summary>
        /// Creates a string representation of the multiplicities specified by the <paramref name="element"/>.
        /// </summary>
        public static string CreateMultiplicityString(this IMultiplicityElement element)
        {
            // Returns null, not an empty string, when neither bound is set.
            if(element.LowerValue == null && element.UpperValue == null) return null;
  
            var sb = new StringBuilder();
            if(element.LowerValue != null)
            {
                sb.Append(element.LowerValue.GetStringValue());
                sb.Append(SEPARATOR_STRING);
            }

            // With no lower value only the upper one is written, e.g. "*" rather than "..*".
            if (element.UpperValue != null)
            {
                sb.Append(element.UpperValue.GetStringValue());
            }

            return sb.ToString();
        }

        /// <summary>
        /// Parses the multiplicities that are specified by the multiplicity string within the specified multiplicity element.
        /// </summary>
        /// <remarks>
        /// Supported formats for M:N are:
        /// <list type="bullet">
        /// <item><description>0..* (zero to many)</description></item>
        /// <item><description>0..0 (exactly zero)</description></item>
        /// <item><description>1 (exactly one)</description></item>
        /// <item><description>1..10 (one to ten)</description></item>
        /// <item><description>* (zero to many)</description></item>
        /// </list> 
        /// </remarks>   
        public static void ParseMultiplicitiesString(string value, IMultiplicityElement target, out IValueSpecification lowerValue, out IValueSpecification upperValue)
        {
            lowerValue = upperValue = null;
            // Both outputs stay null on blank input. Target is not changed here; it only owns the
            // created literals.
            if (string.IsNullOrWhiteSpace(value)) return;
            
            // Empty pieces are dropped, so "..5" yields one piece and is read like "5". "1..2..3"
            // yields three pieces and sets nothing.
            var values = value.Split(_separator, StringSplitOptions.RemoveEmptyEntries);
            if (values.Length == 0) return;

            // *
            if (values.Length == 1)
            {
                var literalUnlimitedNatural = ParseUpperValue(target, values[0]);
                if (literalUnlimitedNatural == null) return;

                // * (   lowerBound = 0, upperBound = unlimited) or
                // n (lower and upper bound equal)
                upperValue = literalUnlimitedNatural;
                // "*" becomes 0..*, while a finite n becomes n..n, e.g. "3" gives lower 3 and
                // upper 3.
                if (literalUnlimitedNatural.Value.IsInfinity)
                    lowerValue = ElementFactory.CreateLiteralInteger(target, 0); // * := ( lowerBound = 0, upperBound = * )
                else
                    lowerValue = ElementFactory.CreateLiteralInteger(target, (int)literalUnlimitedNatural.Value.Value);
            }
            // a..b
            else if (values.Length == 2)
            {
                // The upper part is parsed first, and the lower part only if that succeeded.
                // "1..10" gives 1 and 10, but "x..10" sets upper 10 and leaves lower null.
                upperValue = ParseUpperValue(target, values[1]);
                if (upperValue != null) lowerValue = ParseLowerValue(target, values[0]);
            }
        }

        private static ILiteralInteger ParseLowerValue(IElement owner, string value)
        {
            // int.TryParse rejects "*", so a lower bound written as "*" gives null.
            if (!int.TryParse(value, out var number)) return null;
            return ElementFactory.CreateLiteralInteger(owner, number);
        }

        private static ILiteralUnlimitedNatural ParseUpperValue(IElement owner, string value)
        {
            try
            {
                // A FormatException yields null instead of propagating. Other exceptions still
                // reach the caller.
                var upperBound = UnlimitedNatural.Parse(value);
                return ElementFactory.CreateLiteralUnlimitedNatural(owner, upperBound);
            }
            catch (FormatException)
            {
                return null;
            }
        }
    }
}
