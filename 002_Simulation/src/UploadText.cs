/// <summary>
/// Holds a title and message pair that the constructor sets once.
/// </summary>
internal sealed class UploadText
{
	public string Title;
	public string Message;
	public UploadText(string title, string message)
	{
		this.Title = title;
		this.Message = message;
	}
}
