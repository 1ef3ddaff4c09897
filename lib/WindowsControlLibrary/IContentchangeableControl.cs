using System;

namespace WindowsControlLibrary
{
	/// <summary>
	/// A control that reports when the user changed its content (the mask then counts as modified).
	/// </summary>
	public interface IContentchangeableControl
	{
		event EventHandler ContentChanged;
	}
}
