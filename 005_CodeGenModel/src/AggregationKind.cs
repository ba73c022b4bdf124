/*
 * Kinds of aggregation a property can have, numbered from one rather than zero.
 */
namespace CodeGen.Model
{
	public enum AggregationKind
	{
		None = 1,
		Shared  = 2,
		Composite  = 3
	}
}
