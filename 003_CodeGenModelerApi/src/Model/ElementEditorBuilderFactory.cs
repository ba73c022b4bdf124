/*
 * Chooses and constructs the editor builder for a model element by switching on its ElementType,
 * so callers get an IElementEditorBuilder without knowing the concrete element kind. Every builder
 * receives the model resolved from the element itself, while the document is passed only to the
 * generalization and interface realization builders. Element kinds that share an editor shape
 * share a builder, and a property is routed by whether it belongs to an association.
 */
using System;
using System.Linq;
using CodeGen.Model;

namespace CodeGen.Modeler.Api.Model
{
    /// <summary>
    /// A factory object that creates <see cref="IElementEditorBuilder"/> objects.
    /// </summary>
    public class ElementEditorBuilderFactory
    {
        /// <summary>
        /// Gets a <see cref="IElementEditorBuilder"/> instance for the given element.
        /// </summary>
        public static IElementEditorBuilder Create(IDocument document, IElement element)
        {
            // The model is resolved from the element rather than passed in, so the builder's
            // ModelKind check reflects the model that contains the element.
            var model = element.GetParentModelOrSelf();
            // Each case casts to the interface that matches the ElementType; if an element's
            // ElementType disagrees with its runtime interface, the cast throws
            // InvalidCastException.
            switch (element.ElementType)
            {                
                case ElementType.Class:
                    return new ClassEditorBuilder(model, (IClass) element);
                case ElementType.Stereotype:
                    return new StereotypeEditorBuilder(model, (IStereotype)element);
                case ElementType.Interface:
                    return new InterfaceEditorBuilder(model, (IInterface)element);
                case ElementType.Enumeration:
                    return new EnumerationEditorBuilder(model, (IEnumeration)element);
                // Primitive types reuse the data type builder, so both kinds get the same editor.
                case ElementType.DataType:
                case ElementType.PrimitiveType:
                    return new DataTypeEditorBuilder(model, (IDataType) element);                    
                // Profiles, models and packages all get a PackageEditor; that builder itself marks
                // a Model as a namespace root.
                case ElementType.Profile:
                case ElementType.Model:
                case ElementType.Package:
                    return new PackageEditorBuilder(model, (IPackage)element);
                case ElementType.Property:
                {
                    var property = (IProperty)element;
                    // A property that is an association end gets the association-end builder
                    // together with its association; any other property gets the plain property
                    // builder.
                    var association = property.Association;
                    return association != null
                        ? new AssociationEndEditorBuilder(model, property, association)
                        : new PropertyEditorBuilder(model, property);
                }
                case ElementType.Association:
                {
                    var association = (IAssociation) element;
                    // An association is edited through its first member end; FirstOrDefault yields
                    // null when the association has no ends.
                    var associationEnd = association.MemberEnds.FirstOrDefault();
                    return new AssociationEndEditorBuilder(model, associationEnd, association);
                }
                case ElementType.Operation:
                    return new OperationEditorBuilder(model, (IOperation)element);
                case ElementType.EnumerationLiteral:
                    return new EnumerationLiteralEditorBuilder(model, (IEnumerationLiteral)element);                
                case ElementType.Generalization:
                    return new GeneralizationEditorBuilder(document, model, (IGeneralization)element);
                case ElementType.InterfaceRealization:
                    return new InterfaceRealizationEditorBuilder(document, model, (IInterfaceRealization)element);
                case ElementType.Parameter:
                    return new ParameterEditorBuilder(model, (IParameter)element);
                // Any element type not listed above has no editor and throws
                // ArgumentOutOfRangeException.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
