/*
 * Picks an attribute writer for a renderable control by testing which interface or base type the
 * control has, and offers thin static wrappers over XML, configuration, HTTP request, ADO.NET,
 * string splitting and state serialization calls. The wrappers hold no shared state, and each one
 * only calls a single framework member on its first argument.
 */
using System.Collections;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.Design;
using System.Xml;

namespace App.Uploads
{
	internal static class ParserHelpers
	{
		/// <summary>
		/// The checks run in order and the first match wins, so a control implementing several of
		/// these types gets the earliest one's writer; for example, a control that is both
		/// ITemplateOptions and IRenderOptions yields ProgressBarRenderer3. If nothing matches, the
		/// result is null, which callers must handle.
		/// </summary>
		public static IAttributeWriter WrapElement(IRenderableControl element)
		{
			if (element is ITemplateOptions)
				return new ProgressBarRenderer3();

			if (element is ITemplateRenderable)
				return new SettingsRenderer();

			if (element is IRenderOptions)
				return new ProgressBarRenderer2();

			if (element is IUploadElementOptions)
				return new ProgressBarRenderer();

			if (element is ContainerControl)
				return new ConnectionHelper();

			if (element is ITemplateBinding)
				return new ProgressStatusRenderer();

			return null;
		}

		internal static void LoadXmlContent(XmlDocument document, string xml, int key1, int key2)
		{
			document.LoadXml(xml);
		}

		internal static IEnumerator GetConfigEnumerator(ConfigurationPropertyCollection properties, int key1, int key2)
		{
			return properties.GetEnumerator();
		}

		internal static string GetRequestParameter(HttpRequest request, string name, int key1, int key2)
		{
			return request[name];
		}

		internal static object RunScalarQuery(DbCommand command, int key1, int key2)
		{
			return command.ExecuteScalar();
		}

		internal static SqlTransaction BeginTransactionWithLevel(SqlConnection connection, IsolationLevel isolationLevel, int key1, int key2)
		{
			return connection.BeginTransaction(isolationLevel);
		}

		internal static int RunNonQuery(DbCommand command, int key1, int key2)
		{
			return command.ExecuteNonQuery();
		}

		internal static bool ReadNextRow(DbDataReader reader, int key1, int key2)
		{
			return reader.Read();
		}

		/// <summary>
		/// The count caps the number of pieces, and the last piece keeps the rest of the text; for
		/// example, "a,b,c" split on ',' with count 2 gives "a" and "b,c".
		/// </summary>
		internal static string[] SplitText(string text, char[] separators, int count, int key1, int key2)
		{
			return text.Split(separators, count);
		}

		internal static string SerializeState(ObjectStateFormatter formatter, object state, int key1, int key2)
		{
			return formatter.Serialize(state);
		}

		internal static int AddTemplateGroup(TemplateGroupCollection groups, TemplateGroup group, int key1, int key2)
		{
			return groups.Add(group);
		}
	}
}
