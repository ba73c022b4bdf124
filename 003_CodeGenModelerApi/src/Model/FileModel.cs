/*
 * Request and result shapes for file commands. FileCommand carries a path, and
 * DocumentReferenceCommand adds a location and name for a referenced document. FileCommandResult
 * extends ApiResult with the document state after the command, including any references listed in
 * BadReferences.
 */
using CodeGen.Model;
using Yellicode.Core;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using System.ComponentModel.DataAnnotations;

namespace CodeGen.Modeler.Api.Model
{
    /// <summary>
    /// A simple file command
    /// </summary>
    public class FileCommand
    {
        public string Path { get; set; }
    }

    public class DocumentReferenceCommand : FileCommand
    {
        public DocumentLocationKind Location { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// The result of a file command execution.
    /// </summary>
    public class FileCommandResult : ApiResult
    {
        public ICollection<DocumentReferenceInfo> BadReferences { get; set; }
        public string DocumentName { get; set; }
        public string FileName { get; set; }
        public bool HasDocument { get; set; }
        public bool IsDirty { get; set; }
    }
}
