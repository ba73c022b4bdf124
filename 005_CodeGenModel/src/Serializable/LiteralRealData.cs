using CodeGen.Model.Serializable;
using System.Diagnostics;

namespace CodeGen.Model.Serializable
{
	/// <summary>
	/// Free element-like (type, visibility) data for literal real numbers.
	/// </summary>
	[DebuggerDisplay("LiteralReal {Id}")]
	public class LiteralRealData : ElementData, ILiteralRealData
	{
		public override ElementType ElementType => ElementType.LiteralReal;

		public bool IsDeprecated { get; set; } = false;

		public string Name { get; set; }

		public string Type { get; set; }

		/// <summary>
		/// Stored as a double, so decimal fractions such as 0.1 are kept approximately, and the
		/// default 0 looks unset.
		/// </summary>
		public double Value { get; set; }

		public VisibilityKind? Visibility { get; set; }
	}
}
