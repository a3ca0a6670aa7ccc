namespace Calsabex.IxleVan
{
	/// <summary>
	/// The state of an upload session or request.
	/// </summary>
	public enum UploadState
	{
		None,
		Uploading,
		Complete,
		Error
	}

	/// <summary>
	/// Why an upload session or request ended in error.
	/// </summary>
	public enum UploadErrorType
	{
		None,
		Cancelled,
		Disconnected,
		RequestNotRecieved
	}
}
