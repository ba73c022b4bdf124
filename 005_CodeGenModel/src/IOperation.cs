using System.Collections.Generic;

namespace CodeGen.Model
{
	/// <summary>
	/// A behavioral feature with constructor and query flags and read-only bounds. It has queries
	/// for input, output and return parameters and for the return type; SetOrderCommand reorders
	/// its parameters.
	/// </summary>
	public interface IOperation : IBehavioralFeature
    {
        bool IsConstructor { get; set; }
        bool IsQuery { get; set; }

		int? Lower { get; }
		UnlimitedNatural? Upper { get; }
		IEnumerable<IParameter> GetInputParameters();
		int GetLowerBound();
		IEnumerable<IParameter> GetOutputParameters();
		IParameter GetReturnParameter();
        IType GetReturnType();
        UnlimitedNatural GetUpperBound();
        bool IsMultivalued();
		bool IsOptional();
		bool IsOptionalAndSinglevalued();
    }
}
