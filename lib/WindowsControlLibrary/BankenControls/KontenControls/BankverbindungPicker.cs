namespace WindowsControlLibrary.BankenControls.KontenControls
{
	/// <summary>Der Picker einer Bankverbindung unter dem Namen, den ältere Formulare verwenden.</summary>
	public class BankverbindungPicker : BankverbindungPicker1
	{
		public BankverbindungPicker()
		{
			Name = "BankverbindungPicker";
		}
	}
}
