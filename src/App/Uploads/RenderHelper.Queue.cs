namespace App.Uploads
{
	internal partial class RenderHelper
	{
		/// <summary>
		/// Queues a script at its order.
		/// </summary>
		public RenderHelper(string script, int order)
		{
			Script = script;
			Order = order;
		}
	}
}
