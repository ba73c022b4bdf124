/*
 * Multiplicity of an element: ordered and unique flags, and lower and upper bounds stored as value
 * specifications with nullable read-only shortcuts. Predicates such as IsOptional are built on top
 * of these.
 */
namespace CodeGen.Model
{
	public interface IMultiplicityElement : IElement
	{        
        bool IsOrdered { get; set; }
        bool IsUnique { get; set; }

        int? Lower { get; }
		IValueSpecification LowerValue { get; set; }

		UnlimitedNatural? Upper { get; }
		IValueSpecification UpperValue { get; set; }

		/// <summary>
		/// Returns a plain int, whereas Lower may be null.
		/// </summary>
		int GetLowerBound();

		UnlimitedNatural GetUpperBound();

        bool IsMultivalued();

		bool IsOptional();

		bool IsOptionalAndSinglevalued();
		
		bool IsRequiredAndSinglevalued();
	}
}
