namespace CodeGen.Modeler.Api.Model
{
    /// <summary>
    /// Defines a builder for element editor descriptions.
    /// </summary>
    public interface IElementEditorBuilder
    {
        /// <summary>
        /// Produces the finished ElementEditor description from what the builder has gathered.
        /// </summary>
        ElementEditor Build();
    }
}
