/*
 * Serves the package trees of the current document, one for the model and one for profiles, each
 * built by TreeNodeBuilder.Build with 1 as its second argument. Both actions answer 404 when no
 * document is open or when a supplied id finds no visible package of that kind.
 */
using CodeGen.Modeler.Api.Model;
using CodeGen.Modeler.Services;
using CodeGen.Model;
using Microsoft.AspNetCore.Mvc;
using System;

namespace CodeGen.Modeler.Api.Controllers
{
    [Route("api/[controller]")]
    public class DocumentExplorerController : Controller
    {
        private readonly DocumentService _documentService;

        public DocumentExplorerController(DocumentService documentService)
        {
            _documentService = documentService ?? throw new ArgumentNullException(nameof(documentService));
        }

        [HttpGet("model/tree/{elementId?}")]
        public IActionResult GetModelTree(string elementId = null)
        {
            var document = _documentService.GetCurrentDocument();
            if (document == null)
            {
                return NotFound();
            }
            var element = document.GetModelPackageIfVisible(elementId);
            // When no id is given, a null element is passed on to TreeNodeBuilder. Only a supplied
            // id that finds nothing yields 404.
            if (element == null && elementId != null)
            {
                return NotFound();
            }
            var treeNodes = TreeNodeBuilder.Build(element, 1);
            return Ok(treeNodes);
        }

        [HttpGet("profile/tree/{elementId?}")]
        public IActionResult GetProfileTree(string elementId = null)
        {
            var document = _documentService.GetCurrentDocument();
            if (document == null)
            {
                return NotFound();
            }
            var element = document.GetProfilePackageIfVisible(elementId);
            if (element == null && elementId != null)
            {
                return NotFound();
            }
            var treeNodes = TreeNodeBuilder.Build(element, 1);
            return Ok(treeNodes);
        }
    }
}
