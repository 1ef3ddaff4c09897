namespace FormularModul.CRXI_R2
{
	/// <summary>
	/// Defines a template for CrystalReportViewerCrXiR2's arguments.
	/// </summary>
	public class ZoomEventArgs
	{
		/// <summary>
		/// Both values are set only by the constructor, so an instance never changes after
		/// creation.
		/// </summary>
		int oldZoomFactor = 0;
		int newZoomFactor = 0;

		/// <summary>
		/// Initializes a new instance of ZoomEventArgs. 
		/// </summary>
		public ZoomEventArgs(int oldZoomFactor, int newZoomFactor)
		{
			this.oldZoomFactor = oldZoomFactor;
			this.newZoomFactor = newZoomFactor;
		}

		/// <summary>
		/// Gets a value indicating the current zoom factor.
		/// </summary>
		public int CurrentZoomFactor
		{
			// Returns the zoom level in effect before the change, which the constructor stores
			// from its oldZoomFactor argument.
			get { return oldZoomFactor; }
		}

		/// <summary>
		/// Gets a value indicating the new zoom factor. 
		/// </summary>
		public int NewZoomFactor
		{
			get { return newZoomFactor; }
		}
	}
}
