using System.Collections.Generic;

namespace CodeGen.Model.Serializable
{
	/// <summary>
	/// Serializable classifier with its generalizations as data objects, plus the abstract and
	/// final-specialization flags.
	/// </summary>
	public interface IClassifierData : ITypeData, IRedefinableElementData
	{
		ICollection<IGeneralizationData> Generalizations { get; set; }
		bool IsAbstract { get; set; }
		bool IsFinalSpecialization { get; set; }

    }
}
