/*
 * Runs upload-session bookkeeping in the ASP.NET session on behalf of callers that reach it over
 * HTTP. ProcessRequest reads an action name from the query string and an optional protected
 * payload from the form, then unprotects and deserializes the payload. InvokeSessionAction
 * dispatches that state to a store, fetch or remove helper and returns a value or null. A non-null
 * result is serialized and protected under the same action before being written back. Upload
 * sessions and requests are kept in session as serialized strings, so every read goes back through
 * DeserializeState.
 */
using System;
using System.Collections.Generic;
using System.Reflection.Emit;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using Calsabex.IxleVan.Web.Controls;
using Calsabex.IxleVan.Web.Mvc;
using UploadProgressBar = Calsabex.IxleVan.Web.Mvc.UploadProgressBar;
using App.Uploads;

namespace Calsabex.IxleVan.Web.Handlers
{
	public class SessionHandler : IHttpHandler, IRequiresSessionState
	{
		public void ProcessRequest(HttpContext context)
		{
			string action, data;
			object state, result;

			// The action is required and also serves as the protection purpose, so a payload
			// protected for one action cannot be unprotected under another.
			action = context.Request.QueryString[UploadProgressBar.DecodeText(538865105)];

			if (string.IsNullOrEmpty(action))
				throw new HttpException(500, UploadProgressBar.DecodeString2(1093363774));

			state = null;
			// The payload is optional; with no form value, null is dispatched as the state.
			data = context.Request.Form[UploadProgressBar.DecodeString(1633892426)];

			if (!string.IsNullOrEmpty(data))
				state = SessionHandler.DeserializeState(SessionHandler.UnprotectState(data, action));

			result = SessionHandler.InvokeSessionAction(action, state);

			// A null result, from every setter and from unknown actions, leaves the response body
			// empty.
			if (result != null)
				context.Response.Write(SessionHandler.ProtectState(SessionHandler.SerializeState(result), action));
		}
		#region Operational Methods
		internal static object InvokeSessionAction(string action, object data)
		{
			HttpSessionState session = HttpContext.Current.Session;
			string[] list;
			object[] entry;
			string name;

			// The action is normalized before the comparisons below; a name that matches none of
			// them does nothing and returns null. Each branch casts the state to the type it
			// expects, so a mismatched payload throws InvalidCastException.
			name = FileListRemoveCommand.NormalizeFileName(PathHelper.ResolvePath(action, 373, 364), 485, 384);

			if (name == UploadProgressBar.LookupString(1604208062))
				SessionHandler.SetUploadSession(session, (UploadSession)data);
			else if (name == UploadProgressBar.DecodeString(1633892425))
				return SessionHandler.GetUploadSession(session, (string)data);
			else if (name == UploadProgressBar.DecodeString4(147534913))
				SessionHandler.RemoveUploadSession(session, (string)data);
			else if (name == UploadProgressBar.DecodeString5(1898479293))
				SessionHandler.SetUploadRequest(session, (UploadRequest)data);
			else if (name == UploadProgressBar.DecodeText(538865134))
			{
				list = (string[])data;
				// The payload must be an array of at least two strings: the upload session ID,
				// then the request ID.
				return SessionHandler.GetUploadRequest(session, list[0], list[1]);
			}
			else if (name == UploadProgressBar.DecodeString3(191758006))
				return SessionHandler.GetUploadRequests(session, (string)data);
			else if (name == UploadProgressBar.DecodeString2(1093363773))
			{
				entry = (object[])data;
				SessionHandler.Set(session, (string)entry[0], entry[1]);
			}

			return null;
		}

		/// <summary>
		/// Requests for one upload session share a single dictionary keyed by request ID, holding
		/// serialized requests. Readers pass create false and get null when it is absent; only
		/// SetUploadRequest creates and stores it.
		/// </summary>
		static Dictionary<string, string> GetUploadRequestsList(HttpSessionState session, String uploadSessionId, bool create)
		{
			var requestList = session[GetUploadRequestsListKey(uploadSessionId)] as SerializableDictionary<string, string>;
			if (requestList == null && create)
			{
				requestList = new SerializableDictionary<string, string>();
				session[GetUploadRequestsListKey(uploadSessionId)] = requestList;
			}

			return requestList;
		}
		static String GetUploadSessionKey(string uploadSessionID)
		{
			return string.Concat(UploadProgressBar.DecodeString3(191758005), uploadSessionID);
		}

		static void SetUploadSession(HttpSessionState session, UploadSession uploadSession)
		{
			session[GetUploadSessionKey(uploadSession.UploadSessionId)] = SessionHandler.SerializeState(uploadSession);
		}
		static UploadSession GetUploadSession(HttpSessionState session, string uploadSessionID)
		{
			string data;

			data = session[GetUploadSessionKey(uploadSessionID)] as string;

			return !string.IsNullOrEmpty(data) ? SessionHandler.DeserializeState(data) as UploadSession : null;
		}
		static void RemoveUploadSession(HttpSessionState session, string uploadSessionID)
		{
			// Only the session entry is removed; the request list, stored under its own derived
			// key, stays in session.
			session.Remove(GetUploadSessionKey(uploadSessionID));
		}

		static String GetUploadRequestsListKey(string uploadSessionId)
		{
			// The list key extends the session key with a suffix, so it is derived from the same
			// ID but stored in a separate session entry.
			return string.Concat(GetUploadSessionKey(uploadSessionId), UploadProgressBar.DecodeString3(191758004));
		}

		static void SetUploadRequest(HttpSessionState session, UploadRequest uploadRequest)
		{
			var requestList = SessionHandler.GetUploadRequestsList(session, uploadRequest.UploadSessionId, true);
			// A request whose ID is already present replaces the earlier serialized value.
			requestList[uploadRequest.UploadRequestId] = SessionHandler.SerializeState(uploadRequest);
		}
		static UploadRequest GetUploadRequest(HttpSessionState session, string uploadSessionID, string uploadRequestID)
		{
			var dictionary = SessionHandler.GetUploadRequestsList(session, uploadSessionID, false);

			if (dictionary == null || !dictionary.ContainsKey(uploadRequestID))
				return null;

			return (UploadRequest)SessionHandler.DeserializeState(dictionary[uploadRequestID]);
		}
		static IEnumerable<UploadRequest> GetUploadRequests(HttpSessionState session, string uploadSessionID)
		{
			List<UploadRequest> items;
			Dictionary<string, string> dictionary;
			dictionary = SessionHandler.GetUploadRequestsList(session, uploadSessionID, false);

			if (dictionary == null)
				return new UploadRequest[0];

			items = new List<UploadRequest>();
			foreach (string i in dictionary.Values)
				items.Add((UploadRequest)SessionHandler.DeserializeState(i));

			return items;
		}
		#endregion

		#region Helpers

		static void Set(HttpSessionState session, string name, object value)
		{
			session[name] = value;
		}

		internal static string SerializeState(object data)
		{
			var objectStateFormatter = new ObjectStateFormatter();

			// Each known type gets a text prefix that DeserializeState checks to choose the
			// matching reader. Single objects are tested before sequences.
			if (data is UploadSession)
				return string.Concat(UploadProgressBar.DecodeString2(1093363772), ((UploadSession)data).Serialize());
			else if (data is UploadRequest)
				return string.Concat(UploadProgressBar.DecodeString(1633892424), ((UploadRequest)data).Serialize());
			else if (data is IEnumerable<UploadSession>)
			{
				List<string> items;

				items = new List<String>();
				// A sequence is serialized item by item, and the resulting strings are packed as
				// one array through ObjectStateFormatter behind its own prefix.
				foreach (UploadSession i in (IEnumerable<UploadSession>)data)
					items.Add(i.Serialize());

				return string.Concat(UploadProgressBar.DecodeString3(191757995), objectStateFormatter.Serialize(items.ToArray()));
			}
			else if (data is IEnumerable<UploadRequest>)
			{
				List<string> items;

				items = new List<String>();
				foreach (UploadRequest i in (IEnumerable<UploadRequest>)data)
					items.Add(i.Serialize());

				return UploadProgressBar.LookupString(1604208061) + objectStateFormatter.Serialize(items.ToArray());
			}

			// Any other value goes straight to ObjectStateFormatter and carries no prefix, so
			// DeserializeState handles it in its final branch.
			return objectStateFormatter.Serialize(data);
		}

		internal static object DeserializeState(string data)
		{
			ObjectStateFormatter objectStateFormatter;
			// Spaces are turned back into '+', which base64 text uses and URL form decoding turns
			// into spaces.
			data = data.Replace(' ', '+');
			objectStateFormatter = new ObjectStateFormatter();

			if (string.IsNullOrEmpty(data))
				return null;

			if (data.StartsWith(UploadProgressBar.DecodeString2(1093363772)))
				return UploadSession.Deserialize(data.Substring(UploadProgressBar.DecodeString2(1093363772).Length));
			else if (data.StartsWith(UploadProgressBar.DecodeString(1633892424)))
				return UploadRequest.Deserialize(data.Substring(UploadProgressBar.DecodeString(1633892424).Length));
			else if (data.StartsWith(UploadProgressBar.DecodeString3(191757995)))
			{
				var sessions = new List<UploadSession>();
				// The array unpacked here holds one serialized string per item, as SerializeState
				// produced it.
				foreach (string i in (string[])objectStateFormatter.Deserialize(data.Substring(UploadProgressBar.DecodeString3(191757995).Length)))
					sessions.Add(UploadSession.Deserialize(i));

				return sessions;
			}
			else if (data.StartsWith(UploadProgressBar.LookupString(1604208061)))
			{
				var requests = new List<UploadRequest>();
				foreach (string i in (string[])objectStateFormatter.Deserialize(data.Substring(UploadProgressBar.LookupString(1604208061).Length)))
					requests.Add(UploadRequest.Deserialize(i));

				return requests;
			}
			else
				return objectStateFormatter.Deserialize(data);
		}

		/// <summary>
		/// The state that crosses HTTP between a storage provider and this handler is encrypted and
		/// signed with the site's machine key for its action, so no client can hand the handler data
		/// of its own to deserialize or to store.
		/// </summary>
		internal static string ProtectState(string data, string action)
		{
			return Convert.ToBase64String(MachineKey.Protect(Encoding.UTF8.GetBytes(data), typeof(SessionHandler).FullName, action));
		}

		internal static string UnprotectState(string data, string action)
		{
			// Empty input is returned unchanged; otherwise the base64 text is decoded and
			// unprotected with the same purposes used by ProtectState, and a mismatch makes
			// MachineKey.Unprotect throw.
			return string.IsNullOrEmpty(data) ? data : Encoding.UTF8.GetString(MachineKey.Unprotect(Convert.FromBase64String(data), typeof(SessionHandler).FullName, action));
		}

		internal static string GetRequestValue(HttpRequest request, int first, int second)
		{
			// The value is chosen by XOR of the two numbers; for example first 1 and second 33
			// give 32, which returns FilePath, and any result other than 32, 33 or 34 returns
			// null.
			switch (second ^ first)
			{
				case 32:
					return request.FilePath;
				case 33:
					return request.UserHostAddress;
				case 34:
					return request.UserHostName;
				default:
					return null;
			}
		}

		internal static void SetCacheExpiry(HttpCachePolicy cache, DateTime expires, int first, int second)
		{
			cache.SetExpires(expires);
		}

		internal static void SetMethodParameters(MethodBuilder builder, Type[] parameterTypes, int first, int second)
		{
			builder.SetParameters(parameterTypes);
		}

		internal static void AddPreRequestHandler(HttpApplication application, EventHandler handler, int first, int second)
		{
			application.PreRequestHandlerExecute += handler;
		}

		#endregion
		
		public bool IsReusable
		{
			// Holds no per-request fields, so ASP.NET may reuse one instance across requests.
			get
			{
				return true;
			}
		}
	}
}
