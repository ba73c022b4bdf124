using System.Collections.Generic;

namespace CodeGen.Model
{
    /// <summary>
    /// The abstract base class of every element in the model.
    /// </summary>
    internal abstract class Element : IElementInternal
    {
        /// <summary>
        /// A counter rather than a flag, so nested deletions stack: two marks need two unmarks.
        /// </summary>
        private int _deletionMarks;

        /// <summary>
        /// Owner may be null for a root element. SetOwner can replace it later.
        /// </summary>
        protected Element(IElement owner)
        {
            this.Owner = owner;
        }

        public abstract ElementType ElementType { get; }

        public ICollection<IStereotype> AppliedStereotypes { get; set; } = new List<IStereotype>();

        public string Id { get; set; }

        public ICollection<IComment> OwnedComments { get; set; } = new List<IComment>();

        public IElement Owner { get; private set; }

        public ICollection<ITaggedValueSpecification> TaggedValues { get; set; } = new List<ITaggedValueSpecification>();

        public void SetOwner(IElement owner)
        {
            this.Owner = owner;
        }

        /// <summary>
        /// Marks this element as deleted. Every mark must be undone by <see cref="UnmarkDeleted"/> before the element is visible again.
        /// </summary>
        public void MarkDeleted()
        {
            _deletionMarks++;
        }

        public void UnmarkDeleted()
        {
            // Extra unmarks are ignored. Without the guard the count would go negative and a later
            // mark would leave the element visible.
            if (_deletionMarks > 0) _deletionMarks--;
        }

        /// <summary>
        /// Gets a value indicating if this element is not deleted and, if <paramref name="checkOwners"/> is true, all its owners are visible.
        /// </summary>
        public virtual bool IsVisible(bool checkOwners = true)
        {
            if (_deletionMarks > 0) return false;
            // Each owner checks its own owners in turn. The walk ends at the root, so its cost
            // grows with nesting depth.
            return !checkOwners || this.Owner == null || this.Owner.IsVisible(true);
        }

        public string GetFirstCommentBody() => ElementExtensions.GetFirstCommentBody(this);
    }
}
