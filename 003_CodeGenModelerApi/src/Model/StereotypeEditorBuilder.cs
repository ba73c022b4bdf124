using System.Linq;
using CodeGen.Model;
using CodeGen.Model.Extensions;

namespace CodeGen.Modeler.Api.Model
{
    /// <summary>
    /// A Builder object for <see cref="StereotypeEditor"/> objects.
    /// </summary>
    public class StereotypeEditorBuilder : ClassEditorBuilder<IStereotype, StereotypeEditor>
    {
        /// <summary>
        /// Initializes a new instance of an StereotypeEditorBuilder object for the specified element.
        /// </summary>
        /// <param name="model">The Model that is currently open.</param>
        /// <param name="element">The element to build an ElementEditor for.</param>
        public StereotypeEditorBuilder(IModel model, IStereotype element) : base(model, element)
        {
        }

        protected override void Init(IStereotype element, StereotypeEditor editor)
        {
            base.Init(element, editor);
            // Metaclasses extended through parents are kept apart from the stereotype's own
            // Extends and go into ParentExtends.
            var inheritedExtends = element.GetMetaClassesExtendedByParents();
            editor.Extends = EditorPropertyConverter.ConvertFromStereotypeExtensions(element.Extends);
            editor.ParentExtends = inheritedExtends;
            // Lists every extendable metaclass, whether or not it is already extended here or by a
            // parent.
            editor.ExtendsOptions = StereotypeExtensions.GetExtendableMetaClasses().ToList();                           
        }
    }
}
