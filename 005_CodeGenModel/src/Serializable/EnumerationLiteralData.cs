/*
 * Represents one enumeration literal with a name, visibility, deprecation flag, an integer Order
 * and an optional value specification.
 */
using CodeGen.Model.Serializable;
using System.Diagnostics;

namespace CodeGen.Model.Serializable
{
	[DebuggerDisplay("EnumerationLiteral {Id}")]
	public class EnumerationLiteralData : ElementData, IEnumerationLiteralData
	{
		public override ElementType ElementType => ElementType.EnumerationLiteral;

		public bool IsDeprecated { get; set; } = false;

		public string Name { get; set; }

		/// <summary>
		/// Order is an int with no initializer, so unset literals all share position 0.
		/// </summary>
		public int Order { get; set; }

		public IValueSpecificationData Specification { get; set; }

		public VisibilityKind? Visibility { get; set; }
	}
}
