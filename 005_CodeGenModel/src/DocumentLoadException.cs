using System;
using System.Runtime.CompilerServices;

namespace CodeGen.Model
{
    /// <summary>
    /// Exception that carries only a message; no inner exception is kept.
    /// </summary>
    public class DocumentLoadException : Exception
    {
        public DocumentLoadException(string message) :
            base(message)
        {
        }
    }
}
