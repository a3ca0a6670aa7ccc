/*
 * Defines a marker control whose tag name and client marker class name come from lookups on
 * Mvc.UploadProgressBar, and which supplies no design-time content. It also holds static helpers
 * that format a date, shorten a file name and read a request's client certificate.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Web;
using System.Web.UI;
using Calsabex.IxleVan.Web.Mvc;

namespace Calsabex.IxleVan.Web.Controls
{
	/// <summary>
	/// Renders a file list remove command control, which causes the parent file list item to be removed.
	/// </summary>
	[Description("Displays a file list remove command")]
	[ToolboxData("<{0}:FileListRemoveCommand runat=\"server\" href=\"javascript:;\">[x]</{0}:FileListRemoveCommand>")]
	[ToolboxBitmap(typeof(FileListRemoveCommand), "FileListRemoveCommand.png")]
	public class FileListRemoveCommand : MarkerControlBase
	{
		public FileListRemoveCommand()
			: base(Mvc.UploadProgressBar.DecodeString5(1898479329))
		{
		}

		protected override string MarkerClassName
		{
			get { return Mvc.UploadProgressBar.DecodeString2(1093363832); }
		}

		protected override string DesignContent
		{
			get { return null; }
		}

		internal static string FormatDate(ref DateTime value, string format, int key1, int key2)
		{
			// No format provider is passed, so the current culture applies.
			return value.ToString(format);
		}

		internal static string NormalizeFileName(string value, int key1, int key2)
		{
			// A XOR of 101 only trims the value and keeps any directory part. For example, 3 and
			// 102 give 101 and trim. With 1 and 2 the XOR is 3, so GetFileName cuts "C:\dir\b.txt"
			// to "b.txt".
			if ((key1 ^ key2) == 101)
				return value.Trim();

			return Path.GetFileName(value);
		}

		internal static HttpClientCertificate GetClientCertificate(HttpRequest request, int key1, int key2)
		{
			return request.ClientCertificate;
		}
	}
}
