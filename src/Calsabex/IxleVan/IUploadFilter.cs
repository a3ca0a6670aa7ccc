namespace Calsabex.IxleVan
{
	/// <summary>
	/// Decides whether an uploaded file is stored; a rejected file's bytes are discarded.
	/// </summary>
	public interface IUploadFilter
	{
		bool ShouldHandleFile(Web.UploadHttpRequest request, UploadedFile file);
	}
}
