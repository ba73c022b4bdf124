/*
 * Holds one serialized document: its Id, creator, model type name and version, the main model, a
 * separate profiles model, and references to other documents.
 */
using System;
using System.Collections.Generic;

namespace CodeGen.Model.Serializable
{
    public class DocumentData : IDocumentData
    {
        public string Creator { get; set; }

        public string Id { get; set; }

        public IModelData Model { get; set; }

        public string ModelTypeName { get; set; }

        public string ModelTypeVersion { get; set; }

        /// <summary>
        /// Profiles uses the same IModelData shape as Model, but it is held apart from it.
        /// </summary>
        public IModelData Profiles { get; set; }

        /// <summary>
        /// The collection of references to other documents.
        /// </summary>
        public ICollection<IDocumentReferenceData> References { get; set; }
    }
}
