namespace WindowsControlLibrary
{
	/// <summary>
	/// Handler of ZephirListView.RequestToolTip: answers with e.SetToolTip(text).
	/// </summary>
	public delegate void RequestToolTipEventHandler(object sender, RequestToolTipEventArgs e);
}
