using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace WaWi.Belege.BaseGUI
{
	/// <summary>
	/// Was jeder Positionsdialog selbst festlegt (alle abgeleiteten Dialoge überschreiben es): der Picker
	/// der Position, die Beschriftung davor und die Behandlung von Enter/Pfeil-ab.
	/// </summary>
	public partial class BaseAuswahlDialog
	{
		/// <summary>Der Picker, mit dem die Position gewählt wird.</summary>
		protected virtual BasePicker Picker => null;

		/// <summary>Die Beschriftung vor dem Picker.</summary>
		protected virtual string ArtikelPickerLabel()
		{
			return Sprachtools.Translate("Artikel");
		}

		/// <summary>Enter oder Pfeil-ab im Dialog; true, wenn der Dialog die Taste selbst behandelt hat.</summary>
		protected virtual bool KeyWasPressed()
		{
			return false;
		}
	}
}
