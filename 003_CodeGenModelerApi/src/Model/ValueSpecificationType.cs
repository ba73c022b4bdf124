/*
 * Classifies value specifications: None is zero, then primitive kinds, then Complex.
 */
namespace CodeGen.Modeler.Api.Model
{
    public enum ValueSpecificationType
    {
        None = 0,
        Integer = 1,
        Real = 2,
        String = 3,
        Boolean = 4,
        OtherPrimitive = 5,
        Complex = 6,
    }
}
