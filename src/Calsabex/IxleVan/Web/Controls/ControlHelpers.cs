using System;
using System.Reflection;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;

namespace Calsabex.IxleVan.Web.Controls
{
	internal static class FileSelector
	{
		internal static void AddPreRenderCompleteHandler(Page page, EventHandler handler, int key1, int key2)
		{
			page.PreRenderComplete += handler;
		}
	}

	internal static class IxleVan
	{
		internal static Control GetParent(Control control, int key1, int key2)
		{
			return control.Parent;
		}
	}

	internal static class UploadConnector
	{
		internal static string GetFullName(Type type, int key1, int key2)
		{
			return type.FullName;
		}
	}

	internal static class UploadProgressDisplay
	{
		internal static Assembly LoadAssembly(string assemblyName, int key1, int key2)
		{
			return Assembly.Load(assemblyName);
		}
	}

	internal static class CalsabexScriptRenderer
	{
		internal static long ParseInt64(string text, int key1, int key2)
		{
			return long.Parse(text);
		}

		internal static bool IsClientScriptIncludeRegistered(ClientScriptManager clientScript, string key, int key1, int key2)
		{
			return clientScript.IsClientScriptIncludeRegistered(key);
		}

		internal static string GetApplicationPath(HttpRequest request, int key1, int key2)
		{
			return request.ApplicationPath;
		}
	}

	internal static class FileListElement
	{
		internal static bool IsConnected(HttpWorkerRequest workerRequest, int key1, int key2)
		{
			return workerRequest.IsClientConnected();
		}
	}

	internal static class UploadProgressElement
	{
		/// <summary>
		/// key1 XOR key2 selects the event: 72 BeginRequest, 73 PostAuthorizeRequest, 74
		/// EndRequest.
		/// </summary>
		internal static void AttachEvents(HttpApplication application, EventHandler handler, int key1, int key2)
		{
			switch (key1 ^ key2)
			{
				case 72:
					application.BeginRequest += handler;
					break;
				case 73:
					application.PostAuthorizeRequest += handler;
					break;
				default:
					application.EndRequest += handler;
					break;
			}
		}
	}

	internal static class FileList
	{
		internal static HttpSessionState GetSession(HttpContext context, int key1, int key2)
		{
			return context.Session;
		}
	}
}
