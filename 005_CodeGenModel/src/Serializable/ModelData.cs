/*
 * Holds a model element: name, visibility, optional sorting, applied profile references as
 * strings, and the packageable elements it contains. IsNamespaceRoot and IsDeprecated are false by
 * default.
 */
using CodeGen.Model.Serializable;
using System.Collections.Generic;
using System.Diagnostics;

namespace CodeGen.Model.Serializable
{

	[DebuggerDisplay("Model {Id}")]
	public class ModelData : ElementData, IModelData
	{
		public override ElementType ElementType => ElementType.Model;

		public ICollection<string> AppliedProfiles { get; set; }

		public bool IsDeprecated { get; set; } = false;

		public bool IsNamespaceRoot { get; set; } = false;

		public string Name { get; set; }

		public ICollection<IPackageableElementData> PackagedElements { get; set; }

		public VisibilityKind? Visibility { get; set; }

		/// <summary>
		/// A null Sorting means no sorting kind was given.
		/// </summary>
		public PackageSortingKind? Sorting { get; set; }
	}
}
