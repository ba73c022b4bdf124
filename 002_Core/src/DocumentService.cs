/*
 * Manages the single current document: creating, opening, saving and closing it, and adding or
 * deleting its references to other documents. Create, open and close each replace
 * _currentDocumentInfo and reset the shared CommandHandler, so undo/redo history and dirty
 * tracking restart from the new document; save marks the handler clean. Loading and saving go
 * through IModelStore, and a save also writes TypeScript typings next to the saved file. Reference
 * changes are applied straight to the document and are never pushed onto the handler's undo stack.
 */
using System;
using System.IO;
using System.Linq;
using CodeGen.Model;
using CodeGen.Model.Serializable;
using CodeGen.Modeler.Data;
using CodeGen.Modeler.Npm;

namespace CodeGen.Modeler.Services
{
    public class DocumentService
    {
        private readonly IModelStore _modelStore;
        private readonly string _creator;
        private DocumentInfo _currentDocumentInfo;
        /// <summary>
        /// The same handler instance is shared with ElementService, so resetting it here also drops
        /// the undo history of element edits.
        /// </summary>
        private readonly CommandHandler _commandHandler;        

        public DocumentService(CommandHandler commandHandler, IModelStore modelStore, string creator)
        {
            _commandHandler = commandHandler ?? throw new ArgumentNullException(nameof(commandHandler));
            _modelStore = modelStore ?? throw new ArgumentNullException(nameof(modelStore));
            // Only the handler and store are null-checked; the creator string is stamped onto
            // documents on save as given.
            _creator = creator;
        }

        public DocumentInfo GetCurrentDocumentInfo() => _currentDocumentInfo;
        /// <summary>
        /// Returns null before any create or open, and also after a close, because close stores an
        /// info whose Document is null.
        /// </summary>
        public IDocument GetCurrentDocument() => _currentDocumentInfo?.Document;

        [Obsolete("This method is for testing purpose only.")]
        public DocumentCommandResult CreateDocument(IDocumentData documentData, string fileName, bool markDirty = true)
        {
            // The folder of the target file is handed to the factory together with the data, so a
            // file name with no folder part yields a null directory.
            var directoryName = Path.GetDirectoryName(fileName);
            var document = DocumentFactory.Create(documentData, directoryName, _creator);
            // Passing markDirty to Reset keeps the handler's dirty state in line with the info's
            // IsDirty until the next save.
            _commandHandler.Reset(markDirty);
            _currentDocumentInfo = new DocumentInfo { Document = document, IsDirty = markDirty, FileName = fileName };
            return DocumentCommandResult.Success(DocumentActionKind.Create, _currentDocumentInfo);
        }

        public DocumentCommandResult CreateDocument(string name)
        {
            // A blank name falls back to the default, and any other name is trimmed, so "  Orders
            // " becomes "Orders".
            if (string.IsNullOrWhiteSpace(name)) name = @"Model 1";
            name = name.Trim();

            var model = ElementFactory.CreateModel(name);
            var document = DocumentFactory.Create(model, _creator);
            // Reset(true) makes a brand-new model count as dirty even before any command runs, so
            // it must be saved explicitly.
            _commandHandler.Reset(true);
            // No FileName is set, so Npm references cannot be added to this document until it has
            // been saved.
            _currentDocumentInfo = new DocumentInfo { Document = document, IsDirty = true };
            return DocumentCommandResult.Success(DocumentActionKind.Create, _currentDocumentInfo);
        }

        public DocumentCommandResult OpenDocument(string fileName)
        {
            try
            {
                // A DocumentLoadException is turned into a failed result below; the current
                // document is only replaced once loading succeeds.
                var document = _modelStore.GetDocument(fileName);
                _currentDocumentInfo = new DocumentInfo { Document = document, FileName = fileName, IsDirty = false };
                _commandHandler.Reset(false);
                // References that failed to load do not fail the open; they are handed back in
                // BadReferences for the caller to report.
                var badReferences = document.References.Where(r => r.Status == DocumentReferenceStatus.LoadFailed).ToList();
                return new DocumentCommandResult { Action = DocumentActionKind.Open, IsSuccess = true, DocumentInfo = _currentDocumentInfo, BadReferences = badReferences };
            }
            catch (DocumentLoadException ex)
            {
                return DocumentCommandResult.Failed(DocumentActionKind.Open, ex.Message);
            }
        }

        public DocumentCommandResult AddReference(DocumentLocationKind location, string path)
        {
            var documentInfo = GetCurrentDocumentInfo();
            var document = documentInfo?.Document;
            if (document == null)
            {
                // Every reference operation needs a current document; no exception is thrown when
                // it is missing.
                return DocumentCommandResult.Failed(DocumentActionKind.AddReference, "There is no current document.");
            }

            // Create the document reference with the correct location and path and store it in the LocalPath property.
            IDocumentReference newReference;
            try
            {
                // Npm resolution errors are turned into a failed result instead of being
                // propagated.
                newReference = CreateDocumentReference(location, path, documentInfo.FileName);
            }
            catch (NpmDocumentReferenceException ex)
            {
                return DocumentCommandResult.Failed(DocumentActionKind.AddReference, ex.Message);
            }
            // CreateDocumentReference reports a missing document file name for Npm references this
            // way, without throwing.
            if (newReference.Status == DocumentReferenceStatus.LoadFailed)
            {
                return DocumentCommandResult.Failed(DocumentActionKind.AddReference, newReference.StatusMessage);
            }

            // Check if there is a reference that already matches.
            var existingReference = document.FirstOrDefaultReference(location, newReference.Path);
            // Matching uses the reference's normalized Path and LocalPath rather than the raw path
            // argument.
            if (existingReference != null)
            {
                if (existingReference.Status == DocumentReferenceStatus.Loaded)
                {
                    // The reference exists. It's an error to add it twice.
                    return DocumentCommandResult.Failed(DocumentActionKind.AddReference, $"The current document already has a reference to '{path}'.");
                }
                else if (existingReference.Status == DocumentReferenceStatus.Deleted)
                {
                    // The reference exists but was marked for deletion. This can happen when undoing an 'Add reference' opertion.
                    // Remove the delete-marker and treat it as if the reference still exists. Note: don't add a command to the stack.
                    document.UndeleteDocumentReference(existingReference);
                    // Reviving a reference that was marked deleted returns early, before the
                    // self-reference check and before anything is loaded again.
                    return DocumentCommandResult.Success(DocumentActionKind.AddReference, _currentDocumentInfo);
                }
            }

            // The reference was not marked for deletion and did not already exist.
            if (newReference.Location == DocumentLocationKind.Local && documentInfo.FileName != null && string.Equals(documentInfo.FileName, path))
                return DocumentCommandResult.Failed(DocumentActionKind.AddReference, $"Document '{path}' cannot reference itself.");

            // The referenced document is loaded through LocalPath, which for Local equals Path and
            // for Npm is the resolved package file.
            try
            {
                var referencedDocument = _modelStore.GetReferencedDocument(newReference.LocalPath);
                newReference.Document = referencedDocument;
                newReference.SetStatus(DocumentReferenceStatus.Loaded, null);
                // The reference is only inserted once its document has loaded, so a failed load
                // leaves the document's reference list unchanged.
                document.InsertDocumentReference(newReference);
            }
            catch (DocumentLoadException ex)
            {
                newReference.SetStatus(DocumentReferenceStatus.LoadFailed, ex.Message);
                return DocumentCommandResult.Failed(DocumentActionKind.AddReference, ex.Message);
            }
            return DocumentCommandResult.Success(DocumentActionKind.AddReference, _currentDocumentInfo);
        }

        /// <summary>
        /// Builds a reference and fills in Name and LocalPath according to its location; Npm
        /// lookups are resolved relative to the current document's folder.
        /// </summary>
        private static IDocumentReference CreateDocumentReference(DocumentLocationKind location, string path, string currentDocumentFileName)
        {
            var reference = DocumentFactory.CreateDocumentReference(location, path);

            switch (reference.Location)
            {
                case DocumentLocationKind.Local:
                    reference.LocalPath = reference.Path;
                    // For example, a path like "models/Shared.model" gets the name "Shared".
                    reference.Name = Path.GetFileNameWithoutExtension(reference.Path);
                    break;
                case DocumentLocationKind.Npm:
                    // Find the full path to the referenced file.
                    if (string.IsNullOrWhiteSpace(currentDocumentFileName))
                    {
                        // The failure is recorded on the reference rather than thrown, and
                        // AddReference then reports it.
                        reference.SetStatus(DocumentReferenceStatus.LoadFailed, $"Cannot install NPM reference to '{reference.Path}'. The current document does not have a file name.");
                        break;
                    }
                    var basePath = Path.GetDirectoryName(currentDocumentFileName);
                    // This is null when the folder has no package.json, and the parser receives
                    // that null.
                    var basePackageJson = LoadPackageJsonIfExists(basePath);
                    var parsedPackageName = DependencyPathParser.ParsePackageName(reference.Path, basePackageJson);
                    reference.Name = parsedPackageName;
                    // The package name is parsed first, and then the full file name is resolved
                    // from the document's folder and that parsed name.
                    reference.LocalPath = NpmDocumentReferenceResolver.GetFullReferenceFileName(basePath, parsedPackageName);
                    break;
                default:
                    // Only Local and Npm are supported; any other location kind throws.
                    throw new ArgumentOutOfRangeException();
            }
            return reference;
        }

        public DocumentCommandResult DeleteDocumentReference(DocumentLocationKind location, string path)
        {
            var documentInfo = GetCurrentDocumentInfo();
            var document = documentInfo?.Document;
            if (document == null)
            {
                return DocumentCommandResult.Failed(DocumentActionKind.DeleteReference, "There is no current document.");
            }

            // Paths match here without regard to case, whereas AddReference looks references up
            // through FirstOrDefaultReference.
            var existingReference = document.References?.FirstOrDefault(r => r.Location == location && string.Equals(r.Path, path, StringComparison.OrdinalIgnoreCase));
            // A reference with no loaded Document, such as one that failed to load, counts as not
            // found and cannot be deleted here.
            if (existingReference?.Document == null)
            {
                return DocumentCommandResult.Failed(DocumentActionKind.DeleteReference, "The reference could not be found.");
            }

            document.DeleteDocumentReference(existingReference);
            return DocumentCommandResult.Success(DocumentActionKind.DeleteReference, _currentDocumentInfo);
        }

        public DocumentCommandResult SaveCurrentDocument(string fileName)
        {            
            // Save needs a loaded document; a closed or never-opened service fails here.
            if (_currentDocumentInfo?.Document == null) return DocumentCommandResult.Failed(DocumentActionKind.Save, "There is no current document."); // Nothing to save

            var document = _currentDocumentInfo.Document;

            // Update the creator with the current service.
            document.Creator = _creator;
            // If the store throws, the exception propagates and FileName and the dirty state stay
            // unchanged, because they are only updated after this call.
            _modelStore.SaveDocument(document, fileName);
            // Typings are written beside the saved file; the generator returns without writing
            // when there are no visible profiles.
            TypingsGenerator.Generate(document, fileName);
            _currentDocumentInfo.FileName = fileName; // The filename might have been updated when a save was done after 'Save as'
            _currentDocumentInfo.IsDirty = false;
            // Both the info flag and the handler are cleared, so later undo or redo calls measure
            // dirtiness from this saved state.
            _commandHandler.MarkClean();
            return DocumentCommandResult.Success(DocumentActionKind.Save, _currentDocumentInfo);
        }

        public DocumentCommandResult CloseCurrentDocument()
        {
            // After a close the info object is non-null but holds no document, so callers should
            // test Document and not the info itself.
            _currentDocumentInfo = new DocumentInfo {Document = null, FileName = null, IsDirty = false};
            _commandHandler.Reset(false);
            return DocumentCommandResult.Success(DocumentActionKind.Close, _currentDocumentInfo);
        }

        private static IPackageJson LoadPackageJsonIfExists(string fullDirectoryPath)
        {
            if (!File.Exists(Path.Combine(fullDirectoryPath, "package.json")))
            {
                return null;
            }
            // The package.json is only parsed when the file exists in the given folder.
            return PackageJsonFactory.Create(new DirectoryPackageJsonSource(fullDirectoryPath));
        }        
    }
}
