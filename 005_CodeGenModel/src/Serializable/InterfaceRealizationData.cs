using CodeGen.Model.Serializable;
using System.Diagnostics;

namespace CodeGen.Model.Serializable
{
	/// <summary>
	/// An InterfaceRealization relationship is a specialized Realization relationship between a BehavioredClassifier and an Interface. It represents a contractual realization, indicating that the contract (as defined by the Interface) will be honored by the realizing BehavioredClassifier.
	/// </summary>
	[DebuggerDisplay("InterfaceRealization {Id}")]
	public class InterfaceRealizationData : ElementData, IInterfaceRealizationData
	{
		/// <summary>
		/// Constant discriminator for this relationship kind.
		/// </summary>
		public override ElementType ElementType => ElementType.InterfaceRealization;

		/// <summary>
		/// The realized interface is referenced by string, not by object, and is null until
		/// assigned.
		/// </summary>
		public string Contract { get; set; }
	}
}
