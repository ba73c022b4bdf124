/*
 * Fills an AssociationEndEditor for one property that is an end of the association passed to the
 * constructor, on top of the base property editor setup. It copies the association's name and the
 * property's type name, and lists every member end of the association with its id and type name.
 */
using CodeGen.Modeler.Api.Cml;
using CodeGen.Model;
using System;
using System.Linq;

namespace CodeGen.Modeler.Api.Model
{
    public class AssociationEndEditorBuilder : PropertyEditorBuilder<IProperty, AssociationEndEditor>
    {
        private readonly IAssociation _association;

        public AssociationEndEditorBuilder(IModel model, IProperty element, IAssociation association) : base(model, element)
        {
            System.Diagnostics.Debug.Assert(association != null, "NULL passed.");
            _association = association;
        }

        protected override void Init(IProperty element, AssociationEndEditor editor)
        {
            base.Init(element, editor);

            editor.Title = "Association";
            editor.IsAssociationEnd = true;
            editor.AssociationName = _association.Name;
            editor.TypeName = element.GetTypeName();

            // When the end's owner counts as an association, the property's own IsNavigable is
            // used and IsOwned is set. An end owned elsewhere is always shown as navigable.
            if (element.Owner.IsAssociation())
            {
                editor.IsOwned = true;
                editor.IsNavigable = element.IsNavigable; // Arrows are displayed at the navigable end.
            }
            else
            {
                editor.IsNavigable = true;  // Arrows are displayed at the navigable end.
            }


            // A member end with no type gets a null type name instead of throwing.
            editor.AssociationEnds = _association.MemberEnds.Select(property => new ElementInfo(property.Id, ElementType.Property, property.Type?.Name, null))
                                                            .ToList();
        }
    }
}
