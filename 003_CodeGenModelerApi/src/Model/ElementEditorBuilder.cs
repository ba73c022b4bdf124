using System;
using System.Collections.Generic;
using System.Linq;
using CodeGen.Model;
using CodeGen.Model.Extensions;

namespace CodeGen.Modeler.Api.Model
{
    /// <summary>
    /// A Builder object for <see cref="ElementEditor"/> objects.
    /// </summary>
    /// <typeparam name="TElement"></typeparam>
    /// <typeparam name="TEditor"></typeparam>
    public abstract class ElementEditorBuilder<TElement, TEditor> : IElementEditorBuilder
        where TEditor : ElementEditor, new()
        where TElement : class, IElement
    {
        private readonly TElement _element;
        private readonly string _name;                

        /// <summary>
        /// The Model that is currently open.
        /// </summary>
        protected IModel Model { get; }

        /// <summary>
        /// Initializes a new instance of an ElementEditorBuilder object for the specified element.
        /// </summary>
        /// <param name="model">The Model that is currently open.</param>
        /// <param name="element">The element to build an ElementEditor for.</param>
        /// <param name="name">The name of the ElementEditor shown in the ElementEditor's caption.</param>
        protected ElementEditorBuilder(IModel model, TElement element, string name)
        {
            Model = model ?? throw new ArgumentNullException(nameof(model));
            _element = element ?? throw new ArgumentNullException(nameof(element));
            // Only the model and the element are checked; the name may be null.
            _name = name;
        }

        /// <summary>
        /// Builds a new instance of the <see cref="TEditor"/>.
        /// </summary>
        /// <returns></returns>
        public TEditor Build()
        {
            TEditor editor = new TEditor();
            Init(_element, editor);
            return editor;
        }

        /// <summary>
        /// Lets callers that hold only the non-generic interface build an editor without knowing
        /// TEditor.
        /// </summary>
        ElementEditor IElementEditorBuilder.Build()
        {
            return Build();
        }

        /// <summary>
        /// Initializes the specified editor to be used in a user interface.
        /// </summary>
        /// <param name="element">The element to create an editor for.</param>
        /// <param name="editor">The editor to initialize.</param>
        /// <returns></returns>
        protected virtual void Init(TElement element, TEditor editor)
        {
            // Sets the fields every editor shares, then its stereotypes and tagged values.
            editor.Name = _name;            
            editor.ElementId = element.Id;
            editor.OwnerId = element.Owner?.Id;
            editor.ElementType = element.ElementType;
            // Only the Profiles model kind is kept; every other model kind is shown as Model.
            editor.ModelKind = this.Model.ModelKind == CodeGen.Model.ModelKind.Profiles ? ModelKind.Profiles : ModelKind.Model;
            editor.OwnedComments = EditorPropertyConverter.ConvertElementComments(element);
            InitStereotypeApplication(element, editor);
        }

        /// <summary>
        /// Initializes extendable meta classes
        /// </summary>
        /// <param name="element"></param>
        /// <param name="editor"></param>
        private static void InitStereotypeApplication(TElement element, TEditor editor)
        {
            // If the element type is not extendable (e.g. a Profile), we'll skip the stereotype part
            if (StereotypeExtensions.GetExtendableMetaClasses().All(c => c != element.ElementType)) return;

            // Non-abstract stereotypes that extend this element type, taken from all profiles
            // applied to the nearest package or to the element itself.
            var applicableStereotypes = element.GetParentPackageOrSelf().GetAllAppliedProfiles()
                .SelectMany(p => p.GetStereotypes().Where(s => !s.IsAbstract && s.ExtendsElementType(element.ElementType)))
                .Select(StereotypeInfo.Create).ToList();

            // Without applicable stereotypes the editor gets neither applied stereotypes nor
            // tagged values, even if the element has stereotypes applied.
            if (applicableStereotypes.Count == 0) return;
            var appliedStereotypes = element.GetAppliedStereotypes().ToList();

            editor.ApplicableStereotypes = applicableStereotypes;            
            editor.AppliedStereotypes = EditorPropertyConverter.ConvertFromStereotypeCollection(appliedStereotypes);
            InitTaggedValues(element, editor, appliedStereotypes);
        }

        private static void InitTaggedValues(IElement element, TEditor editor, ICollection<IStereotype> appliedStereotypes)
        {
            if (appliedStereotypes.Count == 0) return;
            // Distinct gives one editor to an attribute reached through more than one applied
            // stereotype. Sorting makes the order independent of the order in which stereotypes
            // were applied.
            var taggedValues = appliedStereotypes.SelectMany(st => st.GetAllAttributes()).Distinct().ToList();
            taggedValues.Sort(NamedElementComparer.Instance);
            var taggedValueEditors = new List<TaggedValueEditor>(taggedValues.Count);
                    
            foreach (var taggedValueDefinition in taggedValues)
            {                                        
                taggedValueEditors.Add(CreateTaggedValueEditor(element, taggedValueDefinition));            
            }
            editor.TaggedValues = taggedValueEditors;
        }

        private static TaggedValueEditor CreateTaggedValueEditor(IElement element, IProperty definition)
        {
            var taggedValueEditor = new TaggedValueEditor
            {
                DefinitionId = definition.Id,
                Name = definition.Name
            };

            var taggedValue = element.FirstOrDefaultTaggedValue(definition);
            // The definition also serves as the multiplicity element, so a multivalued tag gets no
            // value editor.
            InitValueSpecificationEditor(taggedValueEditor, definition.Type, taggedValue?.Specification, definition);
            return taggedValueEditor;
        }

        /// <summary>
        /// Creates an editor for the specified specification. This is used for the initial values of parameters, properties and enumeration literals.
        /// </summary>
        protected static ValueSpecificationEditor CreateValueSpecificationEditor(IType type, IValueSpecification specification, IMultiplicityElement multiplicityElement = null)
        {
            var valueSpecificationEditor = new ValueSpecificationEditor();
            InitValueSpecificationEditor(valueSpecificationEditor, type, specification, multiplicityElement);
            return valueSpecificationEditor;
        }

        private static void InitValueSpecificationEditor(ValueSpecificationEditor editor, IType type, IValueSpecification specification, IMultiplicityElement multiplicityElement = null)
        {
            // Check upper bound
            if (multiplicityElement != null)
            {
                // Multivalued and must-be-empty elements get ValueType None, with no enum literals
                // and no string value.
                if (multiplicityElement.IsMultivalued() || multiplicityElement.MustBeEmpty())
                {
                    editor.ValueType = ValueSpecificationType.None;
                    return;
                }
            }

            // Check if enumeration
            if (type != null && type.IsEnumeration())
            {
                IEnumeration enumeration = (IEnumeration) type;                
                // Enumeration values are edited as values of the base type. A null base type
                // yields ValueType None.
                type = enumeration.BaseType;
                editor.ValueIsEnum = true;
                editor.EnumLiterals = enumeration?.OwnedLiterals?.Select(EnumerationLiteralInfo.Create).ToList() ?? new List<EnumerationLiteralInfo>();
            }

            editor.ValueType = GetValueSpecificationType(type);
            // Without a specification, StringValue keeps its default.
            if (specification != null) editor.StringValue = specification.GetStringValue();
        }

        /// <summary>
        /// Returns the value type from an abstract <see cref="IValueSpecification"/>
        /// </summary>
        protected static ValueSpecificationType GetValueSpecificationType(IType type)
        {
            if (type == null || type.Id == null) return ValueSpecificationType.None;
            if (!type.IsPrimitiveType()) return ValueSpecificationType.Complex;
            switch (type.Id)
            {
                case Primitives.PRIMITIVE_INTEGER_ID:
                    return ValueSpecificationType.Integer;
                case Primitives.PRIMITIVE_REAL_ID:
                    return ValueSpecificationType.Real;
                case Primitives.PRIMITIVE_STRING_ID:
                    return ValueSpecificationType.String;
                case Primitives.PRIMITIVE_BOOLEAN_ID:
                    return ValueSpecificationType.Boolean;
                default:
                    return ValueSpecificationType.OtherPrimitive;                                        
            }
        }

        /// <summary>
        /// Returns a string describing the type and the multiplicity of the given element.
        /// If the passed element is null, <see cref="DisplayValueConstants.EMPTY"/> is returned.
        /// </summary>        
        /// <param name="typedElement">An abstract <see cref="ITypedElement"/> that will be used to convert the type name and multiplicity.</param>
        protected static string GetTypeNameWithMultiplicity<TTypedElement>(TTypedElement typedElement)
            where TTypedElement : ITypedElement, IMultiplicityElement
        {
            if (typedElement == null) return DisplayValueConstants.EMPTY;
            var typeName = typedElement.GetTypeName() ?? DisplayValueConstants.EMPTY;
            var multiplicity = typedElement.CreateMultiplicityString();
            // For example, type name "Order" with multiplicity "1..*" gives "Order [1..*]". A null
            // type name shows as "-".
            return multiplicity == null ? typeName : typeName + " [" + multiplicity + "]";
        }
    }
}
