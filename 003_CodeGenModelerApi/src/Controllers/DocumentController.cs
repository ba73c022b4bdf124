/*
 * Handles the current document's lifecycle over HTTP: reading its info, creating, opening, closing
 * and saving it, and adding or removing references. Each action calls DocumentService and maps the
 * returned DocumentCommandResult to a FileCommandResult through CreateCommandResult. The response
 * is 200 OK with that result even when IsSuccess is false. Paths arrive URL-encoded in the request
 * body and are decoded before they reach the service. Only Save catches an exception, and it turns
 * an IOException into a failed result that is still dirty.
 */
using CodeGen.Modeler.Api.Model;
using CodeGen.Modeler.Services;
using CodeGen.Model;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Linq;
using System.IO;

namespace CodeGen.Modeler.Api.Controllers
{
    [Route("api/[controller]")]
    public class DocumentController : ControllerBase
    {
        private readonly DocumentService _documentService;

        public DocumentController(DocumentService documentService)
        {
            _documentService = documentService ?? throw new ArgumentNullException(nameof(documentService));
        }

        [HttpGet("")]
        public IActionResult Get()
        {
            var result = CreateCommandResult(_documentService.GetCurrentDocumentInfo());
            return Ok(result);
        }

        [HttpPost("{name}")]
        public IActionResult Create(string name)
        {
            var result = CreateCommandResult(_documentService.CreateDocument(name));
            return Ok(result);
        }

        [HttpPost("open")]
        public IActionResult Open([FromBody]FileCommand command)
        {
            var result = CreateCommandResult(_documentService.OpenDocument(DecodePath(command)));
            return Ok(result);
        }

        [HttpPost("close")]
        public IActionResult Close()
        {
            var result = CreateCommandResult(_documentService.CloseCurrentDocument());
            return Ok(result);
        }

        [HttpPost("save")]
        public IActionResult Save([FromBody]FileCommand command)
        {
            FileCommandResult result;
            // The path is decoded before the try so that the catch block can report it as
            // FileName.
            var path = DecodePath(command);
            try
            {
                result = CreateCommandResult(_documentService.SaveCurrentDocument(path));
            }
            catch (IOException ex)
            {
                // IsDirty is true because nothing was written, and HasDocument and DocumentName
                // are left unset here.
                result = new FileCommandResult()
                {
                    IsSuccess = false,
                    Message = $"The model could not be saved: {ex.Message}.",
                    IsDirty = true,
                    FileName = path
                };
            }
            return Ok(result);
        }

        [HttpPost("reference")]
        public IActionResult AddReference([FromBody]DocumentReferenceCommand command)
        {
            var result = CreateCommandResult(_documentService.AddReference(command.Location, DecodePath(command)));
            return Ok(result);
        }

        [HttpDelete("reference")]
        public IActionResult DeleteReference([FromBody]DocumentReferenceCommand command)
        {
            var result = CreateCommandResult(_documentService.DeleteDocumentReference(command.Location, DecodePath(command)));
            return Ok(result);
        }

        private static FileCommandResult CreateCommandResult(DocumentCommandResult serviceResult)
        {
            // On success the document info is mapped by the overload below, and on failure only
            // the message is kept. BadReferences are copied in either case, so a failed result can
            // still carry them.
            var result = serviceResult.IsSuccess
                ? CreateCommandResult(serviceResult.DocumentInfo)
                : new FileCommandResult()
                {
                    IsSuccess = false,
                    Message = serviceResult.Message
                };
            // The null-conditional makes a null list compare as false, so BadReferences stays
            // unset unless there is at least one entry.
            if(serviceResult.BadReferences?.Count > 0)
            {
                result.BadReferences = serviceResult.BadReferences.Select(r => new DocumentReferenceInfo(r)).ToList();
            }
            return result;
        }

        private static string DecodePath(FileCommand command)
        {
            // For example "C%3A%5Cm%5Ca.cml" becomes "C:\m\a.cml", and a plus sign decodes to a
            // space.
            return System.Net.WebUtility.UrlDecode(command.Path);
        }

        private static FileCommandResult CreateCommandResult(DocumentInfo documentInfo)
        {
            // A null info means no document is open, and that still counts as success with
            // HasDocument false.
            if (documentInfo == null)
            {
                return new FileCommandResult() { IsSuccess = true, HasDocument = false };
            }
            // HasDocument follows the Document itself. DocumentName strips the folder and
            // extension, so "/work/shop.cml" gives "shop", and a null FileName gives no name.
            return new FileCommandResult()
            {
                IsSuccess = true,
                HasDocument = documentInfo.Document != null,
                DocumentName = documentInfo.FileName != null ? Path.GetFileNameWithoutExtension(documentInfo.FileName) : null,
                IsDirty = documentInfo.IsDirty,
                FileName = documentInfo.FileName
            };
        }
    }
}
