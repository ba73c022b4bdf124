/*
 * Carries the outcome of one document action back to the caller: which action ran, whether it
 * worked, the resulting document state or an error message, and, after an open, any references
 * that failed to load.
 */
using System.Collections.Generic;
using CodeGen.Model;

namespace CodeGen.Modeler.Services
{
    public class DocumentCommandResult
    {
        public DocumentInfo DocumentInfo { get; set; }
        public bool IsSuccess { get; set; }
        public DocumentActionKind Action { get; set; }
        public ICollection<IDocumentReference> BadReferences { get; set; }
        public string Message { get; set; }

        /// <summary>
        /// Success leaves Message and BadReferences null, while Failed leaves DocumentInfo null, so
        /// callers must check IsSuccess first.
        /// </summary>
        public static DocumentCommandResult Success(DocumentActionKind action, DocumentInfo documentInfo) => new DocumentCommandResult { Action = action, DocumentInfo = documentInfo, IsSuccess = true };
        public static DocumentCommandResult Failed(DocumentActionKind action, string errorMessage) => new DocumentCommandResult { Action = action, IsSuccess = false, Message = errorMessage };
    }
}
