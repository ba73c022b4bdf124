/*
 * Represents an integer literal value together with a name, a Type string, visibility and a
 * deprecation flag, and always reports LiteralInteger as its kind.
 */
using CodeGen.Model.Serializable;
using System.Diagnostics;

namespace CodeGen.Model.Serializable
{
	/// <summary>
	/// Free element-like (type, visibility) data for literal integers.
	/// </summary>
	[DebuggerDisplay("LiteralInteger {Id}")]
	public class LiteralIntegerData : ElementData, ILiteralIntegerData
	{
		public override ElementType ElementType => ElementType.LiteralInteger;

		public bool IsDeprecated { get; set; } = false;

		public string Name { get; set; }

		public string Type { get; set; }

		/// <summary>
		/// Value is a plain int, so an unset literal reads as 0.
		/// </summary>
		public int Value { get; set; }

		public VisibilityKind? Visibility { get; set; }
	}
}
