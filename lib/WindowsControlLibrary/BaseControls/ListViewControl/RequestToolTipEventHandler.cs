namespace WindowsControlLibrary.BaseControls.ListViewControl
{
	public delegate void RequestToolTipEventHandler(object sender, RequestToolTipEventArgs e);
}
