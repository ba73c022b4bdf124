/*
 * Sets an element's AppliedStereotypes. It stores null for an empty or null list, and otherwise
 * drops any stereotype that another listed stereotype specializes, since that one is applied
 * implicitly.
 */
using CodeGen.Model.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace CodeGen.Model.Command
{
    /// <summary>
    /// A command that changes the applied stereotypes to the specified element.
    /// </summary>
    public class SetAppliedStereotypesCommand : SetPropertyCommand<IElement, ICollection<IStereotype>>
    {
        private readonly ICollection<IStereotype> _newValue;

        public SetAppliedStereotypesCommand(IDocument document, IElement targetElement, ICollection<IStereotype> newValue) : base(document, targetElement, nameof(IElement.AppliedStereotypes))
        {
            _newValue = newValue;
        }

        protected override ICollection<IStereotype> GetNewValue()
        {
            if (_newValue == null || _newValue.Count == 0)
            {
                // set to null
                return null;
            }
            // filter out stereotypes implicitly applied because of specialization
            List<IStereotype> removedImplicitlyApplied = new List<IStereotype>();
            foreach (IStereotype eachStereotype in _newValue)
            {
                // A stereotype is kept only when no listed stereotype has it as a visible general;
                // for example, Base and Derived, where Derived specializes Base, keep only
                // Derived.
                bool hasChildStereotype = _newValue.Any(child => ClassifierExtensions.HasVisibleGeneral(child, eachStereotype));
                if (!hasChildStereotype)
                {
                    removedImplicitlyApplied.Add(eachStereotype);
                }
            }
            return removedImplicitlyApplied;
        }
    }
}
