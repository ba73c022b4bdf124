/*
 * Describes an enumeration element with a name, visibility, five flags defaulting to false and a
 * BaseType string. It also holds collections of generalizations, attributes, operations and
 * literals, and ElementType always reports Enumeration.
 */
using CodeGen.Model.Serializable;
using System.Collections.Generic;
using System.Diagnostics;

namespace CodeGen.Model.Serializable
{
	/// <summary>
	/// An enumeration is declared a DataType and has a series of attributed enumeration literals.
	/// </summary>
	[DebuggerDisplay("Enumeration {Id}")]
	public class EnumerationData : ElementData, IEnumerationData
	{
		public override ElementType ElementType => ElementType.Enumeration;

		/// <summary>
		/// BaseType is a plain string with no initializer, so it is null unless set.
		/// </summary>
		public string BaseType { get; set; }

		public ICollection<IGeneralizationData> Generalizations { get; set; }

		public bool IsAbstract { get; set; } = false;

		public bool IsDeprecated { get; set; } = false;

		public bool IsFinalSpecialization { get; set; } = false;

		public bool IsInferred { get; set; } = false;

		public bool IsLeaf { get; set; } = false;

		public string Name { get; set; }

		public ICollection<IPropertyData> OwnedAttributes { get; set; }

		/// <summary>
		/// Each item is an IEnumerationLiteralData; EnumerationLiteralData gives every literal its
		/// own Order value apart from its place in this collection.
		/// </summary>
		public ICollection<IEnumerationLiteralData> OwnedLiterals { get; set; }

		public ICollection<IOperationData> OwnedOperations { get; set; }

		public VisibilityKind? Visibility { get; set; }
	}
}
