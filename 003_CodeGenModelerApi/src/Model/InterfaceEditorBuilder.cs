using CodeGen.Model;

namespace CodeGen.Modeler.Api.Model
{
    /// <summary>
    /// A Builder object for <see cref="InterfaceEditor"/> objects.
    /// </summary>
    public class InterfaceEditorBuilder : ClassifierEditorBuilder<IInterface, InterfaceEditor>
    {
        /// <summary>
        /// Initializes a new instance of an InterfaceEditorBuilder object for the specified element.
        /// </summary>
        /// <param name="model">The Model that is currently open.</param>
        /// <param name="element">The element to build an ElementEditor for.</param>
        public InterfaceEditorBuilder(IModel model, IInterface element) : base(model, element)
        {
        }

        /// <summary>
        /// Adds nothing to the classifier setup, so an interface editor carries the same fields as
        /// any classifier editor.
        /// </summary>
        protected override void Init(IInterface element, InterfaceEditor editor)
        {
            base.Init(element, editor);            
        }
    }
}
