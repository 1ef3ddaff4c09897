using System.Windows.Forms;

namespace WindowsControlLibrary.BankenControls.KontenControls
{
	/// <summary>Wie <see cref="BankverbindungPicker1"/>, zeigt die Verbindungen aber mit IBAN und BIC.</summary>
	public class BankverbindungIBANPicker : BankverbindungPicker1
	{
		public BankverbindungIBANPicker()
		{
			Name = "BankverbindungIBANPicker";
			cobBankverbindung.FormattingEnabled = true;
			cobBankverbindung.Format += delegate(object sender, ListControlConvertEventArgs e) {
				Bankverbindung b = e.ListItem as Bankverbindung;
				if (b != null)
					e.Value = b.IBAN + (b.SWIFT.Length > 0 ? " (" + b.SWIFT + ")" : "");
			};
			AuswahlGeändert += delegate {
				if (GeschäftspartnerHistory != null && Bankverbindung != null)
					GeschäftspartnerHistory.LogItemGeändert("Bankverbindung", Bankverbindung.IBAN);
			};
		}

		/// <summary>Änderungsverlauf des Geschäftspartners: die Wahl einer anderen Bankverbindung wird dort vermerkt.</summary>
		public Änderungsverfolgung.History GeschäftspartnerHistory { get; set; }
	}
}
