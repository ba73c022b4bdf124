/*
 * Translates a change from an editor into a model command without running it. Owner moves and
 * profile applications map directly. Property updates are matched first by the editor's parent
 * name, then redirected from an operation to its return parameter, then parsed as a multiplicity,
 * and otherwise converted to a model property. Incoming names are capitalized so they match nameof
 * editor property names. EmptyCommand is returned where a change would do nothing.
 */
using CodeGen.Model;
using CodeGen.Model.Command;
using CodeGen.Model.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using Yellicode.Core;

namespace CodeGen.Modeler.Api.Model
{
    /// <summary>
    /// Creates the model commands for the changes that the front end requests.
    /// </summary>
    public static class CommandFactory
    {
        /// <summary>
        /// Creates a command that moves the element to the specified owner.
        /// </summary>
        public static ICommand CreateUpdateOwnerCommand(IDocument document, IElement element, IElement owner)
        {
            return new SetOwnerCommand(document, element, owner);
        }

        /// <summary>
        /// Creates a command that applies the specified profiles to the package. Profiles that are no longer applied 
        /// also lose their stereotype applications and the usages of their types inside the package.
        /// </summary>
        public static ICommand CreateApplyProfilesCommand(IDocument document, IPackage package, string[] profileIds)
        {
            // A null id list applies no profiles, so every applied profile not inherited from a
            // parent counts as removed.
            var ids = profileIds ?? new string[0];
            var profiles = document.GetProfilesVisibleTo(package).Where(p => ids.Contains(p.Id)).ToList();
            var parentProfiles = package.GetProfilesAppliedToParents().ToList();
            // Profiles applied to an owning package stay in effect here, so they are never treated
            // as removed. Example: applied {A, B}, requested {A}, parent applies B: nothing is
            // removed.
            var removedProfiles = package.GetAppliedProfiles().Where(p => !profiles.Contains(p) && !parentProfiles.Contains(p)).ToList();

            var command = new MultiCommand();
            command.Add(new SetAppliedProfilesCommand(document, package, profiles));
            if (removedProfiles.Count > 0)
            {
                // The stereotype applications and type usages of removed profiles are cleared only
                // within this package.
                command.Add(new RemoveStereotypeApplicationsCommand(document, package, removedProfiles.SelectMany(p => p.GetStereotypes()).ToList()));
                command.Add(new RemoveTypeUsagesCommand(document, package, removedProfiles.SelectMany(p => p.GetAllTypes()).Cast<IType>().ToList()));
            }
            return command;
        }

        /// <summary>
        /// Creates a command that sets a property of the element to the value from the element's editor.
        /// </summary>
        public static ICommand CreateUpdateElementCommand(IDocument document, IElement element, PropertyUpdate update)
        {
            // Capitalizing a camel-case name lets it match editor names from nameof, e.g.
            // "defaultValue" becomes "DefaultValue".
            var name = NameUtility.Capitalize(update.Name);
            // Nested editor values are recognized by their parent name, and these cases return
            // before the property name itself is examined.
            switch (NameUtility.Capitalize(update.ParentName))
            {
                case nameof(ElementEditor.TaggedValues):
                    // For tagged values the array member id is the id of the defining property.
                    var definition = document.GetElementIfVisible<IProperty>(update.ArrayMemberId);
                    return new SetTaggedValueCommand(document, element, definition, EditorPropertyConverter.ConvertToTaggedValueSpecification(element, document, definition, update.Value));
                case nameof(EnumerationLiteralEditor.Specification):
                    var literal = (IEnumerationLiteral)element;
                    return new SetEnumerationLiteralSpecificationCommand(document, literal, EditorPropertyConverter.ConvertToEnumerationLiteralSpecification(literal, update.Value));
                case nameof(PropertyEditor.DefaultValue):
                    // A default value belongs to a property or a parameter, and any element that
                    // is not a property is cast to a parameter.
                    if (element.IsProperty())
                    {
                        var property = (IProperty)element;
                        return new SetDefaultValueCommand<IProperty>(document, property, EditorPropertyConverter.ConvertToDefaultValue(property, update.Value));
                    }
                    var parameter = (IParameter)element;
                    return new SetDefaultValueCommand<IParameter>(document, parameter, EditorPropertyConverter.ConvertToDefaultValue(parameter, update.Value));
            }

            // The type and multiplicity in an operation's editor are those of its return parameter, which is created when first needed.
            if (element.IsOperation() && (name == nameof(TypedElementEditor.TypeId) || name == nameof(TypedElementEditor.Multiplicity)
                || name == nameof(TypedElementEditor.IsOrdered) || name == nameof(TypedElementEditor.IsUnique)))
            {
                var operation = (IOperation)element;
                var returnParameter = operation.GetReturnParameter();
                // An existing return parameter receives the same update through recursion, so the
                // type and multiplicity handling below applies to it.
                if (returnParameter != null)
                    return CreateUpdateElementCommand(document, returnParameter, update);
                // Clearing a value on an operation that has no return parameter changes nothing,
                // so no parameter is created.
                if (update.Value == null || string.Empty.Equals(update.Value))
                    return EmptyCommand.Instance;
                returnParameter = ElementFactory.CreateParameter(operation, ParameterDirectionKind.Return);
                // A new return parameter is added and then updated inside one MultiCommand.
                return new MultiCommand(new List<ICommand>
                {
                    new AddParameterCommand(document, operation, returnParameter),
                    CreateUpdateElementCommand(document, returnParameter, update)
                });
            }

            if (name == nameof(TypedElementEditor.Multiplicity))
            {
                var multiplicityElement = (IMultiplicityElement)element;
                // Convert.ToString turns a null value into an empty string before it is parsed
                // into lower and upper values.
                MultiplicityElementExtensions.ParseMultiplicitiesString(Convert.ToString(update.Value), multiplicityElement, out var lowerValue, out var upperValue);
                return new SetMultiplicityCommand(document, multiplicityElement, lowerValue, upperValue);
            }

            // Every remaining name is converted to a model property name and value, and the switch
            // below uses these.
            var cmlProperty = EditorPropertyConverter.ToCmlProperty(document, element, name, update.Value);
            switch (name)
            {
                case nameof(AssociationEndEditor.AssociationName):
                    // The association name is set on the association of the end property, not on
                    // the property itself.
                    return new SetPropertyCommand<IAssociation>(document, ((IProperty)element).Association, cmlProperty.Name, cmlProperty.Value);
                case nameof(GeneralizationEditor.GeneralId):
                    // Choosing no general, or the current one, yields EmptyCommand instead of a
                    // change.
                    return cmlProperty.Value == null || cmlProperty.Value == ((IGeneralization)element).General
                        ? EmptyCommand.Instance
                        : new SetGeneralCommand(document, (IGeneralization)element, (IClassifier)cmlProperty.Value);
                case nameof(InterfaceRealizationEditor.ContractId):
                    // The same rule applies to the contract: a null or unchanged contract gives
                    // EmptyCommand.
                    return cmlProperty.Value == null || cmlProperty.Value == ((IInterfaceRealization)element).Contract
                        ? EmptyCommand.Instance
                        : new SetContractCommand(document, (IInterfaceRealization)element, (IInterface)cmlProperty.Value);
                case nameof(ElementEditor.AppliedStereotypes):
                    return new SetAppliedStereotypesCommand(document, element, (ICollection<IStereotype>)cmlProperty.Value);
                default:
                    return new SetPropertyCommand<IElement>(document, element, cmlProperty.Name, cmlProperty.Value);
            }
        }
    }
}
