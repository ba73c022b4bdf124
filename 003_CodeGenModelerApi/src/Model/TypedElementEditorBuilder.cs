/*
 * Extends the named-element setup with a type id and multiplicity, both supplied by subclass hooks
 * so each element kind decides their source, the element itself or an operation's return
 * parameter.
 */
using CodeGen.Model;

namespace CodeGen.Modeler.Api.Model
{
    /// <summary>
    /// A Builder object for <see cref="TypedElementEditor"/> objects.
    /// </summary>
    public abstract class TypedElementEditorBuilder<TElement, TEditor> : NamedElementEditorBuilder<TElement, TEditor>
        where TEditor : TypedElementEditor, new()
        where TElement : class, INamedElement
    {
        /// <summary>
        /// May return null; Init then leaves the multiplicity fields untouched.
        /// </summary>
        protected abstract IMultiplicityElement GetMultiplicityElement(TElement element);

        protected abstract string GetTypeId(TElement element);

        protected TypedElementEditorBuilder(IModel model, TElement element) : base(model, element)
        {            
        }

        protected override void Init(TElement element, TEditor editor)
        {
            base.Init(element, editor);            
            editor.TypeId = GetTypeId(element);

            var multiplicity = GetMultiplicityElement(element);
            // For example, an operation without a return parameter gets no Multiplicity string and
            // keeps the editor's default IsOrdered and IsUnique.
            if (multiplicity != null)
            {                
                editor.Multiplicity = multiplicity.CreateMultiplicityString();
                editor.IsOrdered = multiplicity.IsOrdered;
                editor.IsUnique = multiplicity.IsUnique;
            }           
        }

    }
}
