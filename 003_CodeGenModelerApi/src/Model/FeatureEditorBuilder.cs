/*
 * Adds the feature flags shared by operation and property editors on top of the typed-element
 * setup.
 */
using CodeGen.Model;

namespace CodeGen.Modeler.Api.Model
{
    /// <summary>
    /// A Builder object for <see cref="FeatureEditor"/> objects.
    /// </summary>
    public abstract class FeatureEditorBuilder<TElement, TEditor> : TypedElementEditorBuilder<TElement, TEditor>
        where TEditor : FeatureEditor, new()
        where TElement : class, IFeature
    {
        protected FeatureEditorBuilder(IModel model, TElement element) : base(model, element)
        {            
        }

        protected override void Init(TElement element, TEditor editor)
        {
            // Base initialization runs first, so name, stereotypes, type and multiplicity are set
            // before visibility, leaf and static flags are copied.
            base.Init(element, editor);
            editor.Visibility = element.Visibility;
            editor.IsLeaf = element.IsLeaf;
            editor.IsStatic = element.IsStatic;
        }

    }
}
