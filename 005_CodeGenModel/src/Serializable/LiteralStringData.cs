/*
 * Represents a string literal value together with a name, a Type string, visibility and a
 * deprecation flag, and always reports LiteralString as its kind.
 */
using CodeGen.Model.Serializable;
using System.Diagnostics;

namespace CodeGen.Model.Serializable
{
	/// <summary>
	/// Free element-like (type, visibility) data for literal strings.
	/// </summary>
	[DebuggerDisplay("LiteralString {Id}")]
	public class LiteralStringData : ElementData, ILiteralStringData
	{
		public override ElementType ElementType => ElementType.LiteralString;

		public bool IsDeprecated { get; set; } = false;

		public string Name { get; set; }

		public string Type { get; set; }

		/// <summary>
		/// Value has no initializer, so an unset literal reads as null rather than as an empty
		/// string.
		/// </summary>
		public string Value { get; set; }

		public VisibilityKind? Visibility { get; set; }
	}
}
