/*
 * Builds compact 22-character ids from random GUIDs and converts them back. Encode turns the 16
 * GUID bytes into 24 Base64 characters, replaces / and + with _ and -, and drops the trailing ==
 * padding. Decode reverses each step and rejects blank or wrong-length input.
 */
using System;

namespace CodeGen.Model
{
    public class UniqueId
    {
        public static string CreateNew()
        {
            return Encode(Guid.NewGuid());
        }

        public static string Encode(Guid guid)
        {
            return Convert.ToBase64String(guid.ToByteArray()).Replace("/", "_").Replace("+", "-").Substring(0, STRINGLENGTH);
        }

        const int STRINGLENGTH = 22;
        public static Guid Decode(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                throw new ArgumentNullException(nameof(value));
            }

            if (value.Length != STRINGLENGTH)
            {
                throw new ArgumentException($"Expected the value to be exactly {STRINGLENGTH} characters long.", nameof(value));
            }

            value = value.Replace("_", "/").Replace("-", "+");
            // Appending == restores the padding, making the text a 24-character Base64 string that
            // decodes to 16 bytes again.
            byte[] buffer = Convert.FromBase64String(value + "==");
            return new Guid(buffer);
        }
    }
}
