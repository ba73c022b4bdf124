/*
 * Stores a comment element whose only own data is its Body text, reported as the Comment kind.
 */
using CodeGen.Model.Serializable;
using System.Diagnostics;

namespace CodeGen.Model.Serializable
{

	[DebuggerDisplay("Comment {Id}")]
	public class CommentData : ElementData, ICommentData
	{
		public override ElementType ElementType => ElementType.Comment;

		public string Body { get; set; }
	}
}
