/*
 * Turns a deserialized document tree (IDocumentData) into the model object graph (IDocument). It
 * converts the loaded referenced documents first, then this document's profiles and model. Each
 * Create* method builds one element with its parent as owner and recurses into the children it
 * owns. It then takes an id from the current DocumentElementIndex and adds the element to that
 * index. Links that name other elements by id, such as types, generalizations, applied stereotypes
 * and member ends, are queued in two shared lists instead of being set during the build. After a
 * document's trees are complete, ResolveAndClearElementReferences looks each id up in
 * ElementIndex.Instance, writes the found elements into the queued properties and empties both
 * lists.
 */
using System;
using System.Linq;
using System.Reflection;
using CodeGen.Model;
using CodeGen.Model.Serializable;
using System.Collections.Generic;

namespace CodeGen.Model.Serializable
{
    /// <summary>
    /// Converts a data model into a true UML data model.
    /// </summary>
    public class DataToModelConverter
    {
        /// <summary>
        /// Pending single-valued links, each holding the object, the property to set and the id to
        /// look up. Create* methods add to it while a tree is built, and
        /// ResolveAndClearElementReferences empties it at the end of each document.
        /// </summary>
        private readonly ICollection<SingularElementReference> _singularElementReferences;
        /// <summary>
        /// Pending multi-valued links. Each record names a list property that the builder has
        /// already set to an empty list, plus the ids whose elements are appended to that list
        /// during resolution.
        /// </summary>
        private readonly ICollection<CollectionElementReference> _collectionElementReferences;
        /// <summary>
        /// Index of the document currently being built; every Create* method draws ids from it and
        /// adds its element to it. ConvertDocumentRecursive replaces it at the start of each
        /// document, including every referenced document converted during recursion.
        /// </summary>
        private DocumentElementIndex _documentElementIndex;

        /// <summary>
        /// Both queues start empty and are reused for every document this instance converts, since
        /// resolution clears them after each one.
        /// </summary>
        public DataToModelConverter()
        {
            _singularElementReferences = new List<SingularElementReference>();
            _collectionElementReferences = new List<CollectionElementReference>();
        }


        /// <summary>
        /// Entry point. With clearIndex true, everything earlier conversions registered in the
        /// shared ElementIndex is dropped first, so ids can only resolve to elements converted in
        /// this call. With false, elements from earlier calls stay findable by id. The top document
        /// is converted with isReference false, so only the models of nested referenced documents
        /// get flagged as references.
        /// </summary>
        public IDocument Convert(IDocumentData documentData, string baseDirectory, bool clearIndex)
        {
            if (clearIndex)
            {
                // Clearing happens before any document is converted, so referenced documents
                // converted during this call are not affected by it.
                ElementIndex.Instance.Clear();
            }

            return ConvertDocumentRecursive(documentData, baseDirectory, false);
        }

        /// <summary>
        /// Converts one document in a fixed order: references first (recursing into those whose
        /// data was loaded), then a fresh index, then profiles and model, then resolution of all id
        /// links queued while building them.
        /// </summary>
        private IDocument ConvertDocumentRecursive(IDocumentData documentData, string baseDirectory, bool isReference)
        {
            var referenceList = new List<IDocumentReference>();

            if (documentData.References != null)
            {
                // Referenced documents are converted before this document's index and elements
                // exist. The nested call replaces _documentElementIndex and resolves and clears
                // both pending lists before it returns. Because this document has queued nothing
                // yet, neither side disturbs the other, and the referenced elements are already
                // registered when this document's links are resolved.
                foreach (var referenceData in documentData.References)
                {
                    var convertedReference = ConvertDocumentReferenceData(referenceData, baseDirectory);
                    // Only references whose data was loaded have a Document to convert. Any other
                    // status keeps the reference with its status and message but no converted
                    // document.
                    if (referenceData.Status == DocumentReferenceStatus.Loaded)
                    {
                        // The same baseDirectory is passed down, so references inside a referenced
                        // document are resolved against the top-level directory, not the
                        // referenced document's own location.
                        convertedReference.Document = ConvertDocumentRecursive(referenceData.Document, baseDirectory, true);
                    }

                    referenceList.Add(convertedReference);
                }
            }

            // A new index per document; it must be created after the recursive calls above,
            // because they assign their own indexes to this same field.
            _documentElementIndex = new DocumentElementIndex();
            // The document is created before its contents so that its index can be registered
            // before any element exists; Profiles and Model are attached only at the end.
            var document = new Document(_documentElementIndex)
            {
                Creator = documentData.Creator,
                References = referenceList,
                Id = documentData.Id,
            };


            // Registered before any element is created. Elements are added only to
            // _documentElementIndex, while the resolving step below searches ElementIndex.Instance
            // when looking up ids.
            ElementIndex.Instance.AddDocumentIndex(document, _documentElementIndex);

            // Profiles are built before the model, and both are built before resolution. A model
            // element can therefore name a stereotype defined in the profiles, or any element
            // defined later in the same tree, and still be linked. Both top-level trees get a null
            // owner.
            var profiles = documentData.Profiles != null ? CreateModel(documentData.Profiles, null) : null;
            // ModelKind is set by the caller and not inside CreateModel, because the same builder
            // produces profile trees, model trees and nested models.
            if (profiles != null) profiles.ModelKind = ModelKind.Profiles;

            var model = documentData.Model != null ? CreateModel(documentData.Model, null) : null;
            if (model != null) {
                model.ModelKind = ModelKind.Model;
                // Only the model, not the profiles, is marked when this document was reached as a
                // reference of another document.
                if (isReference)
                {
                    model.IsReference = true;
                }
            }

            // Must run after both trees are complete. An id naming an element that is not yet
            // created would not be found, and its link would stay empty without any error.
            ResolveAndClearElementReferences();

            document.Profiles = profiles;
            document.Model = model;
            return document;
        }

        /// <summary>
        /// Builds the model-side reference from its data form, copying status and status message
        /// and taking the name from GetName(). For a Local reference the path is resolved against
        /// baseDirectory; any other location keeps the path exactly as stored in the data.
        /// </summary>
        private IDocumentReference ConvertDocumentReferenceData(IDocumentReferenceData referenceData, string baseDirectory)
        {
            var documentReference = new DocumentReference
            {
                Location = referenceData.Location,
                Path = referenceData.Path,
                Name = referenceData.GetName()
            };
            // The status is set through SetStatus, so the message travels with it even for
            // references that failed to load.
            documentReference.SetStatus(referenceData.Status, referenceData.StatusMessage);

            if (referenceData.Location == DocumentLocationKind.Local)
            {
                // Overwrites the Path set in the initializer, so for Local references the stored
                // value is the resolved one and not the one in the data.
                documentReference.Path = NodeJsPath.ResolvePath(baseDirectory, referenceData.Path);
            }

            return documentReference;
        }

        /// <summary>
        /// Runs at the end of every element builder. It keeps the tagged values already set on the
        /// target, and MapTaggedValues is called only when TaggedValues is still null at this
        /// point.
        /// </summary>
        private void OnElementDataMapped(IElementData source, IElement target)
        {
            target.TaggedValues = target.TaggedValues ?? MapTaggedValues(source.TaggedValues, target);
        }

        /// <summary>
        /// Builds tagged values whose definitions are looked up immediately instead of being
        /// queued. A definition that is not yet in ElementIndex.Instance at call time is dropped.
        /// Null or empty input gives null rather than an empty list.
        /// </summary>
        private ICollection<ITaggedValueSpecification> MapTaggedValues(ICollection<ITaggedValueSpecificationData> dataValues, IElement owner)
        {
            if (dataValues == null || dataValues.Count == 0)
            {
                return null;
            }

            var modelValues = new List<ITaggedValueSpecification>();
            foreach (var dataValue in dataValues)
            {
                // An entry is skipped, not rejected, when it has no definition id or the id does
                // not name an IProperty in the shared index. For example, three entries with one
                // unknown definition id yield a list of two.
                if (dataValue.Definition == null || !ElementIndex.Instance.TryGetValue<IProperty>(dataValue.Definition, out var definition))
                {
                    continue;
                }

                // The value specification is owned by the element carrying the tag, not by the
                // tagged value.
                var modelValue = CreateValueSpecification(dataValue.Specification, owner);
                modelValues.Add(new TaggedValueSpecification {Definition = definition, Specification = modelValue});
            }

            return modelValues;
        }

        /// <summary>
        /// Maps a value-specification data node to its literal model type by ElementType. Null
        /// gives null, so optional defaults and multiplicity bounds simply stay unset. The cast
        /// relies on ElementType matching the runtime data type. Any kind other than the six
        /// literals ends the whole conversion with a SerializationException.
        /// </summary>
        private IValueSpecification CreateValueSpecification(IValueSpecificationData data, IElement owner)
        {
            if (data == null)
            {
                return null;
            }

            switch (data.ElementType)
            {
                case ElementType.LiteralBoolean:
                    return CreateLiteralBoolean((ILiteralBooleanData) data, owner);
                case ElementType.LiteralInteger:
                    return CreateLiteralInteger((ILiteralIntegerData) data, owner);
                case ElementType.LiteralNull:
                    return CreateLiteralNull((ILiteralNullData) data, owner);
                case ElementType.LiteralReal:
                    return CreateLiteralReal((ILiteralRealData) data, owner);
                case ElementType.LiteralString:
                    return CreateLiteralString((ILiteralStringData) data, owner);
                case ElementType.LiteralUnlimitedNatural:
                    return CreateLiteralUnlimitedNatural((ILiteralUnlimitedNaturalData) data, owner);
                default:
                    throw new System.Runtime.Serialization.SerializationException($"Error converting model data. Could not map ValueSpecification of type {data.ElementType}");
            }
        }

        /// <summary>
        /// Dispatch for the children of models, profiles and packages, choosing the builder by
        /// ElementType. Package, Model and Profile lead back into further PackagedElements, so this
        /// drives recursion down the namespace tree. A null entry in a PackagedElements list
        /// becomes a null entry in the resulting list. An unlisted kind throws
        /// SerializationException and stops the conversion.
        /// </summary>
        private IPackageableElement CreatePackageableElement(IPackageableElementData data, IElement owner)
        {
            if (data == null)
            {
                return null;
            }

            switch (data.ElementType)
            {
                case ElementType.Package:
                    return CreatePackage((IPackageData) data, owner);
                case ElementType.Model:
                    return CreateModel((IModelData) data, owner);
                case ElementType.Profile:
                    return CreateProfile((IProfileData) data, owner);
                case ElementType.Association:
                    return CreateAssociation((IAssociationData) data, owner);
                case ElementType.Class:
                    return CreateClass((IClassData) data, owner);
                case ElementType.Stereotype:
                    return CreateStereotype((IStereotypeData) data, owner);
                case ElementType.DataType:
                    return CreateDataType((IDataTypeData) data, owner);
                case ElementType.Enumeration:
                    return CreateEnumeration((IEnumerationData) data, owner);
                case ElementType.PrimitiveType:
                    return CreatePrimitiveType((IPrimitiveTypeData) data, owner);
                case ElementType.Interface:
                    return CreateInterface((IInterfaceData) data, owner);
                default:
                    throw new System.Runtime.Serialization.SerializationException($"Error converting model data. Could not map PackageableElement of type ${data.ElementType}");
            }
        }

        /// <summary>
        /// Builds a tagged value whose Definition is queued by id for resolution, so, unlike
        /// MapTaggedValues, a definition declared later still links. The owner passed in is the
        /// element carrying the tag, and it also owns the value specification. The
        /// TaggedValueSpecification itself gets no id and no index entry.
        /// </summary>
        private ITaggedValueSpecification CreateTaggedValueSpecification(ITaggedValueSpecificationData data, IElement owner)
        {
            var element = new TaggedValueSpecification();
            var type = typeof(TaggedValueSpecification);
            if (data.Definition != null)
            {
                // The string must name a public property of TaggedValueSpecification.
                // GetRuntimeProperty returns null for an unknown name, and the record would then
                // fail only when it is resolved.
                _singularElementReferences.Add(new SingularElementReference(element, type.GetRuntimeProperty("Definition"), data.Definition));
            }

            element.Specification = CreateValueSpecification(data.Specification, owner);

            return element;
        }

        /// <summary>
        /// A plain copy: the extension gets no owner, no id and no index entry, so no other element
        /// can refer to it by id.
        /// </summary>
        private IStereotypeExtension CreateStereotypeExtension(IStereotypeExtensionData data, IElement owner)
        {
            return new StereotypeExtension
            {
                IsRequired = data.IsRequired, 
                MetaClass = data.MetaClass
            };
        }

        /// <summary>
        /// Typical element builder, which the other Create* methods follow. It constructs the
        /// element with its owner, queues id links, builds owned children with this element as
        /// owner, copies flags, takes an id and adds the element to the document index. Children
        /// are indexed inside their own builder calls, so they enter the index before their parent.
        /// A null child collection in the data stays null rather than becoming an empty list.
        /// </summary>
        private IClass CreateClass(IClassData data, IElement owner)
        {
            var element = new Class(owner);
            var type = typeof(Class);
            if (data.AppliedStereotypes != null)
            {
                // The empty list must exist before resolution, which reads this property and
                // appends to the list it finds. Without it the list read back would be null and
                // appending would throw. It is set only when the data has the collection, so null
                // data leaves AppliedStereotypes null.
                element.AppliedStereotypes = new List<IStereotype>();
                _collectionElementReferences.Add(new CollectionElementReference(element, type.GetRuntimeProperty("AppliedStereotypes"), data.AppliedStereotypes));
            }

            element.Generalizations = data.Generalizations?.Select(item => CreateGeneralization(item, element)).ToList();
            // The id is produced by the current document's index from the id stored in the data,
            // so ids belong to the document being built.
            element.Id = _documentElementIndex.CreateElementId(data.Id);
            // Interface realizations are created only for classes and stereotypes; their Contract
            // is queued like any other id link.
            element.InterfaceRealizations = data.InterfaceRealizations?.Select(item => CreateInterfaceRealization(item, element)).ToList();
            element.IsAbstract = data.IsAbstract;
            element.IsActive = data.IsActive;
            element.IsDeprecated = data.IsDeprecated;
            element.IsFinalSpecialization = data.IsFinalSpecialization;
            element.IsInferred = data.IsInferred;
            element.IsLeaf = data.IsLeaf;
            element.Name = data.Name;
            element.OwnedAttributes = data.OwnedAttributes?.Select(item => CreateProperty(item, element)).ToList();
            element.OwnedComments = data.OwnedComments?.Select(item => CreateComment(item, element)).ToList();
            element.OwnedOperations = data.OwnedOperations?.Select(item => CreateOperation(item, element)).ToList();
            // Tagged values built here are non-null whenever the data has any, so the
            // OnElementDataMapped call below keeps them as they are.
            element.TaggedValues = data.TaggedValues?.Select(item => CreateTaggedValueSpecification(item, element)).ToList();
            element.Visibility = data.Visibility;
            _documentElementIndex.AddClass(element);
            OnElementDataMapped(data, element);

            return element;
        }

        /// <summary>
        /// Same shape as CreateClass, plus Extends and SafeName. The extensions are copied inline
        /// from their data and cannot be targets of id links.
        /// </summary>
        private IStereotype CreateStereotype(IStereotypeData data, IElement owner)
        {
            var element = new Stereotype(owner);
            var type = typeof(Stereotype);
            if (data.AppliedStereotypes != null)
            {
                element.AppliedStereotypes = new List<IStereotype>();
                _collectionElementReferences.Add(new CollectionElementReference(element, type.GetRuntimeProperty("AppliedStereotypes"), data.AppliedStereotypes));
            }

            // Extends is built before the stereotype has its id, which is fine because extensions
            // keep no reference back to their stereotype.
            element.Extends = data.Extends?.Select(item => CreateStereotypeExtension(item, element)).ToList();
            element.Generalizations = data.Generalizations?.Select(item => CreateGeneralization(item, element)).ToList();
            element.Id = _documentElementIndex.CreateElementId(data.Id);
            element.InterfaceRealizations = data.InterfaceRealizations?.Select(item => CreateInterfaceRealization(item, element)).ToList();
            element.IsAbstract = data.IsAbstract;
            element.IsActive = data.IsActive;
            element.IsDeprecated = data.IsDeprecated;
            element.IsFinalSpecialization = data.IsFinalSpecialization;
            element.IsInferred = data.IsInferred;
            element.IsLeaf = data.IsLeaf;
            element.Name = data.Name;
            element.OwnedAttributes = data.OwnedAttributes?.Select(item => CreateProperty(item, element)).ToList();
            element.OwnedComments = data.OwnedComments?.Select(item => CreateComment(item, element)).ToList();
            element.OwnedOperations = data.OwnedOperations?.Select(item => CreateOperation(item, element)).ToList();
            element.SafeName = data.SafeName;
            element.TaggedValues = data.TaggedValues?.Select(item => CreateTaggedValueSpecification(item, element)).ToList();
            element.Visibility = data.Visibility;
            _documentElementIndex.AddStereotype(element);
            OnElementDataMapped(data, element);

            return element;
        }

        /// <summary>
        /// Builds a property owned by a classifier or, through OwnedEnds, by an association. Its
        /// default value and multiplicity bounds are value specifications owned by the property
        /// itself. Type is queued as an id link, so the type may be defined anywhere in this
        /// document, in its profiles or in a referenced document converted earlier.
        /// </summary>
        private IProperty CreateProperty(IPropertyData data, IElement owner)
        {
            var element = new Property(owner);
            var type = typeof(Property);
            element.Aggregation = data.Aggregation;
            if (data.AppliedStereotypes != null)
            {
                element.AppliedStereotypes = new List<IStereotype>();
                _collectionElementReferences.Add(new CollectionElementReference(element, type.GetRuntimeProperty("AppliedStereotypes"), data.AppliedStereotypes));
            }

            // Null DefaultValue, LowerValue or UpperValue data leaves the matching member null,
            // because CreateValueSpecification returns null for null input.
            element.DefaultValue = CreateValueSpecification(data.DefaultValue, element);
            element.Id = _documentElementIndex.CreateElementId(data.Id);
            element.IsDeprecated = data.IsDeprecated;
            element.IsDerived = data.IsDerived;
            element.IsDerivedUnion = data.IsDerivedUnion;
            element.IsID = data.IsID;
            element.IsLeaf = data.IsLeaf;
            element.IsNavigable = data.IsNavigable;
            element.IsOrdered = data.IsOrdered;
            element.IsReadOnly = data.IsReadOnly;
            element.IsStatic = data.IsStatic;
            element.IsUnique = data.IsUnique;
            element.LowerValue = CreateValueSpecification(data.LowerValue, element);
            element.Name = data.Name;
            element.Order = data.Order;
            element.OwnedComments = data.OwnedComments?.Select(item => CreateComment(item, element)).ToList();
            element.TaggedValues = data.TaggedValues?.Select(item => CreateTaggedValueSpecification(item, element)).ToList();
            // Without a type id no record is queued, and Type stays unset after resolution.
            if (data.Type != null)
            {
                _singularElementReferences.Add(new SingularElementReference(element, type.GetRuntimeProperty("Type"), data.Type));
            }

            element.UpperValue = CreateValueSpecification(data.UpperValue, element);
            element.Visibility = data.Visibility;
            // Added to the index after its comments, tagged values and value specifications, which
            // were indexed inside their own builders.
            _documentElementIndex.AddProperty(element);
            OnElementDataMapped(data, element);

            return element;
        }


        /// <summary>
        /// Builds a package and, through CreatePackageableElement, everything nested in it,
        /// recursing as deep as the data goes. Both AppliedProfiles and AppliedStereotypes are
        /// queued as id lists and filled only after the whole document tree exists.
        /// </summary>
        private IPackage CreatePackage(IPackageData data, IElement owner)
        {
            var element = new Package(owner);
            var type = typeof(Package);
            if (data.AppliedProfiles != null)
            {
                element.AppliedProfiles = new List<IProfile>();
                _collectionElementReferences.Add(new CollectionElementReference(element, type.GetRuntimeProperty("AppliedProfiles"), data.AppliedProfiles));
            }

            if (data.AppliedStereotypes != null)
            {
                element.AppliedStereotypes = new List<IStereotype>();
                _collectionElementReferences.Add(new CollectionElementReference(element, type.GetRuntimeProperty("AppliedStereotypes"), data.AppliedStereotypes));
            }

            element.Id = _documentElementIndex.CreateElementId(data.Id);
            element.IsDeprecated = data.IsDeprecated;
            element.IsNamespaceRoot = data.IsNamespaceRoot;
            element.Name = data.Name;
            element.OwnedComments = data.OwnedComments?.Select(item => CreateComment(item, element)).ToList();
            // Each nested element is created with this package as owner; the order of
            // PackagedElements follows the order of the data list.
            element.PackagedElements = data.PackagedElements?.Select(item => CreatePackageableElement(item, element)).ToList();
            element.TaggedValues = data.TaggedValues?.Select(item => CreateTaggedValueSpecification(item, element)).ToList();
            element.Visibility = data.Visibility;
            _documentElementIndex.AddPackage(element);
            OnElementDataMapped(data, element);
            // Runs after the shared tagged-value hook and copies Sorting, which only package-like
            // elements carry.
            OnPackageDataMapped(data, element);

            return element;
        }

        /// <summary>
        /// Shared by packages, profiles and models; Sorting is copied unchanged and not interpreted
        /// here.
        /// </summary>
        private void OnPackageDataMapped(IPackageData source, IPackage target)
        {
            target.Sorting = source.Sorting;
        }

        /// <summary>
        /// Same as CreatePackage apart from SafeName and being indexed as a profile. Stereotypes
        /// defined in a profile arrive through PackagedElements and CreatePackageableElement.
        /// </summary>
        private IProfile CreateProfile(IProfileData data, IElement owner)
        {
            var element = new Profile(owner);
            var type = typeof(Profile);
            if (data.AppliedProfiles != null)
            {
                element.AppliedProfiles = new List<IProfile>();
                _collectionElementReferences.Add(new CollectionElementReference(element, type.GetRuntimeProperty("AppliedProfiles"), data.AppliedProfiles));
            }

            if (data.AppliedStereotypes != null)
            {
                element.AppliedStereotypes = new List<IStereotype>();
                _collectionElementReferences.Add(new CollectionElementReference(element, type.GetRuntimeProperty("AppliedStereotypes"), data.AppliedStereotypes));
            }

            element.Id = _documentElementIndex.CreateElementId(data.Id);
            element.IsDeprecated = data.IsDeprecated;
            element.IsNamespaceRoot = data.IsNamespaceRoot;
            element.Name = data.Name;
            element.OwnedComments = data.OwnedComments?.Select(item => CreateComment(item, element)).ToList();
            element.PackagedElements = data.PackagedElements?.Select(item => CreatePackageableElement(item, element)).ToList();
            element.SafeName = data.SafeName;
            element.TaggedValues = data.TaggedValues?.Select(item => CreateTaggedValueSpecification(item, element)).ToList();
            element.Visibility = data.Visibility;
            _documentElementIndex.AddProfile(element);
            OnElementDataMapped(data, element);
            OnPackageDataMapped(data, element);

            return element;
        }

        /// <summary>
        /// Same shape as CreateClass but without the active flag and interface realizations. The
        /// data type's attributes and operations are owned by it.
        /// </summary>
        private IDataType CreateDataType(IDataTypeData data, IElement owner)
        {
            var element = new DataType(owner);
            var type = typeof(DataType);
            if (data.AppliedStereotypes != null)
            {
                element.AppliedStereotypes = new List<IStereotype>();
                _collectionElementReferences.Add(new CollectionElementReference(element, type.GetRuntimeProperty("AppliedStereotypes"), data.AppliedStereotypes));
            }

            element.Generalizations = data.Generalizations?.Select(item => CreateGeneralization(item, element)).ToList();
            element.Id = _documentElementIndex.CreateElementId(data.Id);
            element.IsAbstract = data.IsAbstract;
            element.IsDeprecated = data.IsDeprecated;
            element.IsFinalSpecialization = data.IsFinalSpecialization;
            element.IsInferred = data.IsInferred;
            element.IsLeaf = data.IsLeaf;
            element.Name = data.Name;
            element.OwnedAttributes = data.OwnedAttributes?.Select(item => CreateProperty(item, element)).ToList();
            element.OwnedComments = data.OwnedComments?.Select(item => CreateComment(item, element)).ToList();
            element.OwnedOperations = data.OwnedOperations?.Select(item => CreateOperation(item, element)).ToList();
            element.TaggedValues = data.TaggedValues?.Select(item => CreateTaggedValueSpecification(item, element)).ToList();
            element.Visibility = data.Visibility;
            _documentElementIndex.AddDataType(element);
            OnElementDataMapped(data, element);

            return element;
        }

        /// <summary>
        /// Same shape as CreateDataType; only the index call differs, registering the element as a
        /// primitive type.
        /// </summary>
        private IPrimitiveType CreatePrimitiveType(IPrimitiveTypeData data, IElement owner)
        {
            var element = new PrimitiveType(owner);
            var type = typeof(PrimitiveType);
            if (data.AppliedStereotypes != null)
            {
                element.AppliedStereotypes = new List<IStereotype>();
                _collectionElementReferences.Add(new CollectionElementReference(element, type.GetRuntimeProperty("AppliedStereotypes"), data.AppliedStereotypes));
            }

            element.Generalizations = data.Generalizations?.Select(item => CreateGeneralization(item, element)).ToList();
            element.Id = _documentElementIndex.CreateElementId(data.Id);
            element.IsAbstract = data.IsAbstract;
            element.IsDeprecated = data.IsDeprecated;
            element.IsFinalSpecialization = data.IsFinalSpecialization;
            element.IsInferred = data.IsInferred;
            element.IsLeaf = data.IsLeaf;
            element.Name = data.Name;
            element.OwnedAttributes = data.OwnedAttributes?.Select(item => CreateProperty(item, element)).ToList();
            element.OwnedComments = data.OwnedComments?.Select(item => CreateComment(item, element)).ToList();
            element.OwnedOperations = data.OwnedOperations?.Select(item => CreateOperation(item, element)).ToList();
            element.TaggedValues = data.TaggedValues?.Select(item => CreateTaggedValueSpecification(item, element)).ToList();
            element.Visibility = data.Visibility;
            _documentElementIndex.AddPrimitiveType(element);
            OnElementDataMapped(data, element);

            return element;
        }

        /// <summary>
        /// Builds an operation parameter owned by its operation. As with a property, its default
        /// and bounds are value specifications owned by the parameter, and its Type is an id link
        /// queued for resolution. Direction, IsException and IsStream are copied unchanged.
        /// </summary>
        private IParameter CreateParameter(IParameterData data, IElement owner)
        {
            var element = new Parameter(owner);
            var type = typeof(Parameter);
            if (data.AppliedStereotypes != null)
            {
                element.AppliedStereotypes = new List<IStereotype>();
                _collectionElementReferences.Add(new CollectionElementReference(element, type.GetRuntimeProperty("AppliedStereotypes"), data.AppliedStereotypes));
            }

            element.DefaultValue = CreateValueSpecification(data.DefaultValue, element);
            element.Direction = data.Direction;
            element.Id = _documentElementIndex.CreateElementId(data.Id);
            element.IsDeprecated = data.IsDeprecated;
            element.IsException = data.IsException;
            element.IsOrdered = data.IsOrdered;
            element.IsStream = data.IsStream;
            element.IsUnique = data.IsUnique;
            element.LowerValue = CreateValueSpecification(data.LowerValue, element);
            element.Name = data.Name;
            element.Order = data.Order;
            element.OwnedComments = data.OwnedComments?.Select(item => CreateComment(item, element)).ToList();
            element.TaggedValues = data.TaggedValues?.Select(item => CreateTaggedValueSpecification(item, element)).ToList();
            if (data.Type != null)
            {
                _singularElementReferences.Add(new SingularElementReference(element, type.GetRuntimeProperty("Type"), data.Type));
            }

            element.UpperValue = CreateValueSpecification(data.UpperValue, element);
            element.Visibility = data.Visibility;
            _documentElementIndex.AddParameter(element);
            OnElementDataMapped(data, element);

            return element;
        }

        /// <summary>
        /// Builds an operation and its parameters, each created with this operation as owner.
        /// Parameters keep the order of the data list, and their Order values are copied as stored,
        /// not recalculated.
        /// </summary>
        private IOperation CreateOperation(IOperationData data, IElement owner)
        {
            var element = new Operation(owner);
            var type = typeof(Operation);
            if (data.AppliedStereotypes != null)
            {
                element.AppliedStereotypes = new List<IStereotype>();
                _collectionElementReferences.Add(new CollectionElementReference(element, type.GetRuntimeProperty("AppliedStereotypes"), data.AppliedStereotypes));
            }

            element.Id = _documentElementIndex.CreateElementId(data.Id);
            element.IsAbstract = data.IsAbstract;
            element.IsConstructor = data.IsConstructor;
            element.IsDeprecated = data.IsDeprecated;
            element.IsLeaf = data.IsLeaf;
            element.IsQuery = data.IsQuery;
            element.IsStatic = data.IsStatic;
            element.Name = data.Name;
            element.Order = data.Order;
            element.OwnedComments = data.OwnedComments?.Select(item => CreateComment(item, element)).ToList();
            element.OwnedParameters = data.OwnedParameters?.Select(item => CreateParameter(item, element)).ToList();
            element.TaggedValues = data.TaggedValues?.Select(item => CreateTaggedValueSpecification(item, element)).ToList();
            element.Visibility = data.Visibility;
            _documentElementIndex.AddOperation(element);
            OnElementDataMapped(data, element);

            return element;
        }

        /// <summary>
        /// Root builder for the profiles tree and the model tree of a document, which
        /// ConvertDocumentRecursive calls with a null owner. It also builds models nested in
        /// packages through CreatePackageableElement. ModelKind and IsReference are left for the
        /// top-level caller to set.
        /// </summary>
        private IModel CreateModel(IModelData data, IElement owner)
        {
            var element = new Model(owner);
            var type = typeof(Model);
            if (data.AppliedProfiles != null)
            {
                element.AppliedProfiles = new List<IProfile>();
                _collectionElementReferences.Add(new CollectionElementReference(element, type.GetRuntimeProperty("AppliedProfiles"), data.AppliedProfiles));
            }

            if (data.AppliedStereotypes != null)
            {
                element.AppliedStereotypes = new List<IStereotype>();
                _collectionElementReferences.Add(new CollectionElementReference(element, type.GetRuntimeProperty("AppliedStereotypes"), data.AppliedStereotypes));
            }

            element.Id = _documentElementIndex.CreateElementId(data.Id);
            element.IsDeprecated = data.IsDeprecated;
            element.IsNamespaceRoot = data.IsNamespaceRoot;
            element.Name = data.Name;
            element.OwnedComments = data.OwnedComments?.Select(item => CreateComment(item, element)).ToList();
            element.PackagedElements = data.PackagedElements?.Select(item => CreatePackageableElement(item, element)).ToList();
            element.TaggedValues = data.TaggedValues?.Select(item => CreateTaggedValueSpecification(item, element)).ToList();
            element.Visibility = data.Visibility;
            _documentElementIndex.AddModel(element);
            OnElementDataMapped(data, element);
            OnPackageDataMapped(data, element);

            return element;
        }

        /// <summary>
        /// Literal builders are reached through CreateValueSpecification, so their owner is the
        /// property, parameter, enumeration literal or tagged-value carrier that holds the value.
        /// Their optional Type is queued like any other id link.
        /// </summary>
        private ILiteralUnlimitedNatural CreateLiteralUnlimitedNatural(ILiteralUnlimitedNaturalData data, IElement owner)
        {
            var element = new LiteralUnlimitedNatural(owner);
            var type = typeof(LiteralUnlimitedNatural);
            if (data.AppliedStereotypes != null)
            {
                element.AppliedStereotypes = new List<IStereotype>();
                _collectionElementReferences.Add(new CollectionElementReference(element, type.GetRuntimeProperty("AppliedStereotypes"), data.AppliedStereotypes));
            }

            element.Id = _documentElementIndex.CreateElementId(data.Id);
            element.IsDeprecated = data.IsDeprecated;
            element.Name = data.Name;
            element.OwnedComments = data.OwnedComments?.Select(item => CreateComment(item, element)).ToList();
            element.TaggedValues = data.TaggedValues?.Select(item => CreateTaggedValueSpecification(item, element)).ToList();
            if (data.Type != null)
            {
                _singularElementReferences.Add(new SingularElementReference(element, type.GetRuntimeProperty("Type"), data.Type));
            }

            // The only literal whose value is not copied directly: it goes through
            // UnlimitedNatural.Parse, so the outcome for any stored form is decided by that
            // method.
            element.Value = UnlimitedNatural.Parse(data.Value);
            element.Visibility = data.Visibility;
            _documentElementIndex.AddLiteralUnlimitedNatural(element);
            OnElementDataMapped(data, element);

            return element;
        }

        /// <summary>
        /// String literal; Value is copied as is, so a null value in the data stays null.
        /// </summary>
        private ILiteralString CreateLiteralString(ILiteralStringData data, IElement owner)
        {
            var element = new LiteralString(owner);
            var type = typeof(LiteralString);
            if (data.AppliedStereotypes != null)
            {
                element.AppliedStereotypes = new List<IStereotype>();
                _collectionElementReferences.Add(new CollectionElementReference(element, type.GetRuntimeProperty("AppliedStereotypes"), data.AppliedStereotypes));
            }

            element.Id = _documentElementIndex.CreateElementId(data.Id);
            element.IsDeprecated = data.IsDeprecated;
            element.Name = data.Name;
            element.OwnedComments = data.OwnedComments?.Select(item => CreateComment(item, element)).ToList();
            element.TaggedValues = data.TaggedValues?.Select(item => CreateTaggedValueSpecification(item, element)).ToList();
            if (data.Type != null)
            {
                _singularElementReferences.Add(new SingularElementReference(element, type.GetRuntimeProperty("Type"), data.Type));
            }

            element.Value = data.Value;
            element.Visibility = data.Visibility;
            _documentElementIndex.AddLiteralString(element);
            OnElementDataMapped(data, element);

            return element;
        }

        /// <summary>
        /// Real literal; the value is copied without conversion.
        /// </summary>
        private ILiteralReal CreateLiteralReal(ILiteralRealData data, IElement owner)
        {
            var element = new LiteralReal(owner);
            var type = typeof(LiteralReal);
            if (data.AppliedStereotypes != null)
            {
                element.AppliedStereotypes = new List<IStereotype>();
                _collectionElementReferences.Add(new CollectionElementReference(element, type.GetRuntimeProperty("AppliedStereotypes"), data.AppliedStereotypes));
            }

            element.Id = _documentElementIndex.CreateElementId(data.Id);
            element.IsDeprecated = data.IsDeprecated;
            element.Name = data.Name;
            element.OwnedComments = data.OwnedComments?.Select(item => CreateComment(item, element)).ToList();
            element.TaggedValues = data.TaggedValues?.Select(item => CreateTaggedValueSpecification(item, element)).ToList();
            if (data.Type != null)
            {
                _singularElementReferences.Add(new SingularElementReference(element, type.GetRuntimeProperty("Type"), data.Type));
            }

            element.Value = data.Value;
            element.Visibility = data.Visibility;
            _documentElementIndex.AddLiteralReal(element);
            OnElementDataMapped(data, element);

            return element;
        }

        /// <summary>
        /// Carries no value, only the common metadata and an optional type link.
        /// </summary>
        private ILiteralNull CreateLiteralNull(ILiteralNullData data, IElement owner)
        {
            var element = new LiteralNull(owner);
            var type = typeof(LiteralNull);
            if (data.AppliedStereotypes != null)
            {
                element.AppliedStereotypes = new List<IStereotype>();
                _collectionElementReferences.Add(new CollectionElementReference(element, type.GetRuntimeProperty("AppliedStereotypes"), data.AppliedStereotypes));
            }

            element.Id = _documentElementIndex.CreateElementId(data.Id);
            element.IsDeprecated = data.IsDeprecated;
            element.Name = data.Name;
            element.OwnedComments = data.OwnedComments?.Select(item => CreateComment(item, element)).ToList();
            element.TaggedValues = data.TaggedValues?.Select(item => CreateTaggedValueSpecification(item, element)).ToList();
            if (data.Type != null)
            {
                _singularElementReferences.Add(new SingularElementReference(element, type.GetRuntimeProperty("Type"), data.Type));
            }

            element.Visibility = data.Visibility;
            _documentElementIndex.AddLiteralNull(element);
            OnElementDataMapped(data, element);

            return element;
        }

        /// <summary>
        /// Integer literal; the value is copied without conversion.
        /// </summary>
        private ILiteralInteger CreateLiteralInteger(ILiteralIntegerData data, IElement owner)
        {
            var element = new LiteralInteger(owner);
            var type = typeof(LiteralInteger);
            if (data.AppliedStereotypes != null)
            {
                element.AppliedStereotypes = new List<IStereotype>();
                _collectionElementReferences.Add(new CollectionElementReference(element, type.GetRuntimeProperty("AppliedStereotypes"), data.AppliedStereotypes));
            }

            element.Id = _documentElementIndex.CreateElementId(data.Id);
            element.IsDeprecated = data.IsDeprecated;
            element.Name = data.Name;
            element.OwnedComments = data.OwnedComments?.Select(item => CreateComment(item, element)).ToList();
            element.TaggedValues = data.TaggedValues?.Select(item => CreateTaggedValueSpecification(item, element)).ToList();
            if (data.Type != null)
            {
                _singularElementReferences.Add(new SingularElementReference(element, type.GetRuntimeProperty("Type"), data.Type));
            }

            element.Value = data.Value;
            element.Visibility = data.Visibility;
            _documentElementIndex.AddLiteralInteger(element);
            OnElementDataMapped(data, element);

            return element;
        }

        /// <summary>
        /// Boolean literal; the value is copied without conversion.
        /// </summary>
        private ILiteralBoolean CreateLiteralBoolean(ILiteralBooleanData data, IElement owner)
        {
            var element = new LiteralBoolean(owner);
            var type = typeof(LiteralBoolean);
            if (data.AppliedStereotypes != null)
            {
                element.AppliedStereotypes = new List<IStereotype>();
                _collectionElementReferences.Add(new CollectionElementReference(element, type.GetRuntimeProperty("AppliedStereotypes"), data.AppliedStereotypes));
            }

            element.Id = _documentElementIndex.CreateElementId(data.Id);
            element.IsDeprecated = data.IsDeprecated;
            element.Name = data.Name;
            element.OwnedComments = data.OwnedComments?.Select(item => CreateComment(item, element)).ToList();
            element.TaggedValues = data.TaggedValues?.Select(item => CreateTaggedValueSpecification(item, element)).ToList();
            if (data.Type != null)
            {
                _singularElementReferences.Add(new SingularElementReference(element, type.GetRuntimeProperty("Type"), data.Type));
            }

            element.Value = data.Value;
            element.Visibility = data.Visibility;
            _documentElementIndex.AddLiteralBoolean(element);
            OnElementDataMapped(data, element);

            return element;
        }

        /// <summary>
        /// The realized interface is the Contract id link, queued so that an interface declared
        /// later in the tree, in the profiles or in a referenced document still resolves.
        /// </summary>
        private IInterfaceRealization CreateInterfaceRealization(IInterfaceRealizationData data, IElement owner)
        {
            var element = new InterfaceRealization(owner);
            var type = typeof(InterfaceRealization);
            if (data.AppliedStereotypes != null)
            {
                element.AppliedStereotypes = new List<IStereotype>();
                _collectionElementReferences.Add(new CollectionElementReference(element, type.GetRuntimeProperty("AppliedStereotypes"), data.AppliedStereotypes));
            }

            if (data.Contract != null)
            {
                _singularElementReferences.Add(new SingularElementReference(element, type.GetRuntimeProperty("Contract"), data.Contract));
            }

            element.Id = _documentElementIndex.CreateElementId(data.Id);
            element.OwnedComments = data.OwnedComments?.Select(item => CreateComment(item, element)).ToList();
            element.TaggedValues = data.TaggedValues?.Select(item => CreateTaggedValueSpecification(item, element)).ToList();
            _documentElementIndex.AddInterfaceRealization(element);
            OnElementDataMapped(data, element);

            return element;
        }

        /// <summary>
        /// Same shape as CreateClass but without the active flag and interface realizations.
        /// </summary>
        private IInterface CreateInterface(IInterfaceData data, IElement owner)
        {
            var element = new Interface(owner);
            var type = typeof(Interface);
            if (data.AppliedStereotypes != null)
            {
                element.AppliedStereotypes = new List<IStereotype>();
                _collectionElementReferences.Add(new CollectionElementReference(element, type.GetRuntimeProperty("AppliedStereotypes"), data.AppliedStereotypes));
            }

            element.Generalizations = data.Generalizations?.Select(item => CreateGeneralization(item, element)).ToList();
            element.Id = _documentElementIndex.CreateElementId(data.Id);
            element.IsAbstract = data.IsAbstract;
            element.IsDeprecated = data.IsDeprecated;
            element.IsFinalSpecialization = data.IsFinalSpecialization;
            element.IsInferred = data.IsInferred;
            element.IsLeaf = data.IsLeaf;
            element.Name = data.Name;
            element.OwnedAttributes = data.OwnedAttributes?.Select(item => CreateProperty(item, element)).ToList();
            element.OwnedComments = data.OwnedComments?.Select(item => CreateComment(item, element)).ToList();
            element.OwnedOperations = data.OwnedOperations?.Select(item => CreateOperation(item, element)).ToList();
            element.TaggedValues = data.TaggedValues?.Select(item => CreateTaggedValueSpecification(item, element)).ToList();
            element.Visibility = data.Visibility;
            _documentElementIndex.AddInterface(element);
            OnElementDataMapped(data, element);

            return element;
        }

        /// <summary>
        /// The parent classifier is given by the General id and filled in at resolution, while the
        /// owner is the specializing element. Generalizations are built for classes, stereotypes,
        /// data types, primitive types, interfaces, enumerations and associations.
        /// </summary>
        private IGeneralization CreateGeneralization(IGeneralizationData data, IElement owner)
        {
            var element = new Generalization(owner);
            var type = typeof(Generalization);
            if (data.AppliedStereotypes != null)
            {
                element.AppliedStereotypes = new List<IStereotype>();
                _collectionElementReferences.Add(new CollectionElementReference(element, type.GetRuntimeProperty("AppliedStereotypes"), data.AppliedStereotypes));
            }

            if (data.General != null)
            {
                _singularElementReferences.Add(new SingularElementReference(element, type.GetRuntimeProperty("General"), data.General));
            }

            element.Id = _documentElementIndex.CreateElementId(data.Id);
            element.IsSubstitutable = data.IsSubstitutable;
            element.OwnedComments = data.OwnedComments?.Select(item => CreateComment(item, element)).ToList();
            element.TaggedValues = data.TaggedValues?.Select(item => CreateTaggedValueSpecification(item, element)).ToList();
            _documentElementIndex.AddGeneralization(element);
            OnElementDataMapped(data, element);

            return element;
        }

        /// <summary>
        /// Literal of an enumeration, owned by it; its optional Specification value is built with
        /// the literal as owner.
        /// </summary>
        private IEnumerationLiteral CreateEnumerationLiteral(IEnumerationLiteralData data, IElement owner)
        {
            var element = new EnumerationLiteral(owner);
            var type = typeof(EnumerationLiteral);
            if (data.AppliedStereotypes != null)
            {
                element.AppliedStereotypes = new List<IStereotype>();
                _collectionElementReferences.Add(new CollectionElementReference(element, type.GetRuntimeProperty("AppliedStereotypes"), data.AppliedStereotypes));
            }

            element.Id = _documentElementIndex.CreateElementId(data.Id);
            element.IsDeprecated = data.IsDeprecated;
            element.Name = data.Name;
            element.Order = data.Order;
            element.OwnedComments = data.OwnedComments?.Select(item => CreateComment(item, element)).ToList();
            element.Specification = CreateValueSpecification(data.Specification, element);
            element.TaggedValues = data.TaggedValues?.Select(item => CreateTaggedValueSpecification(item, element)).ToList();
            element.Visibility = data.Visibility;
            _documentElementIndex.AddEnumerationLiteral(element);
            OnElementDataMapped(data, element);

            return element;
        }

        /// <summary>
        /// Builds an enumeration with its literals, attributes and operations. BaseType is a queued
        /// id link, resolved like a property's type.
        /// </summary>
        private IEnumeration CreateEnumeration(IEnumerationData data, IElement owner)
        {
            var element = new Enumeration(owner);
            var type = typeof(Enumeration);
            if (data.AppliedStereotypes != null)
            {
                element.AppliedStereotypes = new List<IStereotype>();
                _collectionElementReferences.Add(new CollectionElementReference(element, type.GetRuntimeProperty("AppliedStereotypes"), data.AppliedStereotypes));
            }

            if (data.BaseType != null)
            {
                _singularElementReferences.Add(new SingularElementReference(element, type.GetRuntimeProperty("BaseType"), data.BaseType));
            }

            element.Generalizations = data.Generalizations?.Select(item => CreateGeneralization(item, element)).ToList();
            element.Id = _documentElementIndex.CreateElementId(data.Id);
            element.IsAbstract = data.IsAbstract;
            element.IsDeprecated = data.IsDeprecated;
            element.IsFinalSpecialization = data.IsFinalSpecialization;
            element.IsInferred = data.IsInferred;
            element.IsLeaf = data.IsLeaf;
            element.Name = data.Name;
            element.OwnedAttributes = data.OwnedAttributes?.Select(item => CreateProperty(item, element)).ToList();
            element.OwnedComments = data.OwnedComments?.Select(item => CreateComment(item, element)).ToList();
            // Literals keep the order of the data list and their Order values as stored.
            element.OwnedLiterals = data.OwnedLiterals?.Select(item => CreateEnumerationLiteral(item, element)).ToList();
            element.OwnedOperations = data.OwnedOperations?.Select(item => CreateOperation(item, element)).ToList();
            element.TaggedValues = data.TaggedValues?.Select(item => CreateTaggedValueSpecification(item, element)).ToList();
            element.Visibility = data.Visibility;
            _documentElementIndex.AddEnumeration(element);
            OnElementDataMapped(data, element);

            return element;
        }

        /// <summary>
        /// Builds a reference with only location, name and path. Unlike
        /// ConvertDocumentReferenceData, it sets no status, takes Name directly instead of calling
        /// GetName() and leaves a Local path unresolved.
        /// </summary>
        private IDocumentReference CreateDocumentReference(IDocumentReferenceData data, IElement owner)
        {
            return new DocumentReference
            {
                Location = data.Location,
                Name = data.Name,
                Path = data.Path
            };
        }

        /// <summary>
        /// Comments can own further comments, so this recurses through OwnedComments as deep as the
        /// data goes. Body is copied unchanged.
        /// </summary>
        private IComment CreateComment(ICommentData data, IElement owner)
        {
            var element = new Comment(owner);
            var type = typeof(Comment);
            if (data.AppliedStereotypes != null)
            {
                element.AppliedStereotypes = new List<IStereotype>();
                _collectionElementReferences.Add(new CollectionElementReference(element, type.GetRuntimeProperty("AppliedStereotypes"), data.AppliedStereotypes));
            }

            element.Body = data.Body;
            element.Id = _documentElementIndex.CreateElementId(data.Id);
            element.OwnedComments = data.OwnedComments?.Select(item => CreateComment(item, element)).ToList();
            element.TaggedValues = data.TaggedValues?.Select(item => CreateTaggedValueSpecification(item, element)).ToList();
            _documentElementIndex.AddComment(element);
            OnElementDataMapped(data, element);

            return element;
        }

        /// <summary>
        /// OwnedEnds and MemberEnds differ. OwnedEnds are properties built here and owned by the
        /// association. MemberEnds is only a list of ids filled at resolution, so it can point at
        /// properties owned by classes elsewhere as well as at the owned ends.
        /// </summary>
        private IAssociation CreateAssociation(IAssociationData data, IElement owner)
        {
            var element = new Association(owner);
            var type = typeof(Association);
            if (data.AppliedStereotypes != null)
            {
                element.AppliedStereotypes = new List<IStereotype>();
                _collectionElementReferences.Add(new CollectionElementReference(element, type.GetRuntimeProperty("AppliedStereotypes"), data.AppliedStereotypes));
            }

            element.Generalizations = data.Generalizations?.Select(item => CreateGeneralization(item, element)).ToList();
            element.Id = _documentElementIndex.CreateElementId(data.Id);
            element.IsAbstract = data.IsAbstract;
            element.IsDeprecated = data.IsDeprecated;
            element.IsFinalSpecialization = data.IsFinalSpecialization;
            element.IsInferred = data.IsInferred;
            element.IsLeaf = data.IsLeaf;
            if (data.MemberEnds != null)
            {
                // The empty list is set first for the same reason as AppliedStereotypes:
                // resolution appends to the list it reads back from this property.
                element.MemberEnds = new List<IProperty>();
                _collectionElementReferences.Add(new CollectionElementReference(element, type.GetRuntimeProperty("MemberEnds"), data.MemberEnds));
            }

            element.Name = data.Name;
            element.OwnedComments = data.OwnedComments?.Select(item => CreateComment(item, element)).ToList();
            element.OwnedEnds = data.OwnedEnds?.Select(item => CreateProperty(item, element)).ToList();
            element.TaggedValues = data.TaggedValues?.Select(item => CreateTaggedValueSpecification(item, element)).ToList();
            element.Visibility = data.Visibility;
            _documentElementIndex.AddAssociation(element);
            OnElementDataMapped(data, element);

            return element;
        }

        /// <summary>
        /// Second pass of each document. It writes found elements into the queued properties
        /// through reflection, then empties both queues so the next document starts with none. Ids
        /// not found in ElementIndex.Instance are skipped without error: a singular property stays
        /// as it was (null if never set), and a collection simply lacks that entry.
        /// </summary>
        private void ResolveAndClearElementReferences()
        {
            foreach (var reference in _singularElementReferences)
            {
                if (ElementIndex.Instance.TryGetValue<IElement>(reference.ElementId, out var element))
                {
                    // PropertyInfo.SetValue throws ArgumentException when the found element is not
                    // assignable to the property's declared type, so an id that names the wrong
                    // kind of element stops the conversion here.
                    reference.ReferencingProperty.SetValue(reference.ContainingObject, element);
                }
            }

            foreach (var reference in _collectionElementReferences)
            {
                // Reads back the list the builder stored. Ids are appended in data order, and a
                // duplicate id adds the same element twice. Example: ids ["a", "x", "a"] with "x"
                // unknown give a list holding element a twice. Adding an element of the wrong type
                // through the non-generic IList throws ArgumentException.
                var list = (System.Collections.IList) reference.ReferencingProperty.GetValue(reference.ContainingObject);
                foreach (var id in reference.ElementIdList)
                {
                    if (ElementIndex.Instance.TryGetValue<IElement>(id, out var element))
                    {
                        list.Add(element);
                    }
                }

                // Writes back the same list instance that the appends above already changed in
                // place.
                reference.ReferencingProperty.SetValue(reference.ContainingObject, list);
            }

            // Clearing lets a nested document conversion and its caller share these lists. Records
            // left over would be resolved again by the next document, adding duplicate entries to
            // collections.
            _singularElementReferences.Clear();
            _collectionElementReferences.Clear();
        }
        #region ElementReference classes
        /// <summary>
        /// Common part of a queued link: the object whose property is set and the reflected
        /// property. The PropertyInfo comes from GetRuntimeProperty with a literal name, so a model
        /// property renamed without updating the string leaves null here. Resolution then fails
        /// with a NullReferenceException.
        /// </summary>
        private class ElementReference
        {
            public ElementReference(object containingObject, PropertyInfo referencingProperty)
            {
                ContainingObject = containingObject;
                ReferencingProperty = referencingProperty;
            }

            public object ContainingObject { get; }
            public PropertyInfo ReferencingProperty { get; }
        }

        /// <summary>
        /// Queued link to one element, resolved by assigning the element found for ElementId.
        /// </summary>
        private class SingularElementReference : ElementReference
        {
            public SingularElementReference(object containingObject, PropertyInfo referencingProperty, string elementId) : base(
                containingObject, referencingProperty)
            {
                ElementId = elementId;
            }

            public string ElementId { get; }
        }

        /// <summary>
        /// Queued link to many elements. It keeps the data's id collection itself and reads it only
        /// at resolution time.
        /// </summary>
        private class CollectionElementReference : ElementReference
        {
            public CollectionElementReference(object containingObject, PropertyInfo referencingProperty, ICollection<string> elementIdList) : base(
                containingObject, referencingProperty)
            {
                ElementIdList = elementIdList;
            }

            public ICollection<string> ElementIdList { get; }
        }
        #endregion
    }
}
