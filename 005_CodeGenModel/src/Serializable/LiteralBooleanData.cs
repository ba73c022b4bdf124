/*
 * Represents a boolean literal value together with a name, a Type string, visibility and a
 * deprecation flag, and always reports LiteralBoolean as its kind.
 */
using CodeGen.Model.Serializable;
using System.Diagnostics;

namespace CodeGen.Model.Serializable
{
	/// <summary>
	/// Free element-like (type, visibility) data for literal booleans.
	/// </summary>
	[DebuggerDisplay("LiteralBoolean {Id}")]
	public class LiteralBooleanData : ElementData, ILiteralBooleanData
	{
		public override ElementType ElementType => ElementType.LiteralBoolean;

		public bool IsDeprecated { get; set; } = false;

		public string Name { get; set; }

		public string Type { get; set; }

		/// <summary>
		/// Value is a plain bool, so an unset literal reads as false.
		/// </summary>
		public bool Value { get; set; }

		public VisibilityKind? Visibility { get; set; }
	}
}
