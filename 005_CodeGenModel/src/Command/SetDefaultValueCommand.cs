using CodeGen.Model.Extensions;

namespace CodeGen.Model.Command
{
    /// <summary>
    /// A command that changes the value of the default value of a property.
    /// </summary>
    public class SetDefaultValueCommand<TElement> : SetPropertyCommand<TElement, IValueSpecification> 
        where TElement: class, ITypedElement, IMultiplicityElement, IHasDefaultValue
    {
        private readonly IValueSpecification _newValue;
        public SetDefaultValueCommand(IDocument document, TElement targetElement, IValueSpecification newValue) : base(document, targetElement, nameof(IProperty.DefaultValue))
        {
            _newValue = newValue;
        }

        protected override IValueSpecification GetNewValue()
        {
            // These checks run first, so any value passed is discarded for such elements.
            if (TargetElement.IsMultivalued() || TargetElement.MustBeEmpty())
            {
                return null; // default value is ignored if the element is multivalued or can never have any value
            }
            // For an enumeration type, the value is converted to the enumeration's base type. With
            // no visible type or no base type, null is stored.
            IType elementType = TargetElement.GetTypeIfVisible();
            if (elementType != null && elementType.IsEnumeration())
            {
                elementType = ((IEnumeration)elementType).BaseType;
            }

            if (elementType == null)
            {
                return null;
            }
            return ValueSpecificationConverter.ConvertToType(elementType, _newValue);
        }
    }
}
