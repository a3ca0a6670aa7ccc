using System.IO;

namespace Calsabex.IxleVan.Storage
{
	/// <summary>
	/// Represents an alternate mechanism for storing uploaded files.
	/// </summary>
	public interface IUploadStreamProvider
	{
		/// <summary>
		/// Gets the write stream.
		/// </summary>
		/// <param name="file">The file.</param>
		/// <returns></returns>
		Stream GetWriteStream(UploadedFile file);

		/// <summary>
		/// Handles the completion of an upload.
		/// </summary>
		/// <param name="file">The file.</param>
		/// <param name="stream">The stream.</param>
		/// <param name="isComplete">if set to <c>true</c> the file upload is complete.</param>
		void CloseWriteStream(UploadedFile file, Stream stream, bool isComplete);

		/// <summary>
		/// Removes any associated output.
		/// </summary>
		/// <param name="file">The file.</param>
		void RemoveOutput(UploadedFile file);
		
		/// <summary>
		/// Gets the read stream.
		/// </summary>
		/// <param name="file">The file.</param>
		/// <returns></returns>
		Stream GetReadStream(UploadedFile file);
	}
}
