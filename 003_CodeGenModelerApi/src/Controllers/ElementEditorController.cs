/*
 * Returns an editor description for one element of the current document. It resolves the id to a
 * visible element, asks ElementEditorBuilderFactory for a builder for it, and returns what the
 * builder builds. It answers 404 when there is no document, no visible element or no builder.
 */
using CodeGen.Modeler.Api.Model;
using CodeGen.Modeler.Services;
using CodeGen.Model;
using Microsoft.AspNetCore.Mvc;
using System;

namespace CodeGen.Modeler.Api.Controllers
{
    [Route("api/[controller]")]
    public class ElementEditorController : Controller
    {
        private readonly DocumentService _documentService;

        public ElementEditorController(DocumentService documentService)
        {
            _documentService = documentService ?? throw new ArgumentNullException(nameof(documentService));
        }

        [HttpGet("{elementId}")]
        public IActionResult Get(string elementId)
        {
            var document = _documentService.GetCurrentDocument();
            if(document == null)
            {
                return NotFound();
            }
            var element = document.GetElementIfVisible<IElement>(elementId);
            if (element == null)
            {
                return NotFound();
            }
            IElementEditorBuilder builder = ElementEditorBuilderFactory.Create(document, element);
            // A null builder means the factory offers no editor for this element, and that is
            // reported like a missing element.
            if (builder == null)
            {
                return NotFound();
            }
            var editor = builder.Build();
            return Ok(editor);
        }
    }
}
