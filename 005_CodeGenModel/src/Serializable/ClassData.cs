/*
 * Carries the serializable state of a class element: name, visibility, six flags defaulting to
 * false, and collections of generalizations, interface realizations, owned attributes and owned
 * operations.
 */
using CodeGen.Model.Serializable;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace CodeGen.Model.Serializable
{
	[DebuggerDisplay("Class {Id}")]
	public class ClassData : ElementData, IClassData
	{
		public override ElementType ElementType => ElementType.Class;

		public ICollection<IGeneralizationData> Generalizations { get; set; }

		public ICollection<IInterfaceRealizationData> InterfaceRealizations { get; set; }

		public bool IsAbstract { get; set; } = false;

		public bool IsActive { get; set; } = false;

		public bool IsDeprecated { get; set; } = false;

		public bool IsFinalSpecialization { get; set; } = false;

		public bool IsInferred { get; set; } = false;

		public bool IsLeaf { get; set; } = false;

		public string Name { get; set; }

		/// <summary>
		/// None of the collections is initialized here, so each stays null until it is assigned.
		/// </summary>
		public ICollection<IPropertyData> OwnedAttributes { get; set; }

		public ICollection<IOperationData> OwnedOperations { get; set; }

		/// <summary>
		/// Nullable, so an absent visibility stays distinct from every VisibilityKind value.
		/// </summary>
		public VisibilityKind? Visibility { get; set; }
	}
}
