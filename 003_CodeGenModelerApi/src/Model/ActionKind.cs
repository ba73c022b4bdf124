/*
 * Names the kinds of change an action reports, including none.
 */
namespace CodeGen.Modeler.Api.Model
{
    public enum ActionKind
    {
        None,
        Created,
        Updated,
        Deleted
    }
}
