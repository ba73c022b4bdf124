using CodeGen.Model;
using CodeGen.Model.Serializable;
using CodeGen.Model.Serialization;
using CodeGen.Modeler.Npm;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CodeGen.Modeler.Data
{
    /// <summary>
    /// Reads and writes .ymn model documents as JSON and loads every document they reference.
    /// </summary>
    public class JsonModelStore : IModelStore
    {
        private const string EXTENSION = ".ymn";

        public IDocument GetDocumentInternal(string fullFileName, bool isReference)
        {
            // Load model data.
            var documentData = LoadDocumentDataFromFile(fullFileName);

            // Now recursively load all referenced documents (recursion is required because referenced models can reference their own child models).
            var referencedDocumentsLoader = new ReferencedDocumentsLoader(this, fullFileName);
            // References are loaded before conversion so that each reference already carries its
            // Document and Status when the model is built.
            referencedDocumentsLoader.LoadAll(documentData);

            // Convert the serializable data into model objects.
            var converter = new DataToModelConverter();
            // Parent references are set only for the main document. Referenced documents are
            // converted without them.
            var setParentReferences = !isReference;
            return converter.Convert(documentData, Path.GetDirectoryName(fullFileName), setParentReferences);
        }

        public IDocument GetDocument(string fullFileName)
        {
            return GetDocumentInternal(fullFileName, false);
        }

        public IDocument GetReferencedDocument(string fullFileName)
        {
            return GetDocumentInternal(fullFileName, true);
        }

        public void SaveDocument(IDocument document, string fileName)
        {
            if (fileName == null) throw new ArgumentNullException(nameof(fileName));

            fileName = fileName.Trim();
            // The check is case-sensitive: "model.YMN" is saved as "model.YMN.ymn".
            if(!fileName.EndsWith(EXTENSION))
            {
                fileName += EXTENSION;
            }

            var file = new FileInfo(fileName);
            // Directory is null only for a root path. Missing folders are created so that
            // CreateText does not fail.
            if(file.Directory != null && !file.Directory.Exists)
            {
                file.Directory.Create();
            }

            // CreateText overwrites an existing file.
            using (var fileWriter = file.CreateText())
            {
                document.Save(fileWriter, file.DirectoryName);
            }
        }

        internal IDocumentData LoadDocumentDataFromFile(string fullFileName)
        {
            // Trimmed before use. Null throws, while a blank or invalid path ends as a
            // DocumentLoadException below.
            fullFileName = fullFileName?.Trim() ?? throw new ArgumentNullException(nameof(fullFileName));

            // Create and load a FileInfo.
            FileInfo fileInfo = null;
            bool exists;
            try
            {
                fileInfo = new FileInfo(fullFileName);
                exists = fileInfo.Exists;
            }
            catch (ArgumentException)
            {
                // The FileInfo constructor rejects some malformed paths with ArgumentException.
                // Here that counts as "does not exist" so callers get one error kind.
                exists = false;
            }

            if (!exists || fileInfo == null)
            {
                throw new DocumentLoadException($"Could not open file '{fullFileName}'. Make sure that the file exists.");
            }

            // Read the model file data.
            IDocumentData documentData;
            StreamReader fileReader = null;
            try
            {
                // Open the file.
                fileReader = fileInfo.OpenText();
                documentData = Serializer.DeSerialize(fileReader);
            }
            catch (Newtonsoft.Json.JsonReaderException)
            {
                throw new DocumentLoadException($"Could not open file '{fullFileName}'. The file does not contain valid JSON data.");
            }
            finally
            {
                // The reader is disposed in finally, so the file is released even when parsing
                // fails.
                fileReader?.Dispose();
            }

            // Null data, as produced by an empty file, fails here too.
            if (!ValidateDocumentData(documentData))
            {
                throw new DocumentLoadException($"Could not open file '{fullFileName}'. The model is invalid.");
            }

            return documentData;
        }

        /// <summary>
        /// Only the metadata is checked. The model content is not validated.
        /// </summary>
        private static bool ValidateDocumentData(IDocumentData documentData)
        {
            if (documentData == null) return false;

            // Simple metadata validation.
            if (string.IsNullOrWhiteSpace(documentData.Id)
                || string.IsNullOrWhiteSpace(documentData.ModelTypeName)
                || string.IsNullOrWhiteSpace(documentData.ModelTypeVersion))
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Loads the reference graph of one main document. Files are tracked by lowercased full name,
    /// so paths differing only in case count as one file.
    /// </summary>
    internal class ReferencedDocumentsLoader
    {
        private readonly JsonModelStore _modelStore;
        private readonly string _fullMainDocumentFileName;
        /// <summary>
        /// Npm references are always resolved from the main document's directory, at any depth.
        /// </summary>
        private readonly string _documentBaseDirectory;
        private readonly List<string> _loadedFileNames = new List<string>();

        public ReferencedDocumentsLoader(JsonModelStore modelStore, string fullDocumentFileName)
        {
            _modelStore = modelStore ?? throw new ArgumentNullException(nameof(modelStore));
            _fullMainDocumentFileName = fullDocumentFileName ?? throw new ArgumentNullException(nameof(fullDocumentFileName));
            _documentBaseDirectory = Path.GetDirectoryName(fullDocumentFileName);
        }

        public void LoadAll(IDocumentData documentData)
        {
            // The main file is registered first, so a reference back to it is reported as
            // Duplicate instead of being loaded again.
            _loadedFileNames.Add(_fullMainDocumentFileName.ToLowerInvariant());
            LoadReferencedDocumentsRecursive(documentData, _fullMainDocumentFileName);
            // Cleared so that a later LoadAll starts with an empty set.
            _loadedFileNames.Clear();
        }

        private void LoadReferencedDocumentsRecursive(IDocumentData documentData, string fullReferringFileName)
        {
            if (documentData.References == null || documentData.References.Count == 0) return;

            var referringBaseDirectory = Path.GetDirectoryName(fullReferringFileName);
            // References with a blank Path are skipped and keep the status they had.
            var documentReferences = documentData.References.Where(r => !string.IsNullOrWhiteSpace(r.Path));           
            foreach (var reference in documentReferences)
            {
                try
                {                  
                    // Only the two reference exception types are turned into a LoadFailed status.
                    // Others, such as an unknown location, propagate out of LoadAll.
                    var referencedDocumentData = LoadReferencedDocumentRecursive(reference, referringBaseDirectory);

                    // Regardless of the status, add the document because it could be useful to diagnose problems with the reference.                    
                    reference.Document = referencedDocumentData;

                    // Null means the file was already loaded in this traversal. This covers a
                    // cycle, and also a second reference to a shared file, such as A→B, A→C, C→B.
                    if (referencedDocumentData == null)
                    {
                        // This indicates a circular reference; no need to add the document.
                        reference.Status = DocumentReferenceStatus.Duplicate;
                    }
                    else
                    {
                        reference.Status = DocumentReferenceStatus.Loaded;
                    }
                }
                catch (NpmDocumentReferenceException x)
                {
                    reference.Status = DocumentReferenceStatus.LoadFailed;
                    reference.StatusMessage = x.Message;   // The exceptions generated by the resolver all have nicely formatted messages.
                }
                catch (DocumentLoadException x)
                {
                    reference.Status = DocumentReferenceStatus.LoadFailed;
                    reference.StatusMessage = x.Message;
                }
            }
        }

        private IDocumentData LoadReferencedDocumentRecursive(IDocumentReferenceData referenceData, string referringBaseDirectory)
        {
            // Find the full path of the file we need to load.
            string fullReferencedFileName;
            switch(referenceData.Location)
            {
                case DocumentLocationKind.Local:                    
                    // Local paths are resolved against the referring file's directory, so a nested
                    // document's references are relative to that document.
                    fullReferencedFileName = NodeJsPath.ResolvePath(referringBaseDirectory, referenceData.Path);
                    break;
                case DocumentLocationKind.Npm:
                    // Name is preferred over Path when both are set.
                    fullReferencedFileName = NpmDocumentReferenceResolver.GetFullReferenceFileName(_documentBaseDirectory, referenceData.Name ?? referenceData.Path);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // An unresolvable local path becomes a load failure for this reference, not an
            // exception out of the loader.
            if (fullReferencedFileName == null)
            {
                throw new DocumentLoadException($"Opening referenced file '{referenceData.Path}' failed. The file name could not be resolved.");
            }

            // Checked before loading, so a cycle ends here instead of recursing forever.
            if (_loadedFileNames.Contains(fullReferencedFileName.ToLowerInvariant()))
            {
                // This is a circular reference. Simply return null and let the caller decide if the fact that this is a circular
                // reference must be signaled to the model user.
                return null;
            }

            // Load the referenced model file using the JSON model store.
            var referencedDocumentData = _modelStore.LoadDocumentDataFromFile(fullReferencedFileName);
            // The file is recorded only after it loads. If loading throws, another reference to
            // the same file tries again and fails again.
            _loadedFileNames.Add(fullReferencedFileName.ToLowerInvariant());

            // Now load references recursively in the loaded document.
            LoadReferencedDocumentsRecursive(referencedDocumentData, fullReferencedFileName);

            // At this point, all child documents have a loaded status, or are in error because of deeper errors. If they are in error, generate this error again
            // to allow the owner to identify where the problem is. Otherwise, just return the loaded document.
            var referenceError = referencedDocumentData.References?.FirstOrDefault(r => r.Status == DocumentReferenceStatus.LoadFailed);
            // Only the first failed child is reported, and Duplicate children count as loaded.
            // With A→B→C and C missing, B's reference to C fails, then A's reference to B fails
            // with "Child reference error: Could not open file …", and B's data is discarded.
            if (referenceError == null)
            {
                return referencedDocumentData;
            }
            throw new DocumentLoadException($"Opening referenced file '{referenceData.Path}' failed. Child reference error: {referenceError.StatusMessage}.");
        }
    }
}
