using System;
using System.IO;

namespace Calsabex.IxleVan.Storage
{
	public class MemoryUploadStreamProvider
	{
		internal static string Ⴗ(string[] parts, int key1, int key2)
		{
			return string.Concat(parts);
		}
	}

	public class NullUploadStreamProvider
	{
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
