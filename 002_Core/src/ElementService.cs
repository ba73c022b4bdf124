/*
 * Turns editor requests into model-changing commands and runs each one through the shared
 * CommandHandler, so every successful change lands on the undo stack and refreshes the dirty
 * state. CreateElement dispatches on the element type and the owner's kind to a builder that
 * creates the element with ElementFactory, wraps it in an add command and executes it. Deletion,
 * generalizations, interface realizations, associations and reordering follow the same pattern of
 * building a command and executing it. Combinations that CreateElement does not support throw
 * NotSupportedException instead of returning a failed result.
 */
using System;
using CodeGen.Model;
using CodeGen.Model.Command;

namespace CodeGen.Modeler.Services
{
    public class ElementService
    {
        private readonly CommandHandler _commandHandler;
        public ElementService(CommandHandler commandHandler)
        {
            _commandHandler = commandHandler ?? throw new ArgumentNullException(nameof(commandHandler));
        }

        /// <summary>
        /// Checks run in a fixed order: packageable types first, then members of a membered
        /// classifier, then enumeration literals, then parameters.
        /// </summary>
        public CommandResult CreateElement(IDocument document, IElement owner, ElementType elementType, ModelKind modelKind, string elementName, VisibilityKind? visibility)
        {
            // A blank or whitespace name becomes null rather than an empty string, and any other
            // name is trimmed.
            var name = string.IsNullOrWhiteSpace(elementName) ? null : elementName.Trim();
            if (elementType.IsPackageableElement())
            {
                // The owner may be null for packageable elements; CreatePackageableElement then
                // falls back to the document's model or profiles.
                return CreatePackageableElement(document, (IPackage)owner, elementType, modelKind, name, visibility);
            }
            // For a membered classifier only operations and properties are handled here; any other
            // element type continues to the later checks.
            if (owner.IsMemberedClassifier())
            {
                if (elementType == ElementType.Operation)
                {
                    return CreateOperation(document, (IMemberedClassifier)owner, name, visibility);
                }
                if (elementType == ElementType.Property)
                {
                    return CreateAttribute(document, (IMemberedClassifier)owner, name, visibility);
                }
            }
            if (owner.IsEnumeration() && elementType == ElementType.EnumerationLiteral)
            {
                return CreateEnumerationLiteral(document, (IEnumeration)owner, name);
            }
            if (owner.IsOperation() && elementType == ElementType.Parameter)
            {
                return CreateParameter(document, (IOperation)owner, name);
            }
            // Reached when the type does not fit the owner, for example a parameter under a
            // classifier.
            throw new NotSupportedException($"Cannot create element of type '{elementType}'. The type is not supported.");
        }

        public CommandResult DeleteElement(IDocument document, IElement element)
        {
            var deleteElement = element;
            // Deleting a property that is an association end deletes the whole association
            // instead, so its other end does not survive alone.
            if (element.IsProperty())
            {
                var association = ((IProperty)element).GetAssociation();
                if (association != null) deleteElement = association;
            } 
            var deleteCommand = new DeleteElementCommand(document, deleteElement);
            return _commandHandler.ExecuteCommand(deleteCommand);
        }

        private CommandResult CreateAttribute(IDocument document, IMemberedClassifier owner, string elementName, VisibilityKind? visibility)
        {
            var newProperty = ElementFactory.CreateProperty(owner, elementName, visibility);
            var command = new AddAttributeCommand(document, owner, newProperty);
            return _commandHandler.ExecuteCommand(command);
        }

        private CommandResult CreateEnumerationLiteral(IDocument document, IEnumeration owner, string elementName)
        {
            var newLiteral = ElementFactory.CreateEnumerationLiteral(owner, elementName);
            var command = new AddEnumerationLiteralCommand(document, owner, newLiteral);
            return _commandHandler.ExecuteCommand(command);
        }

        private CommandResult CreateOperation(IDocument document, IMemberedClassifier owner, string elementName, VisibilityKind? visibility)
        {
            var newOperation = ElementFactory.CreateOperation(owner, elementName, visibility);
            var command = new AddOperationCommand(document, owner, newOperation);
            return _commandHandler.ExecuteCommand(command);
        }

        private CommandResult CreateParameter(IDocument document, IOperation owner, string elementName)
        {
            // New parameters always start with the Out direction, whatever the caller asks for.
            var newParameter = ElementFactory.CreateParameter(owner, ParameterDirectionKind.Out, elementName);
            var command = new AddParameterCommand(document, owner, newParameter);
            return _commandHandler.ExecuteCommand(command);
        }

        private CommandResult CreatePackageableElement(IDocument document, IPackage owner, ElementType elementType, ModelKind modelKind, string elementName, VisibilityKind? visibility)
        {
            // A new model is created with no owner and is attached by CreateModelCommand under the
            // given modelKind.
            if (elementType.IsModel())
            {
                var newModel = ElementFactory.CreatePackageableElement(null, elementType, visibility, elementName);
                var command = new CreateModelCommand(document, (IModel)newModel, modelKind);
                return _commandHandler.ExecuteCommand(command);
            }
            else
            {
                // Without an owner the element goes into the model or the profiles model, created
                // on demand; for any other modelKind the owner stays null.
                if (owner == null && !elementType.IsModel())
                {
                    // If there is no owner, then use the model or profile model
                    if (modelKind == ModelKind.Model)
                    {
                        if (document.Model == null) document.SetModel(ElementFactory.CreateModel("Model"), ModelKind.Model);
                        owner = document.Model;
                    }
                    else if (modelKind == ModelKind.Profiles)
                    {
                        if (document.Profiles == null) document.SetModel(ElementFactory.CreateModel("Profiles"), ModelKind.Profiles);
                        // The kind is set again even when the profiles model already existed, so
                        // an existing profiles model is relabeled before use.
                        document.Profiles.ModelKind = ModelKind.Profiles;
                        owner = document.Profiles;
                    }
                }
                var newPackageableElement = ElementFactory.CreatePackageableElement(owner, elementType, visibility, elementName);

                // A new enumeration gets the integer type as its backing type.
                if (newPackageableElement.IsEnumeration())
                {
                    // The backing type is looked up by its fixed primitive id in the document
                    // before the command executes, so it is set on the element before it is added.
                    var integerPrimitive = document.GetElement<IType>(Primitives.PRIMITIVE_INTEGER_ID);
                    ((IEnumeration)newPackageableElement).BaseType = integerPrimitive;
                }
                
                // The element is built fully, including owner and base type, before the command is
                // executed.
                var command = new AddPackagedElementCommand(document, owner, newPackageableElement);
                return _commandHandler.ExecuteCommand(command);
            }
        }

        public CommandResult CreateGeneralization(IDocument document, IClassifier owner, IClassifier general)
        {
            // The generalization links owner to general, and the command adds it to the owner.
            var generalization = ElementFactory.CreateGeneralization(owner, general);
            var command = new AddGeneralizationCommand(document, owner, generalization);
            return _commandHandler.ExecuteCommand(command);
        }

        public CommandResult CreateInterfaceRealization(IDocument document, IBehavioredClassifier owner, IInterface contract)
        {
            // The realization links owner to contract, and the command adds it to the owner.
            var interfaceRealization = ElementFactory.CreateInterfaceRealization(owner, contract);
            var command = new AddInterfaceRealizationCommand(document, owner, interfaceRealization);
            return _commandHandler.ExecuteCommand(command);
        }

        public CommandResult CreateAssociation(IDocument document, IType clientType, IType supplierType)
        {
            // Associations are always packaged in the document's model, whichever packages the two
            // end types belong to.
            var model = document.GetModel();
            var association = ElementFactory.CreateBinaryAssociation(model, clientType, supplierType);
            var command = new AddPackagedElementCommand(document, model, association);
            return _commandHandler.ExecuteCommand(command);
        }

        public CommandResult CreateAssociationFromProperty(IDocument document, IProperty supplierEnd)
        {
            // Both checks return before any command is built, so a rejected request never reaches
            // the undo stack.
            if (!supplierEnd.CanBeAssociationEnd())
            {
                return CommandResult.Failed($"Property '{supplierEnd.Name}' cannot be used as an association end. Please ensure that the property has a valid type.");
            }

            var model = document.GetModel();
            if (model.HasAssociationEnd(supplierEnd))
            {
                return CommandResult.Failed($"Property '{supplierEnd.Name}' cannot be used as an association end because it is already part of another association.");
            }
            
            // The association links the property to the type that owns it, so that owner must be
            // an IType or the cast throws.
            var association = ElementFactory.CreateBinaryAssociation(model, supplierEnd, (IType)supplierEnd.Owner);
            var command = new AddPackagedElementCommand(document, model, association);
            return _commandHandler.ExecuteCommand(command);
        }

        public CommandResult UpdateOrder(IDocument document, IOrderedElement element, IOrderedElement afterElement)
        {
            // Unlike the other methods, this one validates its arguments; afterElement is passed
            // on unchecked and may be null.
            if (document == null) throw new ArgumentNullException(nameof(document));
            if (element == null) throw new ArgumentNullException(nameof(element));
            var command = new SetOrderCommand(document, element, afterElement);
            return _commandHandler.ExecuteCommand(command);
        }

        /// <summary>
        /// Lets callers run commands built elsewhere through the same history, so they can be
        /// undone like the ones built here.
        /// </summary>
        public CommandResult ExecuteCommand(ICommand command)
        {
            return _commandHandler.ExecuteCommand(command);
        }
    }
}
