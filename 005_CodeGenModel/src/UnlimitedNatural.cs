/*
 * Represents a bound that is either a non-negative whole number or infinity. Infinity is the
 * struct's default state, where _defined is false. Finite values come only from the implicit
 * conversion from uint or from Parse, so default(UnlimitedNatural) and the Infinity field are both
 * infinity. Comparisons treat infinity as greater than every finite value and equal to itself,
 * while reading Value or casting to uint throws on infinity. ToString and Parse round-trip, with *
 * standing for infinity.
 */
using System;

namespace CodeGen.Model
{
    /// <summary>
    /// A number representing an unlimited natural value. This can be any arbitrary positive integer or infinity, which is denoted as '*'.
    /// </summary>
    /// <seealso cref="System.IComparable" />
    public struct UnlimitedNatural : IComparable
    {
        /// <summary>
        /// Never assigned, so it keeps the default value, which is infinity.
        /// </summary>
        public static readonly UnlimitedNatural Infinity;

        private readonly uint _value;
        private readonly bool _defined;
        private UnlimitedNatural(uint value) { _value = value; _defined = true; }

        public bool IsInfinity { get { return !_defined; } }

        public uint Value
        {
            get
            {
                if (!_defined)
                {
                    throw new InvalidOperationException("Cannot perform this operation on the Infinity value.");
                }

                return _value;
            }
        }

        public static implicit operator UnlimitedNatural(uint x) { return new UnlimitedNatural(x); }

        public static explicit operator uint(UnlimitedNatural x)
        {
            if (!x._defined)
            {
                throw new InvalidOperationException("Cannot perform this operation on the Infinity value.");
            }

            return x._value;
        }

        public static bool operator ==(UnlimitedNatural x, UnlimitedNatural y)
        {
            // Infinity always has _value 0, so two infinities are equal, and infinity never equals
            // a finite 0 because the flags differ.
            return ((x._defined == y._defined) && (x._value == y._value));
        }

        public static bool operator !=(UnlimitedNatural x, UnlimitedNatural y)
        {
            return ((x._defined != y._defined) || (x._value != y._value));
        }

        public static bool operator >(UnlimitedNatural x, UnlimitedNatural y)
        {
            bool result = false;
            // Infinity is greater than any finite value but not greater than itself, and a finite
            // value is never greater than infinity.
            if (!x._defined)
            {
                if (y._defined) { result = true; }
            }
            else if (y._defined)
            {
                result = x._value > y._value;
            }
            return result;
        }

        public static bool operator <(UnlimitedNatural x, UnlimitedNatural y)
        {
            // Starting at true covers a finite x compared with infinity.
            bool result = true;
            if (!x._defined)
            {
                result = false;
            }
            else if (y._defined)
            {
                result = x._value < y._value;
            }
            return result;
        }

        public static bool operator >=(UnlimitedNatural x, UnlimitedNatural y)
        {
            bool result = false;
            // Infinity is greater than or equal to anything, and a finite x is never at least
            // infinity.
            if (!x._defined)
            {
                result = true;
            }
            else if (y._defined)
            {
                result = x._value >= y._value;
            }
            return result;
        }

        public static bool operator <=(UnlimitedNatural x, UnlimitedNatural y)
        {
            bool result = true;
            if (!x._defined)
            {
                if (y._defined) { result = false; }
            }
            else if (y._defined)
            {
                result = x._value <= y._value;
            }
            return result;
        }

        public int CompareTo(object o)
        {
            // This is not a generic CompareTo() method, so that if used with inappropriate
            // arguments, an exception is thrown.
            try
            {
                // Unboxing a value of another type throws InvalidCastException, which is rethrown
                // as ArgumentException.
                return this.CompareTo((UnlimitedNatural)o);
            }
            catch (InvalidCastException e)
            {
                throw new ArgumentException("The given object is not an UnlimitedNatural.", e);
            }
        }

        /// <summary>
        /// For example, Parse("*").CompareTo(5u) is 1, and 3u compared with 7u falls through to the
        /// uint comparison and is negative.
        /// </summary>
        public int CompareTo(UnlimitedNatural other)
        {
            if (this.IsInfinity)
            {
                if (!other.IsInfinity) { return 1; }
                else { return 0; }
            }
            else
            {
                if (other.IsInfinity) { return -1; }
            }
            return _value.CompareTo(other._value);
        }

        public override bool Equals(object o)
        {
            if (!(o is UnlimitedNatural)) { return false; }
            UnlimitedNatural t = (UnlimitedNatural)o;
            return t._defined == _defined && t._value == _value;
        }

        public override int GetHashCode()
        {
            // Infinity hashes to -1, and finite values use the uint's own hash.
            if (!_defined)
            {
                return -1;
            }

            return _value.GetHashCode();
        }

        public static UnlimitedNatural Parse(string s)
        {
            if (string.IsNullOrWhiteSpace(s))
            {
                // UnlimitedNatural defaults to 1
                return new UnlimitedNatural(1);
            }

            if (s == "*")
            {
                return UnlimitedNatural.Infinity;
            }

            // uint.Parse uses the current culture and throws OverflowException for "-1" and
            // FormatException for "abc".
            uint result = uint.Parse(s);
            return new UnlimitedNatural(result);
        }

        public override string ToString()
        {
            // "*" is the same text that Parse accepts for infinity.
            if (!_defined)
            {
                return "*";
            }

            return _value.ToString();
        }
    }
}
