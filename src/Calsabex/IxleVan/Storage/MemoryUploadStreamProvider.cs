using System.Collections.Generic;
using System.IO;
using Calsabex.IxleVan.Configuration;

namespace Calsabex.IxleVan.Storage
{
	/// <summary>
	/// Keeps each uploaded file's bytes in memory, for a later request to read.
	/// </summary>
	public class MemoryUploadStreamProvider : IUploadStreamProvider
	{
		private Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();

		public MemoryUploadStreamProvider(UploadStreamProviderElement settings)
		{
		}

		public Stream GetWriteStream(UploadedFile file)
		{
			return new MemoryStream();
		}

		/// <summary>
		/// Keeps the bytes of a complete file; an incomplete one is dropped.
		/// </summary>
		public void CloseWriteStream(UploadedFile file, Stream stream, bool isComplete)
		{
			if (isComplete)
			{
				lock (files)
					files[GetKey(file)] = ((MemoryStream)stream).ToArray();
			}

			stream.Close();
		}

		public void RemoveOutput(UploadedFile file)
		{
			lock (files)
				files.Remove(GetKey(file));
		}

		public Stream GetReadStream(UploadedFile file)
		{
			lock (files)
				return new MemoryStream(files[GetKey(file)], false);
		}

		private static string GetKey(UploadedFile file)
		{
			return string.Join("/", file.UploadRequest.UploadSessionId, file.UploadRequest.UploadRequestId, file.SourceElement, file.ClientName);
		}

		internal static string Concat(string[] parts, int key1, int key2)
		{
			return string.Concat(parts);
		}
	}

	/// <summary>
	/// Discards uploaded files.
	/// </summary>
	public class NullUploadStreamProvider : IUploadStreamProvider
	{
		public NullUploadStreamProvider(UploadStreamProviderElement settings)
		{
		}

		public Stream GetWriteStream(UploadedFile file)
		{
			return Stream.Null;
		}

		public void CloseWriteStream(UploadedFile file, Stream stream, bool isComplete)
		{
		}

		public void RemoveOutput(UploadedFile file)
		{
		}

		public Stream GetReadStream(UploadedFile file)
		{
			return Stream.Null;
		}

		/// <summary>
		/// key1 XOR key2 selects the value: 88 gives the stream's position, 87 its length.
		/// </summary>
		internal static long GetStreamValue(Stream stream, int key1, int key2)
		{
			if ((key1 ^ key2) == 88)
				return stream.Position;

			return stream.Length;
		}
	}
}
