namespace Calsabex.IxleVan.Web
{
	/// <summary>
	/// Controls the brand placement.
	/// </summary>
	public enum BrandLocation
	{
		/// <summary>
		/// Puts the brand inline (wherever the placeholder is).
		/// </summary>
		Inline,
		/// <summary>
		/// Puts the brand in the bottom-right corner.
		/// </summary>
		BottomRight
	}
}
