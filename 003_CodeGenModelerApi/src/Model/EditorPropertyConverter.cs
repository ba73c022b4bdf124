/*
 * Translates single property changes between the editor's JSON-facing shape and the model.
 * ToCmlProperty turns an editor field name and value into a model property name and value.
 * ToEditorProperty does the reverse, returning uncapitalized names plus a parent name for nested
 * fields. Along the way, id strings are resolved to elements, comment text is joined or split, and
 * JSON arrays become stereotype extensions or stereotype lists. Raw values are parsed into literal
 * value specifications according to the target type.
 */
using CodeGen.Model;
using Yellicode.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using System.ComponentModel.DataAnnotations;

namespace CodeGen.Modeler.Api.Model
{
    // This class provides methods to convert between DOM model and the CML model.
    // It has specific methods for enumeration literal specifications or tagged value specifications,
    // and a common method that tries to figure out the type by itself (given an owner element, such 
    // as a TypedElementEditor)
    public class EditorPropertyConverter
    {
        /// <summary>
        /// Converts a value from the editor model to an element property.
        /// </summary>
        /// <param name="editorPropertyName">The name of the editor property.</param>
        /// <param name="value">The value to convert. This might be a string, a number, a boolean or an array.</param>
        public static ElementPropertyInfo ToCmlProperty(IDocument document, IElement target, string editorPropertyName, object value)
        {
            string cmlName = editorPropertyName;
            // Strings are trimmed before mapping, so "  Order " becomes "Order"; other value types
            // pass through unchanged.
            if (value is string)
                value = Convert.ToString(value).Trim();
            object cmlValue = value;
            // The name is capitalized before matching, so "typeId" and "TypeId" both reach the
            // TypeId case. The default case keeps the name exactly as received.
            switch (NameUtility.Capitalize(editorPropertyName))
            {
                case nameof(TypedElementEditor.Name):
                    cmlName = "Name";
                    break;
                case nameof(TypedElementEditor.OwnedComments):
                    cmlName = "OwnedComments";
                    cmlValue = ConvertEditorComments(target, value);
                    break;
                case nameof(TypedElementEditor.TypeId):
                    cmlName = "Type";
                    // Looks the id up through GetElementIfVisible<IType>; a null value sets the
                    // model Type to null.
                    cmlValue = value != null ? document.GetElementIfVisible<IType>(Convert.ToString(value)) : null;
                    break;
                case nameof(EnumerationEditor.BaseTypeId):
                    cmlName = "BaseType";
                    cmlValue = value != null ? document.GetElementIfVisible<IType>(Convert.ToString(value)) : null;
                    break;
                case nameof(GeneralizationEditor.GeneralId):
                    cmlName = "General";
                    cmlValue = value != null ? document.GetElementIfVisible<IClassifier>(Convert.ToString(value)) : null;
                    break;
                case nameof(InterfaceRealizationEditor.ContractId):
                    cmlName = "Contract";
                    cmlValue = value != null ? document.GetElementIfVisible<IInterface>(Convert.ToString(value)) : null;
                    break;
                case nameof(StereotypeEditor.Extends):
                    cmlName = "Extends";
                    cmlValue = ConvertToStereotypeExtensions(value);
                    break;
                case nameof(ElementEditor.AppliedStereotypes):
                    cmlName = "AppliedStereotypes";
                    cmlValue = ConvertToStereotypeCollection(document, value);
                    break;
                case nameof(AssociationEndEditor.AssociationName):
                    // Mirrors ToEditorProperty, which reports a Name change on an association as
                    // AssociationName.
                    cmlName = "Name";
                    cmlValue = value;
                    break;
                default:
                    cmlName = editorPropertyName;
                    break;
            }
            return new ElementPropertyInfo()
            {
                Name = cmlName,
                Value = cmlValue,
            };
        }

        public static ElementPropertyInfo ToEditorProperty(IElement element, string cmlName, object cmlValue)
        {
            // Both name and value default to the model's own name and value, for cases that need
            // no conversion.
            object editorValue = cmlValue;
            string editorName = cmlName;
            string parentName = null;
            switch (cmlName)
            {
                case nameof(INamedElement.Name):
                    editorName = nameof(ElementEditor.Name);
                    // If this is an association, set a dedicated AssociationName
                    if (element.IsAssociation())
                        editorName = nameof(AssociationEndEditor.AssociationName);
                    break;
                case nameof(IElement.OwnedComments):
                    editorName = nameof(ElementEditor.OwnedComments);
                    editorValue = ConvertElementComments(element);
                    break;
                case nameof(ITypedElement.Type):
                    editorName = nameof(TypedElementEditor.TypeId);
                    // Element references are returned as ids. The cast requires the element to be
                    // an ITypedElement whenever the Type property is reported.
                    editorValue = ((ITypedElement)element).Type?.Id;
                    break;
                case nameof(IEnumeration.BaseType):
                    editorName = nameof(EnumerationEditor.BaseTypeId);
                    editorValue = ((IEnumeration)element).BaseType?.Id;
                    break;
                case nameof(IGeneralization.General):
                    editorName = nameof(GeneralizationEditor.GeneralId);
                    editorValue = ((IGeneralization)element).General?.Id;
                    break;
                case nameof(IInterfaceRealization.Contract):
                    editorName = nameof(InterfaceRealizationEditor.ContractId);
                    editorValue = ((IInterfaceRealization)element).Contract?.Id;
                    break;
                case nameof(IElement.Owner):
                    // The name stays "Owner", but the value becomes the owner's id, or null when
                    // there is no owner.
                    editorValue = element.Owner?.Id;
                    break;
                case nameof(IEnumerationLiteral.Specification):
                    // For an enumeration literal, the change is reported as the nested field
                    // specification.stringValue. For any other element it is treated as a tagged
                    // value's specification: it is taken from cmlValue and reported under
                    // taggedValues.
                    if (element.IsEnumerationLiteral())
                    {
                        editorName = nameof(ValueSpecificationEditor.StringValue);
                        parentName = nameof(EnumerationLiteralEditor.Specification);
                        editorValue = ((IEnumerationLiteral)element).Specification?.GetStringValue(); // Just pick up the string value
                    }
                    else
                    {
                        editorName = nameof(ValueSpecificationEditor.StringValue);
                        parentName = nameof(ElementEditor.TaggedValues);
                        // Here cmlValue must be an IValueSpecification or null, otherwise the cast
                        // throws.
                        editorValue = ((IValueSpecification)cmlValue)?.GetStringValue(); // Just pick up the string value
                    }
                    break;
                case nameof(IParameter.DefaultValue):
                    // Parameters and properties report this as defaultValue.stringValue. For any
                    // other element, the name and value stay as received.
                    if (element.IsParameter())
                    {
                        parentName = nameof(ParameterEditor.DefaultValue);
                        editorName = nameof(ValueSpecificationEditor.StringValue);
                        editorValue = ((IParameter)element).DefaultValue?.GetStringValue();
                    }
                    else if (element.IsProperty())
                    {
                        parentName = nameof(PropertyEditor.DefaultValue);
                        editorName = nameof(ValueSpecificationEditor.StringValue);
                        editorValue = ((IProperty)element).DefaultValue?.GetStringValue();
                    }
                    break;
                case nameof(IStereotype.Extends):
                    editorName = nameof(StereotypeEditor.Extends);
                    editorValue = ConvertFromStereotypeExtensions(((IStereotype)element).Extends);
                    break;
                case nameof(IElement.AppliedStereotypes):
                    editorName = nameof(ElementEditor.AppliedStereotypes); // In uncapitalized version
                    editorValue = ConvertFromStereotypeCollection(element.GetAppliedStereotypes());
                    break;
                case nameof(IPackage.AppliedProfiles):
                    editorName = nameof(ProfileApplicationInfo.AppliedProfiles);
                    editorValue = ((IPackage)element).GetAppliedProfiles().Select(p => p.Id).ToList();
                    break;
                default:
                    editorName = cmlName;
                    break;
            }
            // Names are uncapitalized here. For example, "BaseType" comes back as "baseTypeId",
            // and a literal's specification comes back as name "stringValue" with parent
            // "specification".
            return new ElementPropertyInfo()
            {
                Name = NameUtility.Uncapitalize(editorName),
                ParentName = parentName != null ? NameUtility.Uncapitalize(parentName) : null,
                Value = editorValue,
            };
        }

        /// <summary>
        /// Returns null when the element has no comment collection. Otherwise it joins, with
        /// Environment.NewLine, the bodies of the comments kept by WhereIsVisible(true); an empty
        /// collection gives an empty string.
        /// </summary>
        public static string ConvertElementComments(IElement element)
        {
            if (element.OwnedComments == null)
                return null;

            return string.Join(Environment.NewLine, element.OwnedComments?.WhereIsVisible(true).Select(c => c.Body));
        }

        /// <summary>
        /// Null or whitespace-only text gives null. Any other text becomes exactly one new comment,
        /// so text joined from several comments is written back as one.
        /// </summary>
        public static IComment[] ConvertEditorComments(IElement element, object value)
        {
            if (value == null)
                return null;

            string strValue = Convert.ToString(value);
            if (string.IsNullOrWhiteSpace(strValue))
                return null;

            return new IComment[] { ElementFactory.CreateComment(element, strValue) };
        }

        public static IValueSpecification ConvertToEnumerationLiteralSpecification(IEnumerationLiteral literal, object value)
        {
            // Returns null when the literal's enumeration has no base type, because the value can
            // only be parsed against that base type.
            var enumeration = literal.Enumeration;
            if (enumeration.BaseType == null)
                return null;

            return ConvertToValueSpecification(literal, enumeration.BaseType, value);
        }

        /// <summary>
        /// Converts the specified value to a valid default value specification for the specified element owner.
        /// </summary>
        public static IValueSpecification ConvertToDefaultValue(ITypedElement owner, object value)
        {
            // Returns null when the owner has no visible type.
            var type = owner.GetTypeIfVisible();
            if (type == null)
                return null;
            return ConvertToValueSpecification(owner, type, value);
        }

        public static IValueSpecification ConvertToTaggedValueSpecification(IElement owner, IDocument document, IProperty definition, object value)
        {
            // Unlike the other converters, a missing definition, or one without a visible type,
            // throws instead of returning null.
            if (definition == null)
                throw new ArgumentNullException(nameof(definition));
            var type = definition.GetTypeIfVisible();
            if (type == null)
                throw new ModelUpdateException($"Could not create tagged value specification for element '{owner.Id}'. Tag definition with id '{definition.Id} does not have a valid type.");

            return ConvertToValueSpecification(owner, type, value);
        }

        /// <summary>
        /// Null and empty-string values give null. An enumeration type is replaced by its base
        /// type, and a non-primitive type gives null. For example, an integer primitive turns the
        /// value 42 into "42" and passes it to ParseLiteralInteger. An unrecognized primitive id
        /// falls back to a string literal.
        /// </summary>
        static IValueSpecification ConvertToValueSpecification(IElement owner, IType type, object value)
        {
            if (type == null)
                throw new ArgumentNullException(nameof(type));

            if (value == null)
                return null;

            string stringValue = value.ToString();
            if (stringValue.Length == 0)
                return null;

            var actualType = type;
            if (actualType.IsEnumeration())
            {
                // Take the base type of the enumeration
                actualType = ((IEnumeration)actualType).BaseType;
                if (actualType == null)
                    return null;
            }

            if (!actualType.IsPrimitiveType())
                return null;

            switch (actualType.Id)
            {
                case Primitives.PRIMITIVE_INTEGER_ID:
                    return ElementFactory.ParseLiteralInteger(owner, stringValue);
                case Primitives.PRIMITIVE_REAL_ID:
                    return ElementFactory.ParseLiteralReal(owner, stringValue);
                case Primitives.PRIMITIVE_STRING_ID:
                    return ElementFactory.CreateLiteralString(owner, stringValue);
                case Primitives.PRIMITIVE_BOOLEAN_ID:
                    return ElementFactory.ParseLiteralBoolean(owner, stringValue);
                default:
                    return ElementFactory.CreateLiteralString(owner, stringValue);
            }
        }
        static ICollection<IStereotypeExtension> ConvertToStereotypeExtensions(object value)
        {
            // Json.NET deserializes an untyped array as a JArray. Anything else, including null,
            // gives null. Each entry is read as an ElementType and becomes one stereotype
            // extension.
            var jArray = value as JArray;
            if (jArray == null)
                return null;
            return jArray.ToObject<ElementType[]>().Select(e => ElementFactory.CreateStereotypeExtension(e)).ToList();
        }

        public static ICollection<ElementType> ConvertFromStereotypeExtensions(IEnumerable<IStereotypeExtension> stereotypeExtensions)
        {
            // A null input gives an empty list rather than null.
            if (stereotypeExtensions == null)
                return new List<ElementType>(0);
            return stereotypeExtensions.Select(e => e.MetaClass).ToList();
        }

        static ICollection<IStereotype> ConvertToStereotypeCollection(IDocument document, object value)
        {
            var jArray = value as JArray;
            // Expects a JArray of stereotype ids; a missing or non-array value gives null.
            string[] ids = jArray?.ToObject<string[]>();
            if (ids == null)
                return null;
            return document.GetElements<IStereotype>(ids).ToList();
        }

        public static ICollection<string> ConvertFromStereotypeCollection(IEnumerable<IStereotype> stereotypes)
        {
            // Returns ids in the order of the given stereotypes. The input must not be null, since
            // Select throws on null.
            return stereotypes.Select(s => s.Id).ToList();
        }
    }

    /// <summary>
    /// ParentName is set only by ToEditorProperty, for fields nested in an object such as a default
    /// value or a specification.
    /// </summary>
    public class ElementPropertyInfo
    {
        public string Name { get; set; }
        public string ParentName { get; set; }
        public object Value { get; set; }
    }
}
