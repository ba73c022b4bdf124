/*
 * Records one generalization link, naming the general element by the string in General, with
 * IsSubstitutable false by default.
 */
using CodeGen.Model.Serializable;
using System.Diagnostics;

namespace CodeGen.Model.Serializable
{
	[DebuggerDisplay("Generalization {Id}")]
	public class GeneralizationData : ElementData, IGeneralizationData
	{
		public override ElementType ElementType => ElementType.Generalization;

		public string General { get; set; }

		public bool IsSubstitutable { get; set; } = false;
	}
}
