using CodeGen.Model.Serializable;
using System.Diagnostics;

namespace CodeGen.Model.Serializable
{

	[DebuggerDisplay("Property {Id}")]
	public class PropertyData : ElementData, IPropertyData
	{
		public override ElementType ElementType => ElementType.Property;

		/// <summary>
		/// Starts as None when no aggregation is set.
		/// </summary>
		public AggregationKind Aggregation { get; set; } = AggregationKind.None;

		public IValueSpecificationData DefaultValue { get; set; }

		public bool IsDeprecated { get; set; } = false;

		public bool IsDerived { get; set; } = false;

		public bool IsDerivedUnion { get; set; } = false;

		public bool IsID { get; set; } = false;

		public bool IsLeaf { get; set; } = false;

		public bool IsNavigable { get; set; } = false;

		public bool IsOrdered { get; set; } = false;

		public bool IsReadOnly { get; set; } = false;

		public bool IsStatic { get; set; } = false;

		/// <summary>
		/// Unlike the other flags this has no initializer, but a bool still defaults to false.
		/// </summary>
		public bool IsUnique { get; set; }

		/// <summary>
		/// The lower value of the owned end's multiplicity. For example for "1..n" the value is 1
		/// </summary>
		public IValueSpecificationData LowerValue { get; set; }

		public string Name { get; set; }

		/// <summary>
		/// Defaults to 0, and duplicates are not prevented here.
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
