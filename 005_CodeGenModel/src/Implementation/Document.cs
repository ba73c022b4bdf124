/*
 * Holds one model document: its metadata, its Model and Profiles roots and its references to other
 * documents, and changes the element tree while keeping the per-document index passed to the
 * constructor up to date. Most Insert methods check the element id, create the owner's collection
 * when it is null, add the element and then register it with that per-document index. Lookups by
 * id go instead through the shared ElementIndex.Instance, so they are not limited to this
 * document. Deletion only marks elements, and it recurses into referenced documents. Type
 * visibility merges exports from profiles, loaded referenced documents, the own model and the
 * built-in primitives.
 */
using CodeGen.Model.Serialization;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CodeGen.Model
{
    internal class Document : IDocument
    {
        /// <summary>
        /// Per-document index that SetModel and the Insert methods that take an element id extend
        /// after each addition; the constructor guarantees it is not null.
        /// </summary>
        private readonly DocumentElementIndex _documentElementIndex;

        /// <summary>
        /// Cached Type objects compared with TResult in GetTypesVisibleTo to decide whether the
        /// built-in primitives are appended.
        /// </summary>
        private static readonly Type _typeOfPrimitiveType = typeof(IPrimitiveType);
        private static readonly Type _typeOfType = typeof(IType);

        /// <summary>
        /// Document instances come with their per-document index already built; a null index is
        /// rejected here rather than failing later in an Insert call.
        /// </summary>
        internal Document(DocumentElementIndex documentElementIndex)
        {
            _documentElementIndex = documentElementIndex ?? throw new ArgumentNullException(nameof(documentElementIndex));

            //Create some metadata (this might be overriden by a loaded document, but we want to make sure that
            //a new document has a valid value for these properties).
            this.ModelTypeName = ModelInfo.MODEL_TYPE;
            this.ModelTypeVersion = ModelInfo.MODEL_TYPE_VERSION;
        }

        public string Creator { get; set; }
        public string Id { get; set; }
        public IModel Model { get; set; }
        public string ModelTypeName { get; set; }
        public string ModelTypeVersion { get; set; }
        public IModel Profiles { get; set; }
        /// <summary>
        /// Stays null until InsertDocumentReference creates a list; DeleteAllElements and
        /// UndeleteAllElements stop early when it is null.
        /// </summary>
        public ICollection<IDocumentReference> References { get; set; }

        public IElement FindElementById(string id)
        {
            return DocumentExtensions.FindElementById(this, id);
        }

        public void Save(TextWriter textWriter, string baseDirectory)
        {
            Serializer.Serialize(textWriter, this, baseDirectory);
        }

        /// <summary>
        /// The new reference is appended without a duplicate check and without changing its status
        /// or loading its document.
        /// </summary>
        public void InsertDocumentReference(IDocumentReference reference)
        {
            if (this.References == null)
            {
                this.References = new List<IDocumentReference>();
            }
            this.References.Add(reference);
        }

        /// <summary>
        /// The reference stays in References; only the referenced document's elements are marked
        /// deleted, recursively through its own references, and then the status becomes Deleted so
        /// that lookups filtered on Loaded skip it.
        /// </summary>
        public void DeleteDocumentReference(IDocumentReference reference)
        {
            reference.Document.DeleteAllElements();
            reference.SetStatus(DocumentReferenceStatus.Deleted);
        }
          
        /// <summary>
        /// Reverses DeleteDocumentReference: unmarks the referenced document's elements and sets
        /// the status back to Loaded, which makes its model visible again to GetTypesVisibleTo and
        /// GetProfilesVisibleTo.
        /// </summary>
        public void UndeleteDocumentReference(IDocumentReference reference)
        {
            reference.Document.UndeleteAllElements();
            reference.SetStatus(DocumentReferenceStatus.Loaded);
        }

        public IModel GetModel()
        {
            return this.Model;
        }

        /// <summary>
        /// With a blank id the Model root is returned only if it is visible. With an id the lookup
        /// goes through the shared index, so the package found is not checked to belong to this
        /// document's Model.
        /// </summary>
        public IPackage GetModelPackageIfVisible(string packageId = null)
        {
            if (string.IsNullOrWhiteSpace(packageId))
            {
                // Just return the document's model if visible.
                if (this.Model != null && this.Model.IsVisible())
                {
                    return this.Model;
                }
                return null;
            }
            else
            {
                return this.GetElementIfVisible<IPackage>(packageId);
            }
        }

        /// <summary>
        /// Same pattern as GetModelPackageIfVisible, but for the Profiles root; with a non-blank id
        /// both methods take the same path and can return the same package.
        /// </summary>
        public IPackage GetProfilePackageIfVisible(string packageId = null)
        {
            if (string.IsNullOrWhiteSpace(packageId))
            {
                // Just return the document's profiles collection if visible.
                if (this.Profiles != null && this.Profiles.IsVisible())
                {
                    return this.Profiles;
                }
                return null;
            }
            else
            {
                return this.GetElementIfVisible<IPackage>(packageId);
            }
        }

        /// <summary>
        /// A null, empty or whitespace id returns null without touching the shared index; otherwise
        /// the element is looked up by id across all indexed documents and typed as TElement.
        /// </summary>
        public TElement GetElement<TElement>(string elementId) where TElement : class, IElement
        {
            if (string.IsNullOrWhiteSpace(elementId)) return null;

            // Check the index on id and return the element.
            return ElementIndex.Instance.FindElement<TElement>(elementId);
        }

        public TElement GetElementIfVisible<TElement>(string elementId) where TElement : class, IElement
        {
            var element = GetElement<TElement>(elementId);
            // The null-conditional call gives a nullable bool, and comparing it with true turns a
            // missing element into null as well.
            return element?.IsVisible() == true ? element : null;
        }

        /// <summary>
        /// The sequence is produced lazily, so lookups happen only while the caller enumerates, and
        /// ids that resolve to nothing are skipped.
        /// </summary>
        public IEnumerable<TElement> GetElements<TElement>(IEnumerable<string> elementIds) where TElement : class, IElement
        {
            foreach (var elementId in elementIds)
            {
                var element = GetElement<TElement>(elementId);
                if (element != null)
                {
                    yield return element;
                }
            }
        }
         
        /// <summary>
        /// Unlike the overload taking an element, an id that is not in the shared index gives null
        /// rather than an exception.
        /// </summary>
        public IEnumerable<TResult> GetTypesVisibleTo<TResult>(string elementId) where TResult : class, IType
        {
            var element = ElementIndex.Instance.FindElement<IElement>(elementId);
            if (element == null) return null;

            return GetTypesVisibleTo<TResult>(element);
        }

        /// <summary>
        /// Builds the candidate types in one of two ways, chosen by the kind of model that owns the
        /// element. In a profiles model only the owning profile's visible elements count. Elsewhere
        /// the result joins applied profiles' exports, exports of loaded referenced documents and
        /// the own model's visible elements. In both cases the built-in primitives are added when
        /// TResult is IType or IPrimitiveType.
        /// </summary>
        public IEnumerable<TResult> GetTypesVisibleTo<TResult>(IElement element)
            where TResult : class, IType
        {
            if (element == null) throw new ArgumentNullException(nameof(element));

            // The model above the element, or the element itself if it is a model, picks the
            // branch below.
            var referencingModel = element.GetParentModelOrSelf();

            List<TResult> results;
            if (referencingModel.ModelKind == ModelKind.Profiles)
            {
                // We're in a profile. Filter the packaged elements to those of which the element level (attribute / operation / etc)
                // is consistent with that of the referencing package.
                // Exclude from result the profile itself (just some internal code for the profile compiler, we don't need
                // it in the result set).
                // Exclude from result the referencingElement itself (an element may not use itself as a type).
                var referencingPackage = element.GetParentPackageOrSelf() as IProfile;
                // A profiles-model element whose nearest package is not an IProfile cannot be
                // resolved, so this throws instead of returning an empty set.
                var referencingProfile = referencingPackage ?? throw new InvalidOperationException("Cannot enumerate profile elements visible to element " + element.Id + ": the element is not owned by a profile.");         
                var foundElements = referencingProfile.GetAllVisiblePackagedElements<TResult>();

                // Special case: if we're looking for properties, use only primitives and enumerations.
                if (element.ElementType == ElementType.Property)
                {
                    // For example, a property in a profile can be typed by an enumeration or a
                    // primitive, but a class from the same profile is dropped here.
                    foundElements = foundElements.Where(t => t.IsPrimitiveType() || t.IsEnumeration());
                }
                // Materialised so that the primitives can be appended below with AddRange.
                results = foundElements.ToList();
            }
            else
            { 
                // If we are not in a profile already, just include profile elements from profiles visible to the model package                                                
                results = new List<TResult>();

                // Profile elements
                var fromProfiles = element.GetParentPackageOrSelf().GetAllAppliedProfiles().SelectMany(p => p.GetAllExportedTypes<TResult>());
                // The parts are appended in order: applied profiles, then referenced documents,
                // then the own model. Duplicates are not removed, so a type reachable in two ways
                // appears twice.
                results.AddRange(fromProfiles);

                // Other documents' models.             
                var otherModels = this
                    .GetReferencedDocumentsWithStatus(DocumentReferenceStatus.Loaded)
                    .Where(m => m.Model != null)
                    .Select(m => m.Model);
                // Only references with status Loaded and a non-null Model add types, so a
                // reference marked Deleted drops out until it is undeleted.
                results.AddRange(otherModels.SelectMany(referencedModel => referencedModel.GetAllExportedTypes<TResult>()));

                // Own model
                var ownExportedElements = referencingModel.GetAllVisiblePackagedElements<TResult>();
                results.AddRange(ownExportedElements);
            }

            // Make sure the built-in primitive types are also included.
            var tType = typeof(TResult);
            // This is exact type equality: a request for IEnumeration or any other IType subtype
            // gets no primitives, while IType or IPrimitiveType get all of them.
            if (tType == _typeOfType || tType == _typeOfPrimitiveType)
            {
                results.AddRange(ElementIndex.Instance.Primitives.Cast<TResult>());
            }

            return results;
        }

        /// <summary>
        /// The package only decides the branch: outside a profiles model the result is every
        /// profile of this document plus those of loaded referenced documents, whatever package
        /// asked. Inside a profiles model the result is always empty.
        /// </summary>
        public IEnumerable<IProfile> GetProfilesVisibleTo(IPackage package)
        {
            var targetModel = package.GetParentModelOrSelf();
            if (targetModel.ModelKind == ModelKind.Profiles)
            {
                // We are in a profile itself. This is to profile visibility for nested profiles, which we currently don't support.
                return new List<IProfile>();
            }
            else
            {
                // GetProfiles both returns profiles defined in this document (owned or nested in this package), as well as
                // elements and profiles owned by imported documents (which have their own, independent, package hierarchy).
                var profilesFromThisDocument = GetProfiles();
                // Referenced documents are searched only one level deep, through their own
                // GetProfiles, and only for references in the Loaded status.
                var profilesFromImportedDocuments = this.GetReferencedDocumentsWithStatus(DocumentReferenceStatus.Loaded).SelectMany(d => d.GetProfiles());
                return profilesFromThisDocument.Concat(profilesFromImportedDocuments);
            }
        }

        /// <summary>
        /// Iterator that yields nothing when there is no Profiles root; otherwise it yields every
        /// visible IProfile found under that root.
        /// </summary>
        public IEnumerable<IProfile> GetProfiles()
        {
            if (this.Profiles == null) yield break;
             
            //Note: the Profiles property is only either null, or one package (the 'root profiles package'), which might contain nested packages (each with their own profile).
            foreach (var profile in Profiles.GetAllVisiblePackagedElements<IProfile>())
            {
                yield return profile;
            }
        }

        /// <summary>
        /// Because TResult is IPrimitiveType, the built-in primitives are always appended, and an
        /// unknown id still gives null.
        /// </summary>
        public IEnumerable<IPrimitiveType> GetPrimitivesVisibleTo(string elementId)
        {
            return GetTypesVisibleTo<IPrimitiveType>(elementId);
        }

        /// <summary>
        /// Returns false only for null; a non-null element is marked deleted and true is returned
        /// even if it was already marked.
        /// </summary>
        public bool DeleteElement(IElement element)
        {         
            if (element == null) return false;
            element.MarkDeleted();
            return true;
        }

        /// <summary>
        /// Mirrors DeleteElement: false only for null, otherwise the deleted mark is cleared and
        /// true is returned.
        /// </summary>
        public bool UndeleteElement(IElement element)
        {
            if (element == null) return false;
            element.UnmarkDeleted();
            return true;
        }

        /// <summary>
        /// Marks every element indexed for this document as deleted, then does the same for each
        /// reference that has a Document, whatever that reference's status is.
        /// </summary>
        public void DeleteAllElements()
        {
            var allElements = ElementIndex.Instance.GetAllElements(this);
            foreach (var element in allElements)
            {
                element.MarkDeleted();
            }

            if (this.References == null) return;

            // Delete elements in referenced documents as well.
            var referencedDocuments = this.References.Where(reference => reference.Document != null);
            foreach (var reference in referencedDocuments)
            {
                 reference.Document.DeleteAllElements();
            }
        }

        /// <summary>
        /// Exact inverse of DeleteAllElements, with the same traversal over this document's indexed
        /// elements and then its references' documents.
        /// </summary>
        public void UndeleteAllElements()
        {
            var allElements = ElementIndex.Instance.GetAllElements(this);
            foreach (var element in allElements)
            {
                element.UnmarkDeleted();
            }

            if (this.References == null) return;

            // Undelete elements in referenced documents as well.
            var referencedDocuments = this.References.Where(reference => reference.Document != null);
            foreach (var reference in referencedDocuments)
            {
                reference.Document.UndeleteAllElements();
            }
        }

        /// <summary>
        /// The id is looked up in the shared index, so an element of another indexed document can
        /// be marked deleted; an id that resolves to null gives false.
        /// </summary>
        public bool DeleteElement(string elementId)
        {
            var element = ElementIndex.Instance.FindElement<IElement>(elementId);
            return DeleteElement(element);
        }

        /// <summary>
        /// Only the operation's id is validated before it is appended. It is then registered
        /// through AddOperationWithParameters rather than a plain add.
        /// </summary>
        public void InsertOwnedOperation(IMemberedClassifier owner, IOperation element)
        {
            if (string.IsNullOrWhiteSpace(element.Id))
            {
                throw new ArgumentException("The element id cannot be empty.", nameof(element));
            }

            if (owner.OwnedOperations == null)
            {
                owner.OwnedOperations = new List<IOperation>();
            }
            owner.OwnedOperations.Add(element);

            // Index the current document again, with this additional element.
            _documentElementIndex.AddOperationWithParameters(element);
        }
         
        /// <summary>
        /// Follows the common insert order: validate owner, element and id, create OwnedLiterals if
        /// needed, append, then register the literal in the per-document index.
        /// </summary>
        public void InsertOwnedLiteral(IEnumeration owner, IEnumerationLiteral element)
        {
            if (owner == null)
            {
                throw new ArgumentNullException(nameof(owner));
            }
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }
            if (string.IsNullOrWhiteSpace(element.Id))
            {
                throw new ArgumentException("The element id cannot be empty.", nameof(element));
            }

            if (owner.OwnedLiterals == null)
            {
                owner.OwnedLiterals = new List<IEnumerationLiteral>();
            }
            owner.OwnedLiterals.Add(element);

            // Index the current document again, with this additional element.
            _documentElementIndex.AddEnumerationLiteral(element);
        }

        /// <summary>
        /// Adds a property as an owned attribute; the validation and indexing steps match
        /// InsertOwnedLiteral.
        /// </summary>
        public void InsertOwnedAttribute(IMemberedClassifier owner, IProperty element)
        {
            if (owner == null)
            {
                throw new ArgumentNullException(nameof(owner));
            }
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }
            if (string.IsNullOrWhiteSpace(element.Id))
            {
                throw new ArgumentException("The element id cannot be empty.", nameof(element));
            }

            if (owner.OwnedAttributes == null)
            {
                owner.OwnedAttributes = new List<IProperty>();
            }
            owner.OwnedAttributes.Add(element);

            // Index the current document again, with this additional element.
            _documentElementIndex.AddProperty(element);
        }

        /// <summary>
        /// Registered through AddPackageableElementTree, the same call SetModel uses for a new
        /// root, so the element is indexed together with what it contains.
        /// </summary>
        public void InsertPackagedElement(IPackage owner, IPackageableElement element)
        {
            if (owner == null)
            {
                throw new ArgumentNullException(nameof(owner));
            }
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }
            if (string.IsNullOrWhiteSpace(element.Id))
            {
                throw new ArgumentException("The element id cannot be empty.", nameof(element));
            }

            if (owner.PackagedElements == null)
            {
                owner.PackagedElements = new List<IPackageableElement>();
            }
            owner.PackagedElements.Add(element);

            // Index the current document again, with this additional element.
            _documentElementIndex.AddPackageableElementTree(element);
        }
                
        /// <summary>
        /// Sets the Model or Profile part of this document and indexes it if it is not indexed yet. Returns the existing model if this document
        /// already contained one.
        /// </summary>
        public IModel SetModel(IModel model, ModelKind modelKind)
        {
            // A null model is allowed and clears the chosen slot; a non-null model must have an id
            // because the index is keyed on it.
            if (model != null && string.IsNullOrWhiteSpace(model.Id))
            {
                throw new ArgumentException("The model id cannot be empty.", nameof(model));
            }

            IModel existingModel = null;
            // A ModelKind other than Model or Profiles matches no case: nothing changes and null
            // is returned.
            switch (modelKind)
            {
                case ModelKind.Model:
                    existingModel = this.Model;
                    this.Model = model;
                    break;
                case ModelKind.Profiles:
                    existingModel = this.Profiles;
                    this.Profiles = model;
                    break;
            }

            // Setting a model whose id is already indexed, for example one loaded together with
            // the document, does not index it a second time.
            if (model != null && !_documentElementIndex.ContainsKey(model.Id))
            {
                // Index the current document again, with this additional element. Note that unlike other methods,
                // we only index this model if it is new.
                _documentElementIndex.AddPackageableElementTree(model);
            }
            // The replaced root, or null if the slot was empty, so callers can restore or dispose
            // of it.
            return existingModel;
        }
         
        /// <summary>
        /// Adds a parameter to an operation; only the id is validated before the parameter is
        /// appended and indexed.
        /// </summary>
        public void InsertParameter(IOperation owner, IParameter element)
        {
            if (string.IsNullOrWhiteSpace(element.Id))
            {
                throw new ArgumentException("The element id cannot be empty.", nameof(element));
            }

            if (owner.OwnedParameters == null)
            {
                owner.OwnedParameters = new List<IParameter>();
            }
            owner.OwnedParameters.Add(element);

            // Index the current document again, with this additional element.
            _documentElementIndex.AddParameter(element);
        }

        /// <summary>
        /// Profiles are appended without a duplicate check, and the per-document index is not
        /// updated. When the list is null, a new list is built from the given sequence.
        /// </summary>
        public void InsertAppliedProfiles(IPackage package, IEnumerable<IProfile> profiles)
        {
            if (package == null) throw new ArgumentNullException(nameof(package));
            if (profiles == null) throw new ArgumentNullException(nameof(profiles));

            if (package.AppliedProfiles == null)
            {
                package.AppliedProfiles = profiles.ToList();
            }
            else
            {
                foreach (var profile in profiles)
                {
                    package.AppliedProfiles.Add(profile);
                }
            }
        }

        /// <summary>
        /// A tagged value is added with no id check and no index registration, unlike the owned
        /// elements above.
        /// </summary>
        public void InsertTaggedValue(IElement element, ITaggedValueSpecification taggedValue)
        {
            if (element == null) throw new ArgumentNullException(nameof(element));
            if (element.TaggedValues == null)
            {
                element.TaggedValues = new List<ITaggedValueSpecification>();
            }
            element.TaggedValues.Add(taggedValue);
        }

        public void RemoveTaggedValue(IElement element, ITaggedValueSpecification taggedValue)
        {
            if (element == null) throw new ArgumentNullException(nameof(element));
            // The null-conditional call makes removal from an element with no tagged values a
            // no-op.
            element.TaggedValues?.Remove(taggedValue);
        }

        /// <summary>
        /// The applied list is replaced by a filtered copy. For example, applied [A, B, C] minus
        /// [B] gives a new list [A, C], and profiles that are not applied are ignored.
        /// </summary>
        public void RemoveAppliedProfiles(IPackage package, IEnumerable<IProfile> profiles)
        {
            if (package == null) throw new ArgumentNullException(nameof(package));
            if (profiles == null) throw new ArgumentNullException(nameof(profiles));

            if (package.AppliedProfiles == null)
            {
                return;
            }

            package.AppliedProfiles = package.AppliedProfiles.Where(p => !profiles.Contains(p)).ToList();
        }

        /// <summary>
        /// Adds a generalization to a classifier; the id is checked, the collection is created on
        /// demand, and the generalization is registered in the per-document index.
        /// </summary>
        public void InsertGeneralization(IClassifier owner, IGeneralization generalization)
        {
            if (string.IsNullOrWhiteSpace(generalization.Id))
            {
                throw new ArgumentException("The element id cannot be empty.", nameof(generalization));
            }
            if (owner.Generalizations == null)
            {
                owner.Generalizations = new List<IGeneralization>();
            }
            owner.Generalizations.Add(generalization);
             
            // Index the current document again, with this additional element.
            _documentElementIndex.AddGeneralization(generalization);
        }

        /// <summary>
        /// Same steps as InsertGeneralization, for an interface realization on a behaviored
        /// classifier.
        /// </summary>
        public void InsertInterfaceRealization(IBehavioredClassifier owner, IInterfaceRealization interfaceRealization)
        {
            if (string.IsNullOrWhiteSpace(interfaceRealization.Id))
            {
                throw new ArgumentException("The element id cannot be empty.", nameof(interfaceRealization));
            }
            if (owner.InterfaceRealizations == null)
            {
                owner.InterfaceRealizations = new List<IInterfaceRealization>();
            }
            owner.InterfaceRealizations.Add(interfaceRealization);

            // Index the current document again, with this additional element.
            _documentElementIndex.AddInterfaceRealization(interfaceRealization);
        }
        
        /// <summary>
        /// Removal comes first, so if the element is not in originalOwner nothing changes and false
        /// is returned. On success the owner link is reset and the element is appended to newOwner;
        /// the index is not touched.
        /// </summary>
        public bool MovePackagedElement(IPackageableElement packagedElement, IPackage originalOwner, IPackage newOwner)
        {
            if (originalOwner.PackagedElements == null || !originalOwner.PackagedElements.Remove(packagedElement))
            {
                return false;
            }

            if (newOwner.PackagedElements == null)
            {
                newOwner.PackagedElements = new List<IPackageableElement>();
            }
            ((IElementInternal)packagedElement).SetOwner(newOwner);
            newOwner.PackagedElements.Add(packagedElement);
            return true;
        }
          
        /// <summary>
        /// Moves an end from the association's OwnedEnds to a classifier's OwnedAttributes and
        /// marks it navigable; an end not found in OwnedEnds leaves everything unchanged and gives
        /// false.
        /// </summary>
        public bool MoveAssociationEnd(IProperty associationEnd, IAssociation originalOwner, IMemberedClassifier newOwner)
        {
            if (originalOwner.OwnedEnds == null || !originalOwner.OwnedEnds.Remove(associationEnd))
            {
                return false;
            }
             
            associationEnd.IsNavigable = true;

            if (newOwner.OwnedAttributes == null)
            {
                newOwner.OwnedAttributes = new List<IProperty>();
            }
            ((IElementInternal)associationEnd).SetOwner(newOwner);
            newOwner.OwnedAttributes.Add(associationEnd);
            return true;
        }

        /// <summary>
        /// Inverse of the other overload: it moves an attribute into the association's OwnedEnds
        /// and marks it non-navigable, and returns false without changes if the attribute is not
        /// owned by originalOwner.
        /// </summary>
        public bool MoveAssociationEnd(IProperty associationEnd, IMemberedClassifier originalOwner, IAssociation newOwner)
        {
            if (originalOwner.OwnedAttributes == null || !originalOwner.OwnedAttributes.Remove(associationEnd))
            {
                return false;
            }
            associationEnd.IsNavigable = false;

            if (newOwner.OwnedEnds == null)
            {
                newOwner.OwnedEnds = new List<IProperty>();
            }
            ((IElementInternal)associationEnd).SetOwner(newOwner);
            newOwner.OwnedEnds.Add(associationEnd);
            return true;
        }
    }
}
