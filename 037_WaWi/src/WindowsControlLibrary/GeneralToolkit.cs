using System;
using System.Windows.Forms;
using System.Security.Permissions;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Hilfsklasse für MsgBox
	/// </summary>
	public class MsgBoxHolder
	{
		public string Text;
		public string Caption;
		public MessageBoxIcon Icon;
		
		/// <summary>
		/// Defaults are empty text and caption with no icon.
		/// </summary>
		public MsgBoxHolder() : this("", "", MessageBoxIcon.None) { } 
		public MsgBoxHolder(string Text, string Caption, MessageBoxIcon Icon) {
			this.Text = Text;
			this.Caption = Caption;
			this.Icon = Icon;
		}
	}
	
	/// <summary>
	/// Dient der Übergabe von Argumenten von Tasks zu den Dispatcher-Funktionen.
	/// </summary>
	public class DispatcherEventArgs : EventArgs
	{
		private Task task;
		private object arg;
		
		/// <summary>
		/// Both values are fixed at construction and exposed read-only.
		/// </summary>
		public DispatcherEventArgs(Task Task, object Arg)
		{
			task = Task;
			arg = Arg;
		}
		
		/// <summary>
		/// Task, der aktuell vom Dispatcher ausgeführt wird.
		/// </summary>
		public Task Task {
			get { return task; }
		}
		/// <summary>
		/// Argument der Funktion, die den Task gestartet hat.
		/// </summary>
		public object Arg {
			get { return arg; }
		}
	}
}
