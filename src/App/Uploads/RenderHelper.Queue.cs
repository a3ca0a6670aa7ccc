namespace App.Uploads
{
	internal partial class RenderHelper
	{
		/// <summary>
		/// Queues a script: the caption is the script text and the id its order.
		/// </summary>
		public RenderHelper(string script, int order)
		{
			Caption = script;
			ID = order;
		}
	}
}
