/*
 * Links a specific classifier to its General classifier. The specific side is derived on demand,
 * and the link is visible only when both it and its General are visible.
 */
using System.Diagnostics;

namespace CodeGen.Model
{
    [DebuggerDisplay("Generalization {Id}")]
    internal class Generalization : Element, IGeneralization
    {
        public Generalization(IElement owner)
            : base(owner) { }

        public override ElementType ElementType => ElementType.Generalization;

        public IClassifier General { get; set; }      
        public bool IsSubstitutable { get; set; }

        public IClassifier Specific
        {
            get { return GeneralizationExtensions.GetSpecific(this); }
        }

        /// <summary>
        /// Visible only if the base check passes and General is set and visible; for example, a
        /// null General gives false. General is always checked with its default owner check,
        /// whatever checkOwners is.
        /// </summary>
        public override bool IsVisible(bool checkOwners = true)
        {
            return base.IsVisible(checkOwners) && this.General != null && this.General.IsVisible();
        }   
    }
}
