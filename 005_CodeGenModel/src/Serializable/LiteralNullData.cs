using CodeGen.Model.Serializable;
using System.Diagnostics;

namespace CodeGen.Model.Serializable
{
	/// <summary>
	/// A literal that specifies the null value. This element has no value property.
	/// </summary>
	[DebuggerDisplay("LiteralNull {Id}")]
	public class LiteralNullData : ElementData, ILiteralNullData
	{
		public override ElementType ElementType => ElementType.LiteralNull;

		public bool IsDeprecated { get; set; } = false;

		public string Name { get; set; }

		/// <summary>
		/// Type is a string reference and may be set even though this literal carries no value.
		/// </summary>
		public string Type { get; set; }

		public VisibilityKind? Visibility { get; set; }
	}
}
