/*
 * Builds the serializable model element objects that the model serializers load and save.
 * ElementData holds what every element shares: an id, owned comments, applied stereotypes and
 * tagged values, plus the element kind that each concrete subclass reports.
 * ElementDataFactory.Create turns an ElementType into an empty instance of the matching class. The
 * named Create* helpers fill in names, ids, visibility, types and comments. Ids come from string
 * concatenation: packageable elements use their name as the id, and members join the owner id and
 * their name with an underscore, so ids are unique only if callers pass distinct names. Comment
 * text goes through CreateComments, and the "many" multiplicity goes through
 * CreateLiteralUnlimitedNaturalData.
 */
namespace CodeGen.Model.Serializable
{
    using CodeGen.Model;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    /// <summary>
    /// Base class for all serializable elements that can be loaded and saved with different model serializers.
    /// </summary>
    public abstract class ElementData : IElementData
    {
        /// <summary>
        /// Each concrete subclass returns a fixed kind here. ElementDataFactory.Create maps the
        /// same enum values back to their classes.
        /// </summary>
        public abstract ElementType ElementType { get; }

        /// <summary>
        /// Other elements refer to this element through this string: Type, General and MemberEnds
        /// in the factory below all hold ids, not object references.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Null when the factory got no comment text, because CreateComments returns null rather
        /// than an empty collection.
        /// </summary>
        public ICollection<ICommentData> OwnedComments { get; set; }

        public ICollection<string> AppliedStereotypes { get; set; }

        public ICollection<ITaggedValueSpecificationData> TaggedValues { get; set; }
    }

    /// <summary>
    /// A class that can be used to create element data instances.
    /// </summary>
    internal class ElementDataFactory
    {
        /// <summary>
        /// Returns a blank instance with no id, name or comments set. Callers must fill these in
        /// themselves.
        /// </summary>
        public static IElementData Create(ElementType elementType)
        {
            switch (elementType)
            {
                case ElementType.Class:
                    return new ClassData();
                case ElementType.Stereotype:
                    return new StereotypeData();
                case ElementType.Property:
                    return new PropertyData();
                case ElementType.Package:
                    return new PackageData();
                case ElementType.Profile:
                    return new ProfileData();
                case ElementType.DataType:
                    return new DataTypeData();
                case ElementType.PrimitiveType:
                    return new PrimitiveTypeData();
                case ElementType.Parameter:
                    return new ParameterData();
                case ElementType.Operation:
                    return new OperationData();
                case ElementType.Model:
                    return new ModelData();
                case ElementType.LiteralUnlimitedNatural:
                    return new LiteralUnlimitedNaturalData();
                case ElementType.LiteralString:
                    return new LiteralStringData();
                case ElementType.LiteralReal:
                    return new LiteralRealData();
                case ElementType.LiteralNull:
                    return new LiteralNullData();
                case ElementType.LiteralInteger:
                    return new LiteralIntegerData();
                case ElementType.LiteralBoolean:
                    return new LiteralBooleanData();
                case ElementType.InterfaceRealization:
                    return new InterfaceRealizationData();
                case ElementType.Interface:
                    return new InterfaceData();
                case ElementType.Generalization:
                    return new GeneralizationData();
                case ElementType.EnumerationLiteral:
                    return new EnumerationLiteralData();
                case ElementType.Enumeration:
                    return new EnumerationData();
                case ElementType.Comment:
                    return new CommentData();
                case ElementType.Association:
                    return new AssociationData();
                default:
                    // Any ElementType without a case above ends here, so a new element kind needs
                    // a new case before it can be created.
                    throw new ArgumentException($"Cannot create element data instance for element type {elementType}.", nameof(elementType));
            }
        }

        /// <summary>
        /// Creates a new ClassData instance.
        /// </summary>
        public static IClassData CreateClass(string nameAndId,
                                                    VisibilityKind visibility,
                                                    string ownedComments = null,
                                                    bool isAbstract = false,
                                                    ICollection<IPropertyData> ownedAttributes = null,
                                                    ICollection<IOperationData> ownedOperations = null)
        {
            // Create new data object
            var newClassData = CreatePackagableElement<ClassData>(nameAndId, visibility, ownedComments);
            // The collections passed in are stored by reference and may be null. Later changes the
            // caller makes to them show up in the class data.
            newClassData.IsAbstract = isAbstract;
            newClassData.OwnedAttributes = ownedAttributes;
            newClassData.OwnedOperations = ownedOperations;
            return newClassData;
        }

        public static IPropertyData CreateProperty(string ownerId,
                                                            string name,
                                                            VisibilityKind visibility,
                                                            string typeId,
                                                            string ownedComments = null,
                                                            bool isCollection = false)
        {
            var newPropertyData = new PropertyData();
            // For owner "Person" and name "Age" the id is "Person_Age". Two properties with the
            // same name on one owner get the same id.
            var id = ownerId + "_" + name;
            newPropertyData.Name = name;
            newPropertyData.Id = id;
            newPropertyData.Visibility = visibility;
            newPropertyData.Type = typeId;
            newPropertyData.OwnedComments = CreateComments(ownedComments);
            // Only the upper bound is set, to "*". The lower bound is left unset.
            if (isCollection)
            {
                // Create multiplicity
                newPropertyData.UpperValue = ElementDataFactory.CreateLiteralUnlimitedNaturalData(UnlimitedNatural.Infinity);
            }
            return newPropertyData;
        }

        /// <summary>
        /// Uses the same owner_name id pattern as CreateProperty and CreateOperation, with a
        /// direction instead of a visibility.
        /// </summary>
        public static IParameterData CreateParameter(string ownerId, 
                                                            string name, 
                                                            ParameterDirectionKind direction, 
                                                            string typeId,
                                                            string ownedComments = null,
                                                            bool isCollection = false)
        {
            var newParamData = new ParameterData();
            var id = ownerId + "_" + name;
            newParamData.Name = name;
            newParamData.Id = id;
            newParamData.Direction = direction;
            newParamData.Type = typeId;
            newParamData.OwnedComments = CreateComments(ownedComments);

            if (isCollection)
            {
                // Create multiplicity
                newParamData.UpperValue = ElementDataFactory.CreateLiteralUnlimitedNaturalData(UnlimitedNatural.Infinity);
            }
            return newParamData;
        }

        public static IOperationData CreateOperation(string ownerId,
                                                            string name, 
                                                            VisibilityKind visibility, 
                                                            string returnTypeId = null,
                                                            string ownedComments = null,
                                                            bool isAbstract = false)
        {
            // For owner "Person" and name "GetAge" the id is "Person_GetAge". Passing this id as
            // ownerId to CreateParameter gives parameter ids such as "Person_GetAge_value".
            var id = ownerId + "_" + name;
            var newOperationData = new OperationData
            {
                Name = name,
                Id = id,
                Visibility = visibility,
                IsAbstract = isAbstract,
                OwnedComments = CreateComments(ownedComments),
                OwnedParameters = new List<IParameterData>()
            };

            // Add return parameter if required
            if (returnTypeId != null)
            {
                // The return parameter has no name. Its id is the operation id plus "_Return", for
                // example "Person_GetAge_Return".
                newOperationData.OwnedParameters.Add(new ParameterData
                {
                    Direction = ParameterDirectionKind.Return,
                    Type = returnTypeId,
                    Id = id + "_Return"
                });
            }
            return newOperationData;
        }

        public static IGeneralizationData CreateGeneralization(INamedElementData owner, INamedElementData general)
        {
            // The comment text comes from the two names. Owner "Dog" and general "Animal" give
            // "Dog inherits Animal."
            return CreateGeneralization(owner.Id, general.Id, $"{owner.Name} inherits {general.Name}.");
        }

        public static IGeneralizationData CreateGeneralization(string ownerId, string generalId, string ownedComments = null)
        {
            // For "Dog" and "Animal" the id is "Dog_Animal_Generalization". The owner id goes into
            // the id only, because the generalization data stores just the General id.
            var id = ownerId + "_" + generalId + "_Generalization";
            var newGeneralizationData = new GeneralizationData
            {
                Id = id,
                General = generalId,
                OwnedComments = CreateComments(ownedComments)
            };

            return newGeneralizationData;
        }


        /// <summary>
        /// Both ends are created here and owned by the association. Their ids are nameAndId plus
        /// "_client" and "_supplier", and their types are the two classifier ids. Visibility is
        /// always Public.
        /// </summary>
        public static IAssociationData CreateBinaryAssociation(string nameAndId,
                                                                    string clientId,
                                                                    string supplierId,
                                                                    bool isCollection = false,
                                                                    string ownedComments = null)
        {
            var newAssociation = CreatePackagableElement<AssociationData>(nameAndId, VisibilityKind.Public, ownedComments);

            var clientEnd = new PropertyData
            {
                Id = nameAndId + "_client",
                Type = clientId
            };

            var supplierEnd = new PropertyData
            {
                Id = nameAndId + "_supplier",
                Type = supplierId
            };

            // OwnedEnds holds the end objects themselves, while MemberEnds below lists the same
            // ends by id.
            newAssociation.OwnedEnds = new List<IPropertyData>
            {
                clientEnd,
                supplierEnd
            };

            // Table 8.15 - Association::memberEnd and ownedEnd properties - B is the navigableOwnedEnd (?)
            // The propertytypes of the memberends have to be the associated classifiers
            newAssociation.MemberEnds = new[] { clientEnd.Id, supplierEnd.Id };

            // Only the supplier end gets the "*" upper bound. The client end keeps no
            // multiplicity.
            if (isCollection)
            {
                // Create multiplicity (only for upper value = collection)
                supplierEnd.UpperValue = ElementDataFactory.CreateLiteralUnlimitedNaturalData(UnlimitedNatural.Infinity);
            }

            return newAssociation;
        }
        /// <summary>
        /// In this overload the caller provides the supplier end, for example a property owned by a
        /// class. Only the client end is owned by the association, and supplierEnd.Id must already
        /// be set because it is copied into MemberEnds.
        /// </summary>
        public static IAssociationData CreateBinaryAssociation(string nameAndId,
                                                                   string clientId,
                                                                   IPropertyData supplierEnd,
                                                                   bool isCollection = false,
                                                                   string ownedComments = null)
        {
            var newAssociation = CreatePackagableElement<AssociationData>(nameAndId, VisibilityKind.Public, ownedComments);

            var clientEnd = new PropertyData
            {
                Id = nameAndId + "_client",
                Type = clientId
            };

            newAssociation.OwnedEnds = new List<IPropertyData>
            {
                clientEnd,
            };

            // Table 8.15 - Association::memberEnd and ownedEnd properties - B is the navigableOwnedEnd (?)
            // The propertytypes of the memberends have to be the associated classifiers
            newAssociation.MemberEnds = new[] { clientEnd.Id, supplierEnd.Id };

            // This writes the upper bound onto the caller's supplierEnd object, changing it
            // outside the association too.
            if (isCollection)
            {
                // Create multiplicity (only for upper value = collection)
                supplierEnd.UpperValue = ElementDataFactory.CreateLiteralUnlimitedNaturalData(UnlimitedNatural.Infinity);
            }

            return newAssociation;
        }

        /// <summary>
        /// Creates a new EnumerationData instance. The TBaseType is used to specify the 
        /// backing type for the enum, as well as the values of the enum literals.
        /// parameters are required to determine to which type the enum should be generated.
        /// </summary>
        public static IEnumerationData CreateEnumeration<TBaseType>(string nameAndId,
                                                                          VisibilityKind visibility,
                                                                          string ownedComments = null,
                                                                          params TBaseType[] literalValues)
        {
            var enumData = CreatePackagableElement<EnumerationData>(nameAndId, visibility, ownedComments);
            // The CLR type name selects the primitive id: int maps to the integer primitive,
            // string to string, and double to real. Any other TBaseType throws before any literal
            // is built.
            switch (typeof(TBaseType).Name)
            {
                case "Int32":
                    enumData.BaseType = Primitives.PRIMITIVE_INTEGER_ID;
                    break;
                case "String":
                    enumData.BaseType = Primitives.PRIMITIVE_STRING_ID;
                    break;
                case "Double":
                    enumData.BaseType = Primitives.PRIMITIVE_REAL_ID;
                    break;
                default:
                    throw new NotSupportedException($"Cannot create an enumeration with base type '{typeof(TBaseType).Name}'.");
            }
            // Null only when a caller passes null explicitly. OwnedLiterals then stays unset.
            // Calling with no values at all gives an empty list instead.
            if (literalValues != null)
            {
                // Create literals and their specifications
                var literals = new List<IEnumerationLiteralData>();
                foreach (var val in literalValues)
                {
                    // For enum "Color" and value 2 the id is "Color_2". Repeated values give
                    // repeated ids.
                    var literalId = $"{nameAndId}_{val}";
                    literals.Add(new EnumerationLiteralData
                    {
                        Id = literalId,
                        Name = enumData.BaseType == Primitives.PRIMITIVE_STRING_ID ? val.ToString() : $"Value{val.ToString()}",
                        Specification = CreateValueSpecification(enumData.BaseType, val)
                    });
                }
                enumData.OwnedLiterals = literals;
            }
            return enumData;
        }

        /// <summary>
        /// The name is also the id. Visibility is null here, not a VisibilityKind value. The
        /// extends list names the element kinds this stereotype can be applied to.
        /// </summary>
        public static IStereotypeData CreateStereotype(string name, string ownedComments, params ElementType[] extends)
        {
            // Create the basic stereotype
            var newStereotype = CreatePackagableElement<StereotypeData>(name, default(VisibilityKind?), ownedComments);
            // Add the extension data (what does this stereotype extend?)
            IEnumerable<IStereotypeExtensionData> stereotypeExtends = extends.Select(e => new StereotypeExtensionData { MetaClass = e }).ToList();
            newStereotype.Extends = stereotypeExtends.ToList();

            return newStereotype;
        }

        /// <summary>
        /// Unlike CreateProperty, this sets no visibility and no multiplicity. The id still follows
        /// the owner_name pattern.
        /// </summary>
        public static IPropertyData CreateMetaProperty(string ownerId, string name, string typeId, string ownedComments = null)
        {
            var newMetaPropData = new PropertyData();
            var id = ownerId + "_" + name;
            newMetaPropData.Name = name;
            newMetaPropData.Id = id;
            newMetaPropData.Type = typeId;
            newMetaPropData.OwnedComments = CreateComments(ownedComments);
            return newMetaPropData;
        }

        /// <summary>
        /// The typeId decides which literal class is built, and Convert does the conversion. For
        /// example, the integer id with value 3 gives a LiteralIntegerData holding 3. The literal
        /// gets no id or comments.
        /// </summary>
        private static IValueSpecificationData CreateValueSpecification<TType>(string typeId, TType value)
        {
            switch (typeId)
            {
                case Primitives.PRIMITIVE_STRING_ID:
                    return new LiteralStringData { Value = value.ToString() };
                case Primitives.PRIMITIVE_INTEGER_ID:
                    return new LiteralIntegerData { Value = Convert.ToInt32(value) };
                case Primitives.PRIMITIVE_REAL_ID:
                    return new LiteralRealData { Value = Convert.ToDouble(value) };
                default:
                    throw new NotSupportedException($"Cannot create a value specification with base type ${typeId}.");
            }
        }

        /// <summary>
        /// The name doubles as the id, so the id is unique only if the name is. The new()
        /// constraint lets one method build classes, associations, enumerations and stereotypes.
        /// </summary>
        public static TElement CreatePackagableElement<TElement>(string nameAndId, VisibilityKind? visibility, string ownedComments = null) where TElement : IPackageableElementData, new()
        {
            var element = new TElement();
            element.Name = nameAndId;
            element.Id = nameAndId;
            element.Visibility = visibility;
            element.OwnedComments = CreateComments(ownedComments);
            return element;
        }

        /// <summary>
        /// Like all literals from CreateLiteral, the result has no id or name, only the value and
        /// optional comments.
        /// </summary>
        public static ILiteralBooleanData CreateLiteralBoolean(bool value, string ownedComments = null)
        {
            var literalBoolean = CreateLiteral<LiteralBooleanData>(ownedComments);
            literalBoolean.Value = value;
            return literalBoolean;
        }


        /// <summary>
        /// Returns the same plain integer literal as CreateLiteralInteger.
        /// </summary>
        public static ILiteralIntegerData CreateLiteralEnumInteger(int value, string enumTypeId, string ownedComments = null)
        {
            return CreateLiteralInteger(value, ownedComments);
        }

        /// <summary>
        /// Returns the same plain string literal as CreateLiteralString.
        /// </summary>
        public static ILiteralStringData CreateLiteralEnumString(string value, string enumTypeId, string ownedComments = null)
        {
            return CreateLiteralString(value, ownedComments);
        }

        public static ILiteralStringData CreateLiteralString(string value, string ownedComments = null)
        {
            var literalString = CreateLiteral<LiteralStringData>(ownedComments);
            literalString.Value = value;
            return literalString;
        }

        public static ILiteralIntegerData CreateLiteralInteger(int value, string ownedComments = null)
        {
            var literalInteger = CreateLiteral<LiteralIntegerData>(ownedComments);
            literalInteger.Value = value;
            return literalInteger;
        }

        public static ILiteralUnlimitedNaturalData CreateLiteralUnlimitedNaturalData(UnlimitedNatural value, string ownedComments = null)
        {
            var unlimNatLiteral = CreateLiteral<LiteralUnlimitedNaturalData>(ownedComments);
            // The value is stored as a string. Infinity is written as "*", and every other value
            // uses UnlimitedNatural's ToString.
            unlimNatLiteral.Value = value.IsInfinity ? "*" : value.ToString();
            return unlimNatLiteral;
        }

        /// <summary>
        /// Sets only OwnedComments. Callers assign Value on the returned instance.
        /// </summary>
        public static TElement CreateLiteral<TElement>(string ownedComments = null) where TElement : ILiteralSpecificationData, new()
        {
            var element = new TElement();
            element.OwnedComments = CreateComments(ownedComments);
            return element;
        }

        /// <summary>
        /// Null input gives a null collection. Any other string, even an empty one, gives a
        /// one-comment collection.
        /// </summary>
        public static ICollection<ICommentData> CreateComments(string comments)
        {
            if (comments == null)
            {
                return null;
            }

            // The result is an array, so calling Add or Remove on the returned ICollection throws
            // NotSupportedException. Replace the collection instead of growing it.
            return new[]
            {
                new CommentData { Body = comments }
            };
        }
    }
}
