/*
 * Serves the current document's references over HTTP as info objects, keeping only those with
 * Loaded status. Each request reads the current document from the injected document service and
 * answers 404 when there is none.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using CodeGen.Modeler.Services;
using CodeGen.Model;
using CodeGen.Model.Command;
using CodeGen.Modeler.Api.Model;

namespace CodeGen.Modeler.Api.Controllers
{
    [Route("api/[controller]")]
    public class ReferenceInfoController : ControllerBase
    {
        private readonly DocumentService _documentService;

        public ReferenceInfoController(DocumentService documentService)
        {
            // Failing at construction lets the action use the service without a null check.
            if (documentService == null)
                throw new ArgumentNullException("documentService");

            _documentService = documentService;
        }
        public IActionResult Index()
        {
            
            var currentDocument = this._documentService.GetCurrentDocument();
            if (currentDocument == null)
                return NotFound(); // no document

            var resolvedReferences = currentDocument.References;
            // A null reference collection gives an empty list with status 200, not 404.
            var result = currentDocument.References == null ? new List<DocumentReferenceInfo>() : resolvedReferences.Where(r => 
                r.Status == DocumentReferenceStatus.Loaded).Select(r => new DocumentReferenceInfo(r)).ToList();
            return Ok(result);
        }
    }
}
