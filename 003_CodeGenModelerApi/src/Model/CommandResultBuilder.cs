using CodeGen.Model;
using CodeGen.Model.Command;
using Yellicode.Core;

namespace CodeGen.Modeler.Api.Model
{
    /// <summary>
    /// Turns the results of model commands into <see cref="CommandResult"/> objects for the front end.
    /// </summary>
    public static class CommandResultBuilder
    {
        /// <summary>
        /// Copies the fields every model command result has. Owner, Element and Property are filled
        /// only for a CmlCommandResult; for any other result they stay null.
        /// </summary>
        public static CommandResult Build(CodeGen.Model.Command.CommandResult result)
        {
            // The cast depends on both ActionKind enums keeping the same members in the same
            // order. A member added to only one of them would map to the wrong action.
            var apiResult = new CommandResult()
            {
                IsSuccess = result.IsSuccess,
                Message = result.Message,
                IsDirty = result.IsDirty,
                IsHistory = result.IsHistory,
                Action = (ActionKind)result.Action // None, Create(d), Update(d), Delete(d) in the same order
            };
            if (result is CmlCommandResult cmlResult)
            {
                apiResult.Owner = CreateElementInfo(cmlResult.OwnerElement);
                apiResult.Element = CreateElementInfo(cmlResult.OwnedElement);
                apiResult.Property = CreatePropertyUpdate(cmlResult);
            }
            return apiResult;
        }

        /// <summary>
        /// Returns null for no element. The name is null when the element is not an INamedElement.
        /// </summary>
        private static ElementInfo CreateElementInfo(IElement element)
        {
            return element == null ? null : new ElementInfo(element.Id, element.ElementType, (element as INamedElement)?.Name);
        }

        /// <summary>
        /// Returns null when the command affected no element, or when it is not one of the three
        /// property-changing result kinds. The front end then gets no property update.
        /// </summary>
        private static PropertyUpdate CreatePropertyUpdate(CmlCommandResult result)
        {
            ElementPropertyInfo property;
            if (result.OwnedElement == null)
                return null;
            if (result is SetTaggedValueCommandResult taggedValueResult)
                // Not by ToEditorProperty, which takes a Specification of an enumeration literal for the literal's own value.
                property = new ElementPropertyInfo()
                {
                    Name = NameUtility.Uncapitalize(nameof(ValueSpecificationEditor.StringValue)),
                    ParentName = NameUtility.Uncapitalize(nameof(ElementEditor.TaggedValues)),
                    Value = ((IValueSpecification)taggedValueResult.PropertyValue)?.GetStringValue()
                };
            else if (result is SetPropertyCommandResult propertyResult)
                property = EditorPropertyConverter.ToEditorProperty(result.OwnedElement, propertyResult.PropertyName, propertyResult.PropertyValue);
            else if (result is SetMultiplicityCommandResult)
                property = new ElementPropertyInfo()
                {
                    Name = NameUtility.Uncapitalize(nameof(TypedElementEditor.Multiplicity)),
                    Value = ((IMultiplicityElement)result.OwnedElement).CreateMultiplicityString()
                };
            else
                return null;

            // ArrayMemberId stays null for everything except tagged values.
            return new PropertyUpdate()
            {
                Name = property.Name,
                ParentName = property.ParentName,
                Value = property.Value,
                // A tagged value is one member of the editor's array of tagged values: the one of its definition.
                ArrayMemberId = (result as SetTaggedValueCommandResult)?.Definition?.Id
            };
        }
    }
}
