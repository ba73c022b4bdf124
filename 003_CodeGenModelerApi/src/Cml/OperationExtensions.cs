/*
 * Builds display text from an operation's input parameter names, comma-separated and ordered by
 * the element comparer.
 */
using CodeGen.Model;
using System.Linq;

namespace CodeGen.Modeler.Api.Cml
{
    public static class OperationExtensions
    {
        public static string GetInOutParametersDisplayValue(this IOperation operation)
        {
            if (operation.OwnedParameters == null || operation.OwnedParameters.Count == 0)
                return null;

            string result = string.Join(", ",
                        operation.GetInputParameters().OrderBy(p => p, OrderedElementComparer.Instance).Select(p => p.Name));

            // Parameters can exist without any being inputs, and then the empty join also yields
            // null.
            return result.Length > 0 ? result : null;
        }
    }
}
