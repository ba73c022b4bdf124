using CodeGen.Model.Serializable;
using System.Diagnostics;

namespace CodeGen.Model.Serializable
{
	/// <summary>
	/// Free element-like (type, visibility) data for a literal natural number (with the added value of +INF as well).
	/// </summary>
	[DebuggerDisplay("LiteralUnlimitedNatural {Id}")]
	public class LiteralUnlimitedNaturalData : ElementData, ILiteralUnlimitedNaturalData
	{
		public override ElementType ElementType => ElementType.LiteralUnlimitedNatural;

		public bool IsDeprecated { get; set; } = false;

		public string Name { get; set; }

		public string Type { get; set; }

		/// <summary>
		/// Stored as a string, not a number, and no parsing or range check happens here, so any
		/// text is accepted.
		/// </summary>
		public string Value { get; set; }

		public VisibilityKind? Visibility { get; set; }
	}
}
