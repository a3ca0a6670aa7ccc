namespace Calsabex.IxleVan.Web
{
	/// <summary>
	/// Specifies if the content rendered in the FileListClientElement is a file name, file size or validation message.
	/// </summary>
	public enum FileListElementType
	{
		/// <summary>
		/// File Name Content.
		/// </summary>
		FileName,
		/// <summary>
		/// File Size Content.
		/// </summary>
		FileSize,
		/// <summary>
		/// Validation Message Content.
		/// </summary>
		ValidationMessage
	}
}
