/*
 * Exception whose sole constructor passes a message through to Exception unchanged.
 */
using System;
using System.Runtime.CompilerServices;

namespace CodeGen.Model
{
    public class ModelUpdateException : Exception
    {
        public ModelUpdateException(string message) :
            base(message)
        {
        }
    }
}
