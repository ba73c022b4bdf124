using CodeGen.Model;
using CodeGen.Modeler.Api.Model;
using CodeGen.Modeler.Services;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Newtonsoft.Json;
using System;
using System.Linq;

namespace CodeGen.Modeler.Api.Controllers
{
    /// <summary>
    /// A controller for getting information about all available types, that are related to classes or interfaces.
    /// This is used to set generalizations or realizations. 
    /// </summary>
    [Route("api/[controller]")]
    public class TypeInfoController : Controller
    {
        private readonly DocumentService _documentService;

        public TypeInfoController(DocumentService documentService)
        {
            if (documentService == null)
                throw new ArgumentNullException("documentService");

            _documentService = documentService;
        }
        [HttpGet("{elementId}/{elementType?}")]
        public IActionResult Index(string elementId, ElementType? elementType)
        {
            var currentDocument = this._documentService.GetCurrentDocument();
            if (currentDocument == null)
                return NotFound(); // no document

            // A null result means elementId is unknown. An empty list is still answered with 200.
            var visibleElements = currentDocument.GetTypesVisibleTo<IType>(elementId);
            if (visibleElements == null)
                return NotFound(); // no element with the specified id

            var typeInfoList = TypeInfoBuilder.BuildTypeInfoList(visibleElements);
            return Ok(typeInfoList);
        }
        /// <summary>
        /// Gets info about all visible types, that can be an end of an association.
        /// Primitive types (as defined by CML) are not included.
        /// </summary>
        /// <param name="elementId"></param>
        /// <returns></returns>
        [HttpGet("association-end-options/{elementId}")]
        public IActionResult AssociationEndOptions(string elementId)
        {
            var currentDocument = this._documentService.GetCurrentDocument();
            if (currentDocument == null)
                return NotFound(); // no document

            var visibleElements = currentDocument.GetTypesVisibleTo<IType>(elementId);
            if (visibleElements == null)
                return NotFound(); // no element with the specified id

            // Same list as Index, but without primitive types.
            var typeInfoList = TypeInfoBuilder.BuildTypeInfoList(visibleElements, predicate: type => !type.IsPrimitiveType());
            return Ok(typeInfoList);
        }

        /// <summary>
        /// Gets info about classes that the specified classifier can generalize.
        /// </summary>
        /// <param name="elementId"></param>
        /// <returns></returns>
        [HttpGet("general-options/{elementId}/{currentGeneralId}")]
        public IActionResult GeneralOptions(string elementId, string currentGeneralId)
        {
            var currentDocument = this._documentService.GetCurrentDocument();
            if (currentDocument == null)
                return NotFound(); // no document

            // The edited classifier must itself be visible; otherwise the request answers 404.
            var classifier = currentDocument.GetElementIfVisible<IClassifier>(elementId);
            if (classifier == null)
                return NotFound(); // no element with the specified id

            var visibleElements = currentDocument.GetTypesVisibleTo<IClassifier>(classifier);

            // Keeps only types of the same element type, other than the classifier itself, that do
            // not already specialize it. Types the classifier already generalizes are excluded
            // too, except currentGeneralId. This keeps the present choice selectable: if A already
            // has B as its general, B stays listed while A is edited.
            var typeInfoList = TypeInfoBuilder.BuildTypeInfoList(visibleElements, predicate: type =>
                type.ElementType == classifier.ElementType && // must match element type
                type.Id != elementId && // do not select itself
                !type.HasVisibleGeneral(classifier) && // do not select generalizations
                (type.Id == currentGeneralId || !classifier.HasVisibleGeneral(type)) // do not select if there is an indirect generalization loop                
                );
            return Ok(typeInfoList);
        }

        /// <summary>
        /// Gets info about interfaces that the specified class can realize.
        /// </summary>
        /// <param name="elementId"></param>
        /// <returns></returns>
        [HttpGet("contract-options/{elementId}/{currentContractId}")]
        public IActionResult ContractOptions(string elementId, string currentContractId)
        {
            var currentDocument = this._documentService.GetCurrentDocument();
            if (currentDocument == null)
                return NotFound(); // no document

            var behavioredClassifier = currentDocument.GetElementIfVisible<IBehavioredClassifier>(elementId);
            if (behavioredClassifier == null)
                return NotFound(); // no element with the specified id

            // Only interfaces visible to the classifier are candidates.
            var visibleElements = currentDocument.GetTypesVisibleTo<IInterface>(behavioredClassifier);

            // do not select itself
            // do not select realizations
            var typeInfoList = TypeInfoBuilder.BuildTypeInfoList(visibleElements, predicate: iface => iface.ElementType == ElementType.Interface  && 
                iface.Id != elementId && 
                (iface.Id == currentContractId || !behavioredClassifier.RealizesInterface(iface)));                
            return Ok(typeInfoList);
        }

        /// <summary>
        /// Gets info about types that can be used as the basetype for an enumeration.
        /// </summary>
        /// <param name="elementId"></param>
        /// <returns></returns>
        [HttpGet("enum-basetype-options/{elementId}")]
        public IActionResult EnumBaseTypeOptions(string elementId)
        {
            var currentDocument = this._documentService.GetCurrentDocument();
            if (currentDocument == null)
                return NotFound(); // no document

            // Only primitives are candidates for an enumeration base type.
            var visibleElements = currentDocument.GetPrimitivesVisibleTo(elementId);

            // do not select Boolean
            var typeInfoList = TypeInfoBuilder.BuildTypeInfoList(visibleElements.Where(t => t.Id != Primitives.PRIMITIVE_BOOLEAN_ID));
            return Ok(typeInfoList);
        }
    }
}
