/*
 * Turns HTTP requests into edits of the current document: creating elements, generalizations,
 * interface realizations and associations, and also deleting, re-owning, reordering, updating a
 * property and proposing a unique name. Most actions resolve ids to visible elements of the
 * expected interface type and answer 404 when a lookup fails. They then either call an
 * ElementService operation directly or build a command through CommandFactory and run it with the
 * base class's ExecuteCommand. An id equal to DisplayValueConstants.IGNORE_VALUE, which
 * TypeInfoBuilder gives its divider and placeholder entries, short-circuits into a cancelled but
 * successful result.
 */
using CodeGen.Modeler.Api.Model.Extensions;
using CodeGen.Modeler.Api.Model;
using CodeGen.Modeler.Services;
using CodeGen.Model;
using Microsoft.AspNetCore.Mvc;
using System;

namespace CodeGen.Modeler.Api.Controllers
{
    [Route("api/[controller]")]
    public class ElementController : ControllerBase
    {
        private readonly DocumentService _documentService;
        private readonly ElementService _elementService;

        public ElementController(DocumentService documentService, ElementService elementService)
        {
            _documentService = documentService ?? throw new ArgumentNullException(nameof(documentService));
            _elementService = elementService ?? throw new ArgumentNullException(nameof(elementService));
        }

        [HttpPost("")]
        public IActionResult CreateElement([FromBody]CreateElementCommand command)
        {
            var document = _documentService.GetCurrentDocument();
            // An OwnerId that finds no visible element leaves owner null, exactly as if none were
            // given, and the element service receives that null.
            var owner = command.OwnerId != null 
                ? document.GetElementIfVisible<IElement>(command.OwnerId)
                : null;
            // ToCmlModelKind converts the API enum and throws ArgumentOutOfRangeException for any
            // value other than Model and Profiles.
            var result = CommandResultBuilder.Build(_elementService.CreateElement(document, owner, command.ElementType, command.ModelKind.ToCmlModelKind(), command.ElementName, command.Visibility));
            return Ok(result);
        }

        [HttpPost("generalization/{ownerId}/{generalId}")]
        public IActionResult CreateGeneralization(string ownerId, string generalId)
        {
            // Receiving the ignore marker cancels the request before the document is even read.
            if(generalId == DisplayValueConstants.IGNORE_VALUE)
            {
                return CancelCommand();
            }
            var document = _documentService.GetCurrentDocument();
            var owner = document.GetElementIfVisible<IClassifier>(ownerId);
            var general = document.GetElementIfVisible<IClassifier>(generalId);
            if (owner == null || general == null)
            {
                return NotFound();
            }
            // The service gets the already resolved classifiers, and its result is mapped by
            // CommandResultBuilder into the API's CommandResult.
            var result = CommandResultBuilder.Build(_elementService.CreateGeneralization(document, owner, general));
            return Ok(result);
        }

        [HttpPost("interface-realization/{ownerId}/{contractId}")]
        public IActionResult CreateInterfaceRealization(string ownerId, string contractId)
        {
            if (contractId == DisplayValueConstants.IGNORE_VALUE)
            {
                return CancelCommand();
            }
            var document = _documentService.GetCurrentDocument();
            // The owner is looked up as an IBehavioredClassifier and the contract as an
            // IInterface, a narrower pair than the two classifiers used for generalization.
            var owner = document.GetElementIfVisible<IBehavioredClassifier>(ownerId);
            var contract = document.GetElementIfVisible<IInterface>(contractId);
            if (owner == null || contract == null)
            {
                return NotFound();
            }
            var result = CommandResultBuilder.Build(_elementService.CreateInterfaceRealization(document, owner, contract));
            return Ok(result);
        }

        [HttpPost("association/{clientId}/{supplierId}")]
        public IActionResult CreateAssociation(string clientId, string supplierId)
        {
            if (supplierId == DisplayValueConstants.IGNORE_VALUE)
            {
                return CancelCommand();
            }
            var document = _documentService.GetCurrentDocument();
            var client = document.GetElementIfVisible<IType>(clientId);
            var supplier = document.GetElementIfVisible<IType>(supplierId);
            if (client == null || supplier == null)
            {
                return NotFound();
            }
            var result = CommandResultBuilder.Build(_elementService.CreateAssociation(document, client, supplier));
            return Ok(result);
        }

        [HttpPost("association/property/{propertyId}")]
        public IActionResult CreateAssociationFromProperty(string propertyId)
        {
            var document = _documentService.GetCurrentDocument();
            // The service builds the association from this one property, which must be visible.
            var prop = document.GetElementIfVisible<IProperty>(propertyId);
            if (prop == null)
            {
                return NotFound();
            }
            var result = CommandResultBuilder.Build(_elementService.CreateAssociationFromProperty(document, prop));
            return Ok(result);
        }

        [HttpDelete("{elementId}")]
        public IActionResult DeleteElement(string elementId)
        {
            var document = _documentService.GetCurrentDocument();
            // Any visible element can be passed to deletion, and the service's result is mapped
            // the same way as for creation.
            var element = document.GetElementIfVisible<IElement>(elementId);
            if (element == null)
            {
                return NotFound();
            }
            var result = CommandResultBuilder.Build(_elementService.DeleteElement(document, element));
            return Ok(result);
        }

        [HttpPost("{elementId}/owner/{ownerId?}")]
        public IActionResult UpdateOwner(string elementId, string ownerId = null)
        {
            var document = _documentService.GetCurrentDocument();
            var element = document.GetElementIfVisible<IElement>(elementId);
            if (element == null)
            {
                return NotFound();
            }

            // If the owner id is null, set the model as the element's owner...
            var owner = ownerId != null ? document.GetElementIfVisible<IElement>(ownerId) : document.GetModel();
            // A missing owner answers 400 with a message, unlike the 404 given for a missing
            // element.
            if(owner == null)
            {
                return BadRequest($"Owner with id {ownerId} could not be found.");
            }
            var command = CommandFactory.CreateUpdateOwnerCommand(document, element, owner);
            return ExecuteCommand(_elementService, command);
        }

        [HttpPost("{elementId}/order/{afterElementId?}")]
        public IActionResult UpdateOrder(string elementId, string afterElementId = null)
        {
            var document = _documentService.GetCurrentDocument();
            var element = document.GetElementIfVisible<IOrderedElement>(elementId);
            if (element == null)
            {
                return NotFound();
            }
            // A null afterElement reaches the service only when no afterElementId was supplied. A
            // supplied id that finds nothing answers 404 instead.
            IOrderedElement afterElement;
            if (afterElementId != null)
            {
                afterElement = document.GetElementIfVisible<IOrderedElement>(afterElementId);
                if (afterElement == null)
                {
                    return NotFound();
                }
            } else
            {
                afterElement = null;
            }
            var result = CommandResultBuilder.Build(_elementService.UpdateOrder(document, element, afterElement));
            return Ok(result);
        }

        [HttpPost("{elementId}/property")]
        public IActionResult UpdateProperty(string elementId, [FromBody]PropertyUpdate update)
        {
            // Only string values are compared with the ignore marker, ordinally and
            // case-sensitively. Values of any other type, including null, always go on to the
            // update.
            if(update.Value is string && string.Equals(Convert.ToString(update.Value), DisplayValueConstants.IGNORE_VALUE, StringComparison.Ordinal))
            {
                return CancelCommand();
            }
            var document = _documentService.GetCurrentDocument();
            var element = document.GetElementIfVisible<IElement>(elementId);
            if (element == null)
            {
                return NotFound();
            }
            var command = CommandFactory.CreateUpdateElementCommand(document, element, update);
            return ExecuteCommand(_elementService, command);
        }

        /// <summary>
        /// Creates a unique and valid naming using the given parameters.
        /// </summary>
        [HttpPost("elementname")]
        public IActionResult CreateElementName([FromBody]CreateElementCommand command)
        {
            // Packages are always named with a null owner, whatever OwnerId holds. For other
            // types, an OwnerId that finds no visible element also gives null.
            var owner = command.ElementType != ElementType.Package && command.OwnerId != null
                ? _documentService.GetCurrentDocument().GetElementIfVisible<IElement>(command.OwnerId)
                : null;
            var elementName = UniqueName.CreateNew(owner, command.ElementType);
            // The name is wrapped as a valid CommandResult<string> directly, with no
            // CommandResultBuilder and no change to the document.
            return Ok(CommandResult<string>.Valid(elementName));
        }
    }
}
