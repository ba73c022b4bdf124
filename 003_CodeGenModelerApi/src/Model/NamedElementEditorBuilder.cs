using CodeGen.Model;

namespace CodeGen.Modeler.Api.Model
{
    /// <summary>
    /// A Builder object for <see cref="ElementEditor"/> objects that render a <see cref="INamedElement"/>.
    /// </summary>
    public abstract class NamedElementEditorBuilder<TElement, TEditor> : ElementEditorBuilder<TElement, TEditor>
        where TEditor : ElementEditor, new()
        where TElement : class, INamedElement
    {
        /// <summary>
        /// element.Name is read here, so element must be non-null before the base constructor runs.
        /// </summary>
        protected NamedElementEditorBuilder(IModel model, TElement element) : base(model, element, element.Name)
        {
        }
    }
}
