/*
 * Builds the serializable data tree from the live model by walking down from the document. Convert
 * fills in the document's data, and package contents pass through CreatePackageableElementData,
 * which switches on ElementType to pick a Create method. Each Create method chains the Map
 * helpers, from the most specific one down to MapElement, to copy the shared fields. Contained
 * elements that are themselves deleted are left out. References to other elements become ids
 * through GetId and GetIds, which also check owners and yield null for hidden targets. Convert
 * assigns a new id to a document that has none.
 */
using System.Linq;
using CodeGen.Model;
using CodeGen.Model.Serializable;
using System.Collections.Generic;

namespace CodeGen.Model.Serializable
{
    /// <summary>
    /// Converts a true UML data model into a data model that can be serialized. This is the inverse of the <see cref="DataToModelConverter"/>.
    /// Deleted elements and deleted document references are left out, references to other elements are written as ids.
    /// </summary>
    public class ModelToDataConverter
    {
        /// <summary>
        /// Returns the data form of the whole document; baseDirectory is the folder that local
        /// reference paths are made relative to. Model and Profiles become null when they are
        /// absent or deleted. References stays null when the source has none, rather than becoming
        /// an empty list.
        /// </summary>
        public IDocumentData Convert(IDocument document, string baseDirectory)
        {
            // A new document has no id yet: give it one now, so that the saved file can be loaded again.
            if (string.IsNullOrWhiteSpace(document.Id))
            {
                // This writes back into the live document, so the caller's document keeps the new
                // id and a later save reuses it.
                document.Id = UniqueId.CreateNew();
            }

            return new DocumentData
            {
                Creator = document.Creator,
                Id = document.Id,
                Model = document.Model != null && IsVisible(document.Model) ? CreateModelData(document.Model) : null,
                ModelTypeName = document.ModelTypeName,
                ModelTypeVersion = document.ModelTypeVersion,
                Profiles = document.Profiles != null && IsVisible(document.Profiles) ? CreateModelData(document.Profiles) : null,
                References = document.References?
                    .Where(item => item.Status != DocumentReferenceStatus.Deleted)
                    .Select(item => CreateDocumentReferenceData(item, baseDirectory))
                    .ToList()
            };
        }

        /// <summary>
        /// Copies the location, name and path; for a local reference, the path copied here is then
        /// replaced by a relative one.
        /// </summary>
        private IDocumentReferenceData CreateDocumentReferenceData(IDocumentReference reference, string baseDirectory)
        {
            var data = new DocumentReferenceData
            {
                Location = reference.Location,
                Name = reference.Name,
                Path = reference.Path
            };

            // Local files are stored relative to the document's directory; npm references keep their path.
            if (reference.Location == DocumentLocationKind.Local)
            {
                data.Path = NodeJsPath.MakeRelative(baseDirectory, reference.Path);
            }

            return data;
        }

        /// <summary>
        /// Returns true if the element itself is not deleted. Its owners are not checked: these were checked when converting them.
        /// </summary>
        private static bool IsVisible(IElement element)
        {
            // Passing false skips the walk over the owners. For an association, the check still
            // requires every member end to have a visible type, so an association whose end type
            // is deleted is dropped from its package.
            return element.IsVisible(false);
        }

        /// <summary>
        /// Gets the id of a referenced element, or null if there is no such element or if it has been deleted.
        /// </summary>
        private static string GetId(IElement element)
        {
            // Unlike the IsVisible helper above, this also checks owners, because the referenced
            // element may sit anywhere in the model. An unmarked element inside a deleted package
            // still yields null.
            return element != null && element.IsVisible() ? element.Id : null;
        }

        private static ICollection<string> GetIds<TElement>(IEnumerable<TElement> elements) where TElement : IElement
        {
            // A null input gives null, not an empty list. Hidden elements are skipped, so three
            // applied stereotypes with one of them deleted give a list of two ids.
            return elements?.Where(item => item.IsVisible()).Select(item => item.Id).ToList();
        }

        private void MapElement(IElement source, IElementData target)
        {
            // Copies the fields every element has; every Map and Create method reaches this one,
            // either directly or through MapNamedElement.
            target.AppliedStereotypes = GetIds(source.AppliedStereotypes);
            target.Id = source.Id;
            target.OwnedComments = source.OwnedComments?.Where(IsVisible).Select(item => CreateCommentData(item)).ToList();
            // A tagged value is kept only if its definition exists and is visible along with its
            // owners. The cast lets ToList build a list of the interface type. A null
            // Specification is written as null.
            target.TaggedValues = source.TaggedValues?
                .Where(item => GetId(item.Definition) != null)
                .Select(item => (ITaggedValueSpecificationData) new TaggedValueSpecificationData(item.Definition.Id, CreateValueSpecificationData(item.Specification)))
                .ToList();
        }

        private void MapNamedElement(INamedElement source, INamedElementData target)
        {
            // Element fields are filled first, then the named-element ones. Value specifications,
            // literals, properties, parameters and operations start their mapping here.
            MapElement(source, target);
            target.IsDeprecated = source.IsDeprecated;
            target.Name = source.Name;
            target.Visibility = source.Visibility;
        }

        private void MapPackage(IPackage source, IPackageData target)
        {
            // Packages, models and profiles all share this method. The nested packaged elements
            // recurse through CreatePackageableElementData, so one call converts the whole tree
            // below the package.
            MapNamedElement(source, target);
            // Applied profiles are written as ids, and profiles that are deleted or sit under a
            // deleted owner are left out.
            target.AppliedProfiles = GetIds(source.AppliedProfiles);
            target.IsNamespaceRoot = source.IsNamespaceRoot;
            // The built-in primitives are referenced by id, never embedded.
            target.PackagedElements = source.PackagedElements?
                .Where(item => IsVisible(item) && !Primitives.IsPrimitiveId(item.Id))
                .Select(item => CreatePackageableElementData(item))
                .ToList();
            target.Sorting = source.Sorting;
        }

        private void MapClassifier(IClassifier source, IClassifierData target)
        {
            MapNamedElement(source, target);
            // Only generalizations that are not themselves deleted are kept, and each one's target
            // becomes an id.
            target.Generalizations = source.Generalizations?.Where(IsVisible).Select(item => CreateGeneralizationData(item)).ToList();
            target.IsAbstract = source.IsAbstract;
            target.IsFinalSpecialization = source.IsFinalSpecialization;
            target.IsInferred = source.IsInferred;
            target.IsLeaf = source.IsLeaf;
        }

        private void MapMemberedClassifier(IMemberedClassifier source, IMemberedClassifierData target)
        {
            MapClassifier(source, target);
            // Owned attributes and operations are embedded in full, with deleted ones skipped.
            target.OwnedAttributes = source.OwnedAttributes?.Where(IsVisible).Select(item => CreatePropertyData(item)).ToList();
            target.OwnedOperations = source.OwnedOperations?.Where(IsVisible).Select(item => CreateOperationData(item)).ToList();
        }

        private void MapMultiplicityElement(IMultiplicityElement source, IMultiplicityElementData target)
        {
            // This does not copy the named-element fields, so CreatePropertyData and
            // CreateParameterData also call MapNamedElement. Missing bounds stay null.
            target.IsOrdered = source.IsOrdered;
            target.IsUnique = source.IsUnique;
            target.LowerValue = CreateValueSpecificationData(source.LowerValue);
            target.UpperValue = CreateValueSpecificationData(source.UpperValue);
        }

        private IPackageableElementData CreatePackageableElementData(IPackageableElement element)
        {
            // Dispatch follows the reported ElementType, not the runtime type. Model and Profile
            // have their own cases so that they keep their specific data classes. An element whose
            // ElementType disagrees with its interface fails at the cast.
            switch (element.ElementType)
            {
                case ElementType.Package:
                    return CreatePackageData((IPackage) element);
                case ElementType.Model:
                    return CreateModelData((IModel) element);
                case ElementType.Profile:
                    return CreateProfileData((IProfile) element);
                case ElementType.Association:
                    return CreateAssociationData((IAssociation) element);
                case ElementType.Class:
                    return CreateClassData((IClass) element);
                case ElementType.Stereotype:
                    return CreateStereotypeData((IStereotype) element);
                case ElementType.DataType:
                    return CreateDataTypeData((IDataType) element);
                case ElementType.Enumeration:
                    return CreateEnumerationData((IEnumeration) element);
                case ElementType.PrimitiveType:
                    return CreatePrimitiveTypeData((IPrimitiveType) element);
                case ElementType.Interface:
                    return CreateInterfaceData((IInterface) element);
                default:
                    // Any other element type among the packaged elements, such as an operation or
                    // a property, stops the whole conversion with this exception.
                    throw new System.Runtime.Serialization.SerializationException($"Error converting model. Could not map PackageableElement of type {element.ElementType}");
            }
        }

        private IValueSpecificationData CreateValueSpecificationData(IValueSpecification element)
        {
            // Default values, bounds and literal specifications are often absent, so null maps to
            // null instead of failing.
            if (element == null)
            {
                return null;
            }

            IValueSpecificationData data;
            switch (element.ElementType)
            {
                case ElementType.LiteralBoolean:
                    data = new LiteralBooleanData { Value = ((ILiteralBoolean) element).Value };
                    break;
                case ElementType.LiteralInteger:
                    data = new LiteralIntegerData { Value = ((ILiteralInteger) element).Value };
                    break;
                case ElementType.LiteralNull:
                    data = new LiteralNullData();
                    break;
                case ElementType.LiteralReal:
                    data = new LiteralRealData { Value = ((ILiteralReal) element).Value };
                    break;
                case ElementType.LiteralString:
                    data = new LiteralStringData { Value = ((ILiteralString) element).Value };
                    break;
                case ElementType.LiteralUnlimitedNatural:
                    // The unlimited natural is stored as the string that ToString gives for its
                    // Value, not as a number.
                    data = new LiteralUnlimitedNaturalData { Value = ((ILiteralUnlimitedNatural) element).Value.ToString() };
                    break;
                default:
                    // Any other kind of value specification stops the conversion.
                    throw new System.Runtime.Serialization.SerializationException($"Error converting model. Could not map ValueSpecification of type {element.ElementType}");
            }

            // Value specifications are named elements, so their id, name, comments and tagged
            // values are copied after the literal-specific value.
            MapNamedElement(element, data);
            // The type becomes an id, or null when it is missing or hidden.
            data.Type = GetId(element.Type);
            return data;
        }

        private IModelData CreateModelData(IModel element)
        {
            var data = new ModelData();
            MapPackage(element, data);
            return data;
        }

        private IPackageData CreatePackageData(IPackage element)
        {
            var data = new PackageData();
            MapPackage(element, data);
            return data;
        }

        private IProfileData CreateProfileData(IProfile element)
        {
            var data = new ProfileData();
            MapPackage(element, data);
            // A profile's data is a package's data plus SafeName.
            data.SafeName = element.SafeName;
            return data;
        }

        private IClassData CreateClassData(IClass element)
        {
            var data = new ClassData();
            MapMemberedClassifier(element, data);
            // Only classes and stereotypes carry interface realizations; each realized interface
            // is written as an id.
            data.InterfaceRealizations = element.InterfaceRealizations?.Where(IsVisible).Select(item => CreateInterfaceRealizationData(item)).ToList();
            data.IsActive = element.IsActive;
            return data;
        }

        private IStereotypeData CreateStereotypeData(IStereotype element)
        {
            var data = new StereotypeData();
            MapMemberedClassifier(element, data);
            // Extensions are not elements, so none of them is filtered for deletion; each one is
            // copied as its required flag and meta class.
            data.Extends = element.Extends?
                .Select(item => (IStereotypeExtensionData) new StereotypeExtensionData { IsRequired = item.IsRequired, MetaClass = item.MetaClass })
                .ToList();
            data.InterfaceRealizations = element.InterfaceRealizations?.Where(IsVisible).Select(item => CreateInterfaceRealizationData(item)).ToList();
            data.IsActive = element.IsActive;
            data.SafeName = element.SafeName;
            return data;
        }

        private IInterfaceData CreateInterfaceData(IInterface element)
        {
            var data = new InterfaceData();
            MapMemberedClassifier(element, data);
            return data;
        }

        private IDataTypeData CreateDataTypeData(IDataType element)
        {
            var data = new DataTypeData();
            MapMemberedClassifier(element, data);
            return data;
        }

        private IPrimitiveTypeData CreatePrimitiveTypeData(IPrimitiveType element)
        {
            var data = new PrimitiveTypeData();
            MapMemberedClassifier(element, data);
            return data;
        }

        private IEnumerationData CreateEnumerationData(IEnumeration element)
        {
            var data = new EnumerationData();
            MapMemberedClassifier(element, data);
            // The base type is written as an id, or as null when it is missing or hidden.
            data.BaseType = GetId(element.BaseType);
            // Deleted literals are left out, and each kept literal carries its own Order.
            data.OwnedLiterals = element.OwnedLiterals?.Where(IsVisible).Select(item => CreateEnumerationLiteralData(item)).ToList();
            return data;
        }

        private IEnumerationLiteralData CreateEnumerationLiteralData(IEnumerationLiteral element)
        {
            var data = new EnumerationLiteralData();
            MapNamedElement(element, data);
            data.Order = element.Order;
            data.Specification = CreateValueSpecificationData(element.Specification);
            return data;
        }

        private IAssociationData CreateAssociationData(IAssociation element)
        {
            var data = new AssociationData();
            // Associations use MapClassifier rather than MapMemberedClassifier, so no attributes
            // or operations are written for them.
            MapClassifier(element, data);
            // Member ends are written only as ids, while owned ends are embedded in full below;
            // ends owned by a classifier are written among that classifier's attributes.
            data.MemberEnds = GetIds(element.MemberEnds);
            data.OwnedEnds = element.OwnedEnds?.Where(IsVisible).Select(item => CreatePropertyData(item)).ToList();
            return data;
        }

        private IGeneralizationData CreateGeneralizationData(IGeneralization element)
        {
            var data = new GeneralizationData();
            MapElement(element, data);
            // A generalization whose general classifier is hidden is still written, with a null
            // General.
            data.General = GetId(element.General);
            data.IsSubstitutable = element.IsSubstitutable;
            return data;
        }

        private IInterfaceRealizationData CreateInterfaceRealizationData(IInterfaceRealization element)
        {
            var data = new InterfaceRealizationData();
            MapElement(element, data);
            // A realization whose contract is hidden is still written, with a null Contract.
            data.Contract = GetId(element.Contract);
            return data;
        }

        private IPropertyData CreatePropertyData(IProperty element)
        {
            var data = new PropertyData();
            MapNamedElement(element, data);
            MapMultiplicityElement(element, data);
            data.Aggregation = element.Aggregation;
            // A missing default value is written as null.
            data.DefaultValue = CreateValueSpecificationData(element.DefaultValue);
            data.IsDerived = element.IsDerived;
            data.IsDerivedUnion = element.IsDerivedUnion;
            data.IsID = element.IsID;
            data.IsLeaf = element.IsLeaf;
            data.IsNavigable = element.IsNavigable;
            data.IsReadOnly = element.IsReadOnly;
            data.IsStatic = element.IsStatic;
            data.Order = element.Order;
            // A property whose type is deleted is still written, with a null Type.
            data.Type = GetId(element.Type);
            return data;
        }

        private IOperationData CreateOperationData(IOperation element)
        {
            var data = new OperationData();
            MapNamedElement(element, data);
            data.IsAbstract = element.IsAbstract;
            data.IsConstructor = element.IsConstructor;
            data.IsLeaf = element.IsLeaf;
            data.IsQuery = element.IsQuery;
            data.IsStatic = element.IsStatic;
            data.Order = element.Order;
            // Parameters are embedded in full, with deleted ones skipped.
            data.OwnedParameters = element.OwnedParameters?.Where(IsVisible).Select(item => CreateParameterData(item)).ToList();
            return data;
        }

        private IParameterData CreateParameterData(IParameter element)
        {
            var data = new ParameterData();
            MapNamedElement(element, data);
            MapMultiplicityElement(element, data);
            data.DefaultValue = CreateValueSpecificationData(element.DefaultValue);
            data.Direction = element.Direction;
            data.IsException = element.IsException;
            data.IsStream = element.IsStream;
            data.Order = element.Order;
            // As with properties, a parameter whose type is hidden is written with a null Type.
            data.Type = GetId(element.Type);
            return data;
        }

        private ICommentData CreateCommentData(IComment element)
        {
            var data = new CommentData();
            MapElement(element, data);
            // The body is copied as it is, after MapElement has copied the comment's id and its
            // own comments.
            data.Body = element.Body;
            return data;
        }
    }
}
