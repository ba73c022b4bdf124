using System;
using System.Collections.Generic;

namespace CodeGen.Model.Serializable
{
    /// <summary>
    /// Creates document data with references.
    /// </summary>
    public class TestDocumentBuilder
    {
        /// <summary>
        /// Profiles are built before the model and handed to TestModelBuilder. The same instance is
        /// then stored on the document, so the model and the document share one profile tree.
        /// </summary>
        public static IDocumentData BuildDocument()
        {
            DocumentData document = new DocumentData { Id = "iYJ55ESABkO1xtmnodGSXw" };

            // Add refs
            AddDocumentReferences(document);

            // Create the profile model.
            IModelData profiles = TestProfileBuilder.BuildProfiles();

            // Create a test main model.
            document.Model = TestModelBuilder.BuildModel(profiles);

            // Add Profiles
            document.Profiles = profiles;

            return document;
        }

        private static void AddDocumentReferences(DocumentData document)
        {
            document.References = new List<IDocumentReferenceData>();
            document.References.Add(new DocumentReferenceData { Location = DocumentLocationKind.Local, Path = "./csharp profile.ymn" });
        }
    }
}
