/*
 * Creates objects from a type name string using reflection, and parses enum values from text,
 * falling back to a default when the text is empty.
 */
using System;
using System.Reflection;
using Calsabex.IxleVan.Web.Mvc;

namespace App.Uploads
{
	internal sealed class MemberInvoker
	{
		internal static object Invoke(string typeName, object[] args) {
			return Invoke(typeName, args, BindingFlags.Default);
		}

		internal static object Invoke(string typeName, object[] args, BindingFlags flags) {
			string[] parts;

			if(string.IsNullOrEmpty(typeName))
				parts = new string[] { string.Empty, string.Empty };
			else
				parts = typeName.Split(new char[] { ',' }, 2);

			Assembly assembly = null;

			if(parts.Length == 1) {
				try {
					// With no assembly part, the type is looked up in the assembly named by
					// UploadProgressBar.DecodeString3, and a failed load returns null.
					assembly = Assembly.Load(UploadProgressBar.DecodeString3(191758071));
				}catch(Exception) {
					return null;
				}
			} else {
				assembly = Assembly.Load(parts[1].Trim());
			}

			try {
				return assembly.CreateInstance(parts[0].Trim(), false, flags, null, args, null, null);
			}catch(TargetInvocationException ex) {
				throw ex.InnerException;
			}catch(Exception) {
				// Any other failure, such as no constructor matching args, retries with the
				// parameterless constructor.
				return assembly.CreateInstance(parts[0].Trim(), false, flags, null, null, null, null);
			}
		}

		internal static T ResolveValue<T>(string value, T defaultValue) {
			if(string.IsNullOrEmpty(value))
				return defaultValue;

			return (T)Enum.Parse(typeof(T), value, true);
		}
	}
}
