/*
 * Returns a short summary of one named element in the current document, made of its id, name and
 * element type. It answers 404 when no document is open or the id finds no visible named element.
 */
using CodeGen.Modeler.Api.Model;
using CodeGen.Modeler.Services;
using CodeGen.Model;
using Microsoft.AspNetCore.Mvc;
using System;

namespace CodeGen.Modeler.Api.Controllers
{
    [Route("api/[controller]")]
    public class ElementInfoController : Controller
    {
        private readonly DocumentService _documentService;

        public ElementInfoController(DocumentService documentService)
        {
            _documentService = documentService ?? throw new ArgumentNullException(nameof(documentService));
        }

        [HttpGet("{elementId}")]
        public IActionResult Get(string elementId)
        {
            var document = _documentService.GetCurrentDocument();
            if (document == null)
            {
                return NotFound();
            }
            // INamedElement is requested because the summary includes Name.
            var element = document.GetElementIfVisible<INamedElement>(elementId);
            if (element == null)
            {
                return NotFound();
            }
            var result = new ElementInfo()
            {
                ElementId = element.Id,
                Name = element.Name,
                ElementType = element.ElementType
            };
            return Ok(result);
        }
    }
}
