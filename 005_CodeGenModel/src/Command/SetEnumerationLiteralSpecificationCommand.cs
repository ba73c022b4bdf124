/*
 * Sets an enumeration literal's Specification, converting the new value to the enumeration's
 * BaseType through ValueSpecificationConverter.
 */
using CodeGen.Model.Extensions;

namespace CodeGen.Model.Command
{
    public class SetEnumerationLiteralSpecificationCommand : SetPropertyCommand<IEnumerationLiteral, IValueSpecification>
    {
        private readonly IValueSpecification _newValue;
        public SetEnumerationLiteralSpecificationCommand(IDocument document, IEnumerationLiteral targetElement, IValueSpecification newValue) : base(document, targetElement, nameof(IEnumerationLiteral.Specification))
        {
            _newValue = newValue;
        }

        protected override IValueSpecification GetNewValue()
        {
            IType elementType = TargetElement.Enumeration.BaseType;
            // Without a base type, or with a null value, the specification is cleared;
            // RemoveTypeUsagesCommand relies on the null case to wipe literal values.
            if (elementType == null)
            {
                return null;
            }

            if (_newValue == null)
            {
                return null;
            }
            return ValueSpecificationConverter.ConvertToType(elementType, _newValue);
        }
    }
}
