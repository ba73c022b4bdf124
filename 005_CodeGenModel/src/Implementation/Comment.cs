using System.Diagnostics;

namespace CodeGen.Model
{
    /// <summary>
    /// Represents a textual annotation that can be attached to a set of elements.
    /// </summary>
    [DebuggerDisplay("Comment {Id}")]
    internal class Comment : Element, IComment
    {
        public Comment(IElement owner)
            : base(owner) { }

        /// <summary>
        /// Fixed discriminator for this class; other code branches on ElementType (for example,
        /// Document checks for ElementType.Property), not on the runtime class.
        /// </summary>
        public override ElementType ElementType => ElementType.Comment;

        /// <summary>
        /// Gets or sets the text of this Comment.
        /// </summary>
        public string Body { get; set; }
    }
}
