using System;

namespace Calsabex.IxleVan.Web
{
	/// <summary>
	/// Specifies what type of content is rendered in the UploadProgressClientElement.
	/// </summary>
	public enum UploadProgressElementType
	{
		/// <summary>
		/// Current File Name content.
		/// </summary>
		CurrentFileName,
		/// <summary>
		/// Current Index content.
		/// </summary>
		CurrentFileIndex,
		/// <summary>
		/// File Count content.
		/// </summary>
		FileCount,
		/// <summary>
		/// Total content length content.
		/// </summary>
		ContentLengthText,
		/// <summary>
		/// Percent Complete content.
		/// </summary>
		PercentCompleteText,
		/// <summary>
		/// Speed and units content.
		/// </summary>
		SpeedText,
		/// <summary>
		/// Time remaining and units content.
		/// </summary>
		TimeRemainingText
	}
}
