/*
 * A button that carries a string value alongside its caption: Wert sets both, while NurWertSetzen
 * changes only the value, so the caption can differ.
 */
using System.Windows.Forms;

namespace Terminal.Steuerelemente
{
	public class WertButton : Button
	{
		string _wert;
		private System.ComponentModel.IContainer components;

		public WertButton()
		{
			InitializeComponent();
			// Not selectable, so clicking it does not take focus from the current input.
			this.SetStyle(ControlStyles.Selectable, false);
		}

		public string Wert
		{
			get { return _wert; }
			set
			{
				Text = value;
				_wert = value;
			}
		}

		public void NurWertSetzen(string wert)
		{
			_wert = wert;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
		}
	}
}
