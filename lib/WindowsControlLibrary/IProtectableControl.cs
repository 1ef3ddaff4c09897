namespace WindowsControlLibrary
{
	/// <summary>
	/// A control that can be switched read-only ("geschützt"): a protected control shows its content but
	/// takes no input.
	/// </summary>
	public interface IProtectableControl
	{
		bool Protected { get; set; }
	}
}
