using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace WindowsControlLibrary.AnschriftControls
{
	/// <summary>
	/// Ein Eingabefeld mit Vorschlagsliste (z.B. für Vorwahlen): der Text ist frei, die Liste bietet die bekannten
	/// Werte an und ergänzt die Eingabe.
	/// </summary>
	public class InputHelperCombo : ComboBox, IProtectableControl
	{
		private bool geschützt;

		public InputHelperCombo()
		{
			DropDownStyle = ComboBoxStyle.DropDown;
			AutoCompleteMode = AutoCompleteMode.SuggestAppend;
			AutoCompleteSource = AutoCompleteSource.ListItems;
		}

		/// <summary>Schreibgeschützt: der Wert kann angezeigt, aber nicht geändert werden.</summary>
		[DefaultValue(false)]
		public bool Protected
		{
			get { return geschützt; }
			set
			{
				geschützt = value;
				Enabled = !value;
			}
		}

		/// <summary>Nimmt einen Wert in die Vorschlagsliste auf, wenn er noch nicht darin steht.</summary>
		public void Vorschlagen(string wert)
		{
			if (!string.IsNullOrEmpty(wert) && !Items.Contains(wert))
				Items.Add(wert);
		}
	}
}
