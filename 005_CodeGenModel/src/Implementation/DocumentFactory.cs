/*
 * Builds documents in two ways: from serialized document data through DataToModelConverter, or
 * around an existing in-memory model together with a fresh per-document index. It also creates
 * document references that carry only a location and a path.
 */
using CodeGen.Model.Serializable;
using System;

namespace CodeGen.Model
{
    public class DocumentFactory
    {      
        public static IDocument Create(IDocumentData documentData, string baseDirectory, string creator)
        {
            if (documentData == null)            throw new ArgumentNullException(nameof(documentData));

            var converter = new DataToModelConverter();
            var document = converter.Convert(documentData, baseDirectory, true);
            document.Creator = creator;
            return document;
        }

        /// <summary>
        /// The shared ElementIndex is cleared before this document is registered, so documents
        /// registered earlier can no longer be found by id.
        /// </summary>
        public static IDocument Create(IModel model, string creator)
        {
            // Create a new document index.
            var documentElementIndex = new DocumentElementIndex();
            documentElementIndex.AddModel(model);

            var document = new Document(documentElementIndex)
            {
                Model = model,
                Creator = creator,
            };

            ElementIndex.Instance.Clear();
            ElementIndex.Instance.AddDocumentIndex(document, documentElementIndex);
            return document;
        }
    
        /// <summary>
        /// The new reference has no Document and the default status until it is loaded elsewhere.
        /// </summary>
        public static IDocumentReference CreateDocumentReference(DocumentLocationKind location, string path)
        {
            return new DocumentReference()
            {
                Location = location,
                Path = path
            };
        }
    }
}
