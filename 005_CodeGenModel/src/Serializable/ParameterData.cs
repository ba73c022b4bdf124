using CodeGen.Model.Serializable;
using System.Diagnostics;

namespace CodeGen.Model.Serializable
{

	[DebuggerDisplay("Parameter {Id}")]
	public class ParameterData : ElementData, IParameterData
	{
		public override ElementType ElementType => ElementType.Parameter;

		/// <summary>
		/// Starts as In, so a parameter with no direction set reads as an input.
		/// </summary>
		public ParameterDirectionKind Direction { get; set; } = ParameterDirectionKind.In;

		public IValueSpecificationData DefaultValue { get; set; }

		public bool IsDeprecated { get; set; } = false;

		public bool IsException { get; set; } = false;

		public bool IsOrdered { get; set; } = false;

		public bool IsStream { get; set; } = false;

		public bool IsUnique { get; set; } = false;

		/// <summary>
		/// Gets or sets the lower value of the multiplicity.
		/// </summary>
		public IValueSpecificationData LowerValue { get; set; }

		public string Name { get; set; }

		/// <summary>
		/// Position defaults to 0, and duplicates are not prevented here.
		/// </summary>
		public int Order { get; set; }

		/// <summary>
		/// Type is a string reference, not a resolved element.
		/// </summary>
		public string Type { get; set; }

		/// <summary>
		/// Gets or sets the upper value of the owned end's multiplicity.
		/// </summary>
		public IValueSpecificationData UpperValue { get; set; }

		public VisibilityKind? Visibility { get; set; }
	}
}
