/*
 * A single enumeration value with a name, order, visibility and value specification. Its owning
 * enumeration and its value are worked out on demand by EnumerationLiteralExtensions.
 */
using System.Diagnostics;

namespace CodeGen.Model
{
    [DebuggerDisplay("EnumerationLiteral {Name}")]
    internal class EnumerationLiteral : Element, IEnumerationLiteral
    {
        public EnumerationLiteral(IElement owner)
            : base(owner) { }

        public override ElementType ElementType => ElementType.EnumerationLiteral;

        /// <summary>
        /// No setter: the enumeration is derived from the literal on each read.
        /// </summary>
        public IEnumeration Enumeration
        {
            get { return EnumerationLiteralExtensions.GetEnumeration(this); }
        }

        public bool IsDeprecated { get; set; }

        public string Name { get; set; }
        
        public int Order { get; set; }

        public IValueSpecification Specification { get; set; }

        public VisibilityKind? Visibility { get; set; }
   
        public object GetSpecificationValue()
        {
            return EnumerationLiteralExtensions.GetSpecificationValue(this);
        }
    }
}
