/*
 * Pairs a target metaclass, given as an ElementType, with an IsRequired flag.
 */
using CodeGen.Model.Serializable;

namespace CodeGen.Model.Serializable
{
	public class StereotypeExtensionData : IStereotypeExtensionData
	{
		public bool IsRequired { get; set; }

		public ElementType MetaClass { get; set; }
	}
}
