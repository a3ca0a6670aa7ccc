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
}
