using CodeGen.Model;

namespace CodeGen.Modeler.Api.Model
{
    /// <summary>
    /// A Builder object for <see cref="PackageEditor"/> objects.
    /// </summary>
    public class PackageEditorBuilder : NamedElementEditorBuilder<IPackage, PackageEditor>
    {
        /// <summary>
        /// Initializes a new instance of an PackageEditorBuilder object for the specified element.
        /// </summary>
        /// <param name="model">The Model that is currently open.</param>
        /// <param name="element">The element to build an ElementEditor for.</param>
        public PackageEditorBuilder(IModel model, IPackage element) : base(model, element)
        {
        }

        protected override void Init(IPackage element, PackageEditor editor)
        {
            base.Init(element, editor);
            // The model element always counts as a namespace root, whatever its own
            // IsNamespaceRoot flag says.
            editor.IsNamespaceRoot = element.IsNamespaceRoot || element.ElementType == ElementType.Model;
            // Copied here because this builder does not derive from FeatureEditorBuilder.
            editor.Visibility = element.Visibility;
        }
    }
}
