/*
 * Holds an interface element's name, visibility, flags, generalizations, owned attributes and
 * owned operations, and reports its kind as Interface.
 */
using CodeGen.Model.Serializable;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace CodeGen.Model.Serializable
{
	[DebuggerDisplay("Interface {Id}")]
	public class InterfaceData : ElementData, IInterfaceData
	{
		public override ElementType ElementType => ElementType.Interface;

		public ICollection<IGeneralizationData> Generalizations { get; set; }

		public bool IsAbstract { get; set; } = false;

		public bool IsDeprecated { get; set; } = false;

		public bool IsFinalSpecialization { get; set; } = false;

		public bool IsInferred { get; set; } = false;

		public bool IsLeaf { get; set; } = false;

		public string Name { get; set; }

		/// <summary>
		/// Unlike ClassData, it has no interface realizations and no IsActive flag; all collections
		/// remain null until assigned.
		/// </summary>
		public ICollection<IPropertyData> OwnedAttributes { get; set; }

		public ICollection<IOperationData> OwnedOperations { get; set; }

		public VisibilityKind? Visibility { get; set; }
	}
}
