using System;
using System.Reflection;
using System.Web.UI;

namespace Calsabex.IxleVan.Web.Mvc
{
	/// <summary>
	/// Content that renders itself into a writer.
	/// </summary>
	public sealed class Template
	{
		private Action<HtmlTextWriter> render;

		private Template(Action<HtmlTextWriter> render)
		{
			this.render = render;
		}

		public static Template Create(Action<HtmlTextWriter> render)
		{
			return new Template(render);
		}

		public void Render(HtmlTextWriter writer)
		{
			render(writer);
		}

		internal static string Concat(string first, string second, string third, int key1, int key2)
		{
			return string.Concat(first, second, third);
		}

		internal static object InvokeMember(Type type, string name, BindingFlags flags, Binder binder, object target, object[] args, int key1, int key2)
		{
			return type.InvokeMember(name, flags, binder, target, args);
		}
	}
}
