using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calsabex.IxleVan
{
	/// <summary>
	/// A dictionary that can be kept in an out-of-process session.
	/// </summary>
	[Serializable]
	public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>
	{
		public SerializableDictionary()
		{
		}

		protected SerializableDictionary(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	/// <summary>
	/// Decides whether an uploaded file is stored; a rejected file's bytes are discarded.
	/// </summary>
	public interface IUploadFilter
	{
		bool ShouldHandleFile(Web.UploadHttpRequest request, UploadedFile file);
	}
}
