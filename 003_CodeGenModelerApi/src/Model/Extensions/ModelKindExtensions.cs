/*
 * Converts between the API's ModelKind enum and CodeGen.Model.ModelKind in both directions,
 * mapping Model to Model and Profiles to Profiles. Any other value, such as an undefined integer
 * cast to either enum, throws ArgumentOutOfRangeException carrying that value.
 */
using System;

namespace CodeGen.Modeler.Api.Model.Extensions
{
    public static class ModelKindExtensions
    {
        public static CodeGen.Model.ModelKind ToCmlModelKind(this ModelKind modelKind)
        {
            switch (modelKind)
            {
                case ModelKind.Model:
                    return CodeGen.Model.ModelKind.Model;
                case ModelKind.Profiles:
                    return CodeGen.Model.ModelKind.Profiles;
                default:
                    // The exception records the parameter name and the actual value, and the null
                    // message leaves the default text in place.
                    throw new ArgumentOutOfRangeException(nameof(modelKind), modelKind, null);
            }
        }

        public static ModelKind ToApiModelKind(this CodeGen.Model.ModelKind modelKind)
        {
            switch (modelKind)
            {
                case CodeGen.Model.ModelKind.Model:
                    return ModelKind.Model;
                case CodeGen.Model.ModelKind.Profiles:
                    return ModelKind.Profiles;
                default:
                    throw new ArgumentOutOfRangeException(nameof(modelKind), modelKind, null);
            }
        }
    }
}
