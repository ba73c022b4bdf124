/*
 * Data types receive the shared classifier editor setup unchanged, because the Init override only
 * forwards to the base builder.
 */
using CodeGen.Model;

namespace CodeGen.Modeler.Api.Model
{
    public class DataTypeEditorBuilder : ClassifierEditorBuilder<IDataType, DataTypeEditor>
    {
        public DataTypeEditorBuilder(IModel model, IDataType element) : base(model, element)
        {
        }

        protected override void Init(IDataType element, DataTypeEditor editor)
        {            
            base.Init(element, editor);
        }
    }
}
