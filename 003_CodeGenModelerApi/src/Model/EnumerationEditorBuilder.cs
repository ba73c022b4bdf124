using System.Linq;
using CodeGen.Model;

namespace CodeGen.Modeler.Api.Model
{
    /// <summary>
    /// A Builder object for <see cref="EnumerationEditor"/> objects.
    /// </summary>
    public class EnumerationEditorBuilder : ClassifierEditorBuilder<IEnumeration, EnumerationEditor>
    {
        /// <summary>
        /// Initializes a new instance of an EnumerationEditorBuilder object for the specified element.
        /// </summary>
        /// <param name="model">The Model that is currently open.</param>
        /// <param name="element">The element to build an ElementEditor for.</param>
        public EnumerationEditorBuilder(IModel model, IEnumeration element) : base(model, element)
        {            
        }

        protected override void Init(IEnumeration element, EnumerationEditor editor)
        {
            base.Init(element, editor);            
            editor.BaseTypeId = element.BaseType?.Id;

            // Only visible literals are listed, sorted by OrderedElementComparer. A null
            // OwnedLiterals leaves enumLiterals null rather than empty.
            var enumLiterals = element.OwnedLiterals?.WhereIsVisible(true).OrderBy(l => l, OrderedElementComparer.Instance).Select(EnumerationLiteralInfo.Create).ToList();
            // EnumLiterals is left unset when there are no visible literals, so an empty list is
            // never assigned.
            if (enumLiterals?.Count > 0)
            {
                editor.EnumLiterals = enumLiterals;
            }
        }      
    }
}
