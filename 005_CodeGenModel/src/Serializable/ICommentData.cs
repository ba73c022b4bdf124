namespace CodeGen.Model.Serializable
{
    /// <summary>
    /// Serializable comment element that holds its body text.
    /// </summary>
    public interface ICommentData : IElementData
	{
        string Body { get; set; }
	}
}
