using System.Collections.Generic;
using System.Linq;

namespace CodeGen.Model
{
    /// <summary>
    /// Extensions to the <see cref="IOperation"/> interface. 
    /// </summary>
    public static class OperationExtensions
    {
        /// <summary>
        /// Inout parameters appear both here and among the output parameters. A null
        /// OwnedParameters gives an empty sequence. Because this is an iterator, the null check
        /// runs only when the result is enumerated, not at the call.
        /// </summary>
        private static IEnumerable<IParameter> GetInputParametersIfVisible(this IBehavioralFeature behavioralFeature)
        {
            if (behavioralFeature.OwnedParameters == null)
                yield break;

            foreach (var output in from p in behavioralFeature.OwnedParameters.WhereIsVisible(false) where p.Direction == ParameterDirectionKind.In || p.Direction == ParameterDirectionKind.Inout select p)
                yield return output;
        }

        private static IEnumerable<IParameter> GetOwnedParametersIfVisible(this IBehavioralFeature behavioralFeature)
        {
            if (behavioralFeature.OwnedParameters == null)
                yield break;

            // There is no direction filter, so Return parameters are included alongside the
            // others.
            foreach (var output in behavioralFeature.OwnedParameters.WhereIsVisible(false)) yield return output;
        }

        /// <summary>
        /// Gets all parameters that are owned by the specified behavioral feature and that are visible.
        /// </summary>
        public static IEnumerable<IParameter> GetOwnedParameters(this IBehavioralFeature behavioralFeature)
        {
            // Hidden parameters are never returned by this method.
            return behavioralFeature.GetOwnedParametersIfVisible();
        }

        /// <summary>
        /// Gets all input parameters that are owned by the specified behavioral feature and that have direction <see cref="ParameterDirectionKind.In"/> or <see cref="ParameterDirectionKind.Inout"/>.
        /// </summary>
        public static IEnumerable<IParameter> GetInputParameters(this IBehavioralFeature behavioralFeature)
        {
            return behavioralFeature.GetInputParametersIfVisible();
        }

        /// <summary>
        /// Gets all visible output parameters that are owned by the specified behavioral feature and that have direction <see cref="ParameterDirectionKind.Out"/>, <see cref="ParameterDirectionKind.Inout"/> or <see cref="ParameterDirectionKind.Return"/>.
        /// </summary>
        public static IEnumerable<IParameter> GetOutputParametersIfVisible(this IBehavioralFeature behavioralFeature)
        {
            // Return parameters count as outputs here, so an operation that only has a return
            // value still yields one element.
            if (behavioralFeature.OwnedParameters == null)
                yield break;

            foreach (var output in
                            from p in behavioralFeature.OwnedParameters.WhereIsVisible(false)
                            where p.Direction == ParameterDirectionKind.Out ||
                                  p.Direction == ParameterDirectionKind.Inout ||
                                  p.Direction == ParameterDirectionKind.Return
                            select p)
                yield return output;
        }

        /// <summary>
        /// Gets all the visible output parameters that are owned by the specified behavioral feature and that have direction <see cref="ParameterDirectionKind.Out"/>, <see cref="ParameterDirectionKind.Inout"/> or <see cref="ParameterDirectionKind.Return"/>.
        /// </summary>
        public static IEnumerable<IParameter> GetOutputParameters(this IBehavioralFeature behavioralFeature)
        {
            return behavioralFeature.GetOutputParametersIfVisible();
        }

        /// <summary>
        /// Gets the visible return parameter of the specified operation. 
        /// </summary>
        /// <remarks>
        /// This method returns null when the specified operation has no owned return parameter, or when the return parameter is owned by the operation but hidden.
        /// </remarks>
        public static IParameter GetReturnParameterIfVisible(this IOperation operation)
        {
            var parameters = operation.OwnedParameters;
            if (parameters == null) return null;
            // Both conditions are tested per parameter. A hidden Return parameter is skipped, and
            // a later visible one is returned instead. If several are visible, the first wins.
            return parameters.FirstOrDefault(p => p.Direction == ParameterDirectionKind.Return && p.IsVisible(false));
        }

        /// <summary>
        /// Gets the parameter with the <see cref="ParameterDirectionKind.Return"/> direction that defines the return parameter of the specified operation(if any)..
        /// </summary>
        public static IParameter GetReturnParameter(this IOperation operation)
        {
            // This forwards to GetReturnParameterIfVisible, so a hidden return parameter also
            // gives null here.
            return operation.GetReturnParameterIfVisible();
        }

        /// <summary>
        /// Gets the visible return <see cref="IType"/> (<see cref="IType.Type"/>) of the visible return parameter (<see cref="IOperation.GetReturnParameter"/>) for the specified operation.
        /// </summary>
        /// <remarks>
        /// Multiplicities (minimum and maximum) for operations are defined in terms of multiplicities for the return parameter. The multiplicity of the return parameter is derived from its multiplicity, not from its type. 
        /// So,  for example if the <see cref="IOperation.GetReturnParameterIfVisible"/> has multiplicity [0..*], then the return type <see cref="IOperation.GetReturnTypeIfVisible"/> is a multivalued type (such as a Sequence, Collection, etc.), not just many instances of that type.
        /// </remarks>
        public static IType GetReturnTypeIfVisible(this IOperation operation)
        {
            if (operation.OwnedParameters == null) return null;
            var retParam = operation.GetReturnParameterIfVisible();
            // Null when there is no visible return parameter. Bounds come from the parameter's
            // multiplicity, not from this type.
            return retParam == null ? null : retParam.GetTypeIfVisible();
        }

        /// <summary>
        /// Gets the return <see cref="IType"/> (<see cref="IType.Type"/>) of the return parameter (<see cref="IOperation.GetReturnParameter"/>) for the specified operation.
        /// </summary>
        /// <remarks>
        /// Multiplicities (minimum and maximum) for operations are defined in terms of multiplicities for the return parameter. The multiplicity of the return parameter is derived from its multiplicity, not from its type. 
        /// So,  for example if the <see cref="IOperation.GetReturnParameterIfVisible"/> has multiplicity [0..*], then the return type <see cref="IOperation.GetReturnTypeIfVisible"/> is a multivalued type (such as a Sequence, Collection, etc.), not just many instances of that type.
        /// </remarks>
        public static IType GetReturnType(this IOperation operation)
        {
            return operation.GetReturnTypeIfVisible();
        }

        /// <summary>
        /// Gets the value that specifies the lower bound of the visible return parameter of the specified operation.
        /// </summary>
        public static int? GetLower(this IOperation operation)
        {
            // Null when no visible return parameter exists. GetLowerBound falls back to 1 instead.
            var retParam = operation.GetReturnParameter();
            return retParam == null ? (int?)null : retParam.GetLower();
        }

        /// <summary>
        /// Gets the value that specifies the upper bound of the visible return parameter of the specified operation.
        /// </summary>        
        public static UnlimitedNatural? GetUpper(this IOperation operation)
        {
            var retParam = operation.GetReturnParameter();
            return retParam == null ? (UnlimitedNatural?)null : retParam.GetUpper();
        }

        /// <summary>
        /// Gets the value that specifies the lower bound of the visible return parameter of the specified operation, or 1 if no return parameter is present.
        /// </summary>
        public static int GetLowerBound(IOperation operation)
        {
            // Declared without this, so it is called as OperationExtensions.GetLowerBound(op).
            // Without a visible return parameter the result is 1, the same as an empty
            // multiplicity.
            return operation.GetReturnParameter()?.GetLowerBound() ?? MultiplicityElementExtensions.DEFAULT_LOWER_BOUND;
        }

        /// <summary>
        /// Gets the value that specifies the upper bound of the visible return parameter of the specified operation, or 1 if no return parameter is present.
        /// </summary>
        public static UnlimitedNatural GetUpperBound(IOperation operation)
        {
            // Without a visible return parameter the result is 1, so such an operation counts as
            // single-valued.
            return operation.GetReturnParameter()?.GetUpperBound() ?? (UnlimitedNatural)(uint)MultiplicityElementExtensions.DEFAULT_UPPER_BOUND;
        }

        /// <summary>
        /// Gets a value that indicates if the specified operation has a multiplicity of [0..*], [1..*] or [n..m] where m>1.
        /// </summary>
        public static bool IsMultivalued(IOperation operation)
        {
            // False when there is no visible return parameter, e.g. an operation without a Return
            // parameter.
            return operation.GetReturnParameter()?.IsMultivalued() ?? false;
        }

        /// <summary>
        /// Gets a value that indicates if the specified operation has an optional multiplicity of 0 (0..0, 0..1, 0..*), or -if not multi-valued- lower = 1..
        /// </summary>
        public static bool IsOptional(IOperation operation)
        {
            // False without a visible return parameter, which agrees with the default lower bound
            // of 1.
            return operation.GetReturnParameter()?.IsOptional() ?? false;
        }

        /// <summary>
        /// Gets a value that indicates if the specified operation has a multiplicity of [0..1].
        /// </summary>
        public static bool IsOptionalAndSinglevalued(IOperation operation)
        {
            // False without a visible return parameter. Otherwise it is true only for lower 0 and
            // upper 1.
            return operation.GetReturnParameter()?.IsOptionalAndSinglevalued() ?? false;
        }
    }
}
