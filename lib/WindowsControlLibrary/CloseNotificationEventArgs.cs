using System;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Meldet, dass ein Formular geschlossen wurde, das mit der Kennung "Guid" geöffnet wurde;
	/// "Args" sind die Daten, die das Formular dazu mitgibt.
	/// </summary>
	public class CloseNotificationEventArgs : EventArgs
	{
		private readonly Guid guid;
		private readonly EventArgs args;

		public CloseNotificationEventArgs(Guid guid)
			: this(guid, EventArgs.Empty)
		{
		}

		public CloseNotificationEventArgs(Guid guid, EventArgs args)
		{
			this.guid = guid;
			this.args = args ?? EventArgs.Empty;
		}

		public Guid Guid
		{
			get { return guid; }
		}

		public EventArgs Args
		{
			get { return args; }
		}
	}
}
