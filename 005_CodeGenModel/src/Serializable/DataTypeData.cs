using CodeGen.Model.Serializable;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace CodeGen.Model.Serializable
{
	/// <summary>
	/// A DataType is a type whose instances are identified only by their value. DataType may contain attributes to support the modeling of structured
	/// data types. The main semantic difference of DataType relative to a Class is that instances of DataType are pure values without identities.
	/// </summary>
	[DebuggerDisplay("DataType {Id}")]
	public class DataTypeData : ElementData, IDataTypeData
	{
		/// <summary>
		/// Constant discriminator, kept distinct from PrimitiveType even though the two classes
		/// have the same members.
		/// </summary>
		public override ElementType ElementType => ElementType.DataType;

		/// <summary>
		/// Collections start null rather than empty, so an unset list and an empty list can differ.
		/// </summary>
		public ICollection<IGeneralizationData> Generalizations { get; set; }

		public bool IsAbstract { get; set; } = false;

		public bool IsDeprecated { get; set; } = false;

		public bool IsFinalSpecialization { get; set; } = false;

		public bool IsInferred { get; set; } = false;

		public bool IsLeaf { get; set; } = false;

		public string Name { get; set; }

		public ICollection<IPropertyData> OwnedAttributes { get; set; }

		public ICollection<IOperationData> OwnedOperations { get; set; }

		/// <summary>
		/// Null means the visibility was not set.
		/// </summary>
		public VisibilityKind? Visibility { get; set; }
	}
}
