/*
 * Separates models from profiles; no member is zero, so default matches neither.
 */
namespace CodeGen.Modeler.Api.Model
{
    public enum ModelKind
    {
        Model = 1,
        Profiles = 2
    }
}
