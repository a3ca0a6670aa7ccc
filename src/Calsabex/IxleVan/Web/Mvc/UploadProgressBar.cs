using System.Reflection;
using System.Web;
using System.Web.UI;

using App.Uploads;

namespace Calsabex.IxleVan.Web.Mvc
{
	/// <summary>
	/// Represents a progress bar control that can be used to indicate upload progress.
	/// </summary>
	public partial class UploadProgressBar : MarkerComponentBase
	{
		private static readonly char[] XorKey2;
		private static readonly string[] DecodedStrings;
		private static readonly char[] Delimiters;
		private static readonly string[] EncodedStrings;
		private static readonly char[] XorKey;
		private static readonly string[] LookupStrings3;
		private static readonly char[] DecodeKey;
		private static readonly string[] DecodedCache;
		private static readonly char[] XorKey3;
		private static readonly string[] LookupStrings5;
		private static readonly char[] XorTokenKey6;
		private static readonly string[] LookupStrings6;
		private static readonly char[] XorKey4;
		private static readonly string[] LookupStrings7;

		static UploadProgressBar()
		{
			// Each key is built before its array is allocated. Every call to CreateKey returns a
			// new array.
			DecodeKey = CreateKey();
			DecodedCache = new string[107];
			XorKey2 = CreateKey();
			DecodedStrings = new string[124];
			XorKey3 = CreateKey();
			LookupStrings5 = new string[118];
			XorKey = CreateKey();
			LookupStrings3 = new string[128];
			XorTokenKey6 = CreateKey();
			LookupStrings6 = new string[118];
			Delimiters = CreateKey();
			EncodedStrings = new string[116];
			XorKey4 = CreateKey();
			LookupStrings7 = new string[126];
		}

		/// <summary>
		/// Initializes a new instance of <see cref="UploadProgressBar"/>.
		/// </summary>
		public UploadProgressBar()
			: base(DecodeString5(1898479356))
		{ }

		/// <summary>
		/// Gets the base class name for the <see cref="UploadProgressBar"/>.
		/// </summary>
		protected override string MarkerClassName
		{
			get { return DecodeString2(1093363834); }
		}

		/// <summary>
		/// Adds HTML attributes to the progress bar.
		/// </summary>
		/// <param name="writer">The <see cref="HtmlTextWriter"/> object that receives the progress bar content.</param>
		protected override void AddAttributesToRender(HtmlTextWriter writer, string className, string defaultStyle)
		{
			// The base attributes are written first, and then the preset style entry is added to
			// the same element.
			base.AddAttributesToRender(writer, className, defaultStyle);

			RenderHelper.AddStyle(writer, LookupString(1604208043), DecodeString(1633892448), 915, 957);
		}

		private static char[] CreateKey()
		{
			// Keys come from the executing assembly's public key token, so each key is as long as
			// that token and changes whenever the assembly is signed with a different key.
			byte[] token = Assembly.GetExecutingAssembly().GetName().GetPublicKeyToken();
			char[] key = new char[token.Length];

			for (int i = 0; i < token.Length; i++)
			{
				int value = token[i] & 255;
				// Each key char is the byte XORed with itself shifted left four bits, so a byte of
				// 1 gives 1 ^ 16 = 17. The largest byte, 255, gives 255 ^ 4080 = 3855, which still
				// fits in a char.
				key[i] = (char)(value ^ value << 4);
			}

			return key;
		}
	}
}
