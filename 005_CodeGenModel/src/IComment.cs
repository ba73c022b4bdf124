/*
 * A comment element holding its text in Body.
 */
namespace CodeGen.Model
{
	public interface IComment : IElement
	{
		string Body { get; set; }
	}
}
