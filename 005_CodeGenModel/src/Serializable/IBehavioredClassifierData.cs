using System.Collections.Generic;

namespace CodeGen.Model.Serializable
{
	/// <summary>
	/// Serializable classifier whose interface realizations are stored as data objects.
	/// </summary>
	public interface IBehavioredClassifierData : IClassifierData
    {
        ICollection<IInterfaceRealizationData> InterfaceRealizations { get; set; }
    }
}
