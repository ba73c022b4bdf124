using System;

namespace CodeGen.Modeler.Npm
{
    /// <summary>
    /// Thrown when a reference to a model file in an npm package cannot be resolved. The message can be shown to the user.
    /// </summary>
    public class NpmDocumentReferenceException : Exception
    {
        /// <summary>
        /// Callers copy Message into reference status messages and command results, so it must read
        /// well on its own.
        /// </summary>
        public NpmDocumentReferenceException(string message) : base(message)
        {
        }
    }
}
