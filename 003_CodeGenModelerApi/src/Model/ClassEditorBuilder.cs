/*
 * Sets the class-only fields, then hands the rest to the classifier builder. Visible interface
 * realizations are sorted by contract name and appended to the editor's relationships before
 * base.Init runs. base.Init adds generalizations and associations to the same list and sorts the
 * combined list once at the end.
 */
using CodeGen.Modeler.Api.Cml;
using CodeGen.Model;
using System.Linq;

namespace CodeGen.Modeler.Api.Model
{
    // Creates a ClassEditor based on the CodeGen.Model.
    public abstract class ClassEditorBuilder<TElement, TEditor> : ClassifierEditorBuilder<TElement, TEditor> where TElement : class, IClass where TEditor : ClassEditor, new()
    {
        protected ClassEditorBuilder(IModel model, TElement element) : base(model, element)
        {
        }

        protected override void Init(TElement element, TEditor editor)
        {
            editor.IsActive = element.IsActive;

            // When the class has no realization collection, the null-conditional leaves this null,
            // and AddRelationships then adds nothing.
            var interfaceRealizations = element.InterfaceRealizations?.WhereIsVisible()
                                                                      .OrderBy(realization => realization.Contract, NamedElementComparer.Instance)
                                                                      .Select(ir => CreateInterfaceRealizationInfo(ir, element))
                                                                      .ToList();
            AddRelationships(editor, interfaceRealizations);

            base.Init(element, editor);
        }

        /// <summary>
        /// The class is the client and the contract is the supplier. A realization without a
        /// contract gets a null supplier name.
        /// </summary>
        private static RelationshipInfo CreateInterfaceRealizationInfo(IInterfaceRealization interfaceRealization, IClassifier classifier)
        {
            return new RelationshipInfo()
            {
                ElementType = interfaceRealization.ElementType,
                ElementId = interfaceRealization.Id,
                SupplierElementName = interfaceRealization.Contract?.Name,
                ClientElementName = classifier.Name
            };
        }
    }

    public class ClassEditorBuilder : ClassEditorBuilder<IClass, ClassEditor>
    {
        public ClassEditorBuilder(IModel model, IClass element) : base(model, element)
        {
        }
    }
}
