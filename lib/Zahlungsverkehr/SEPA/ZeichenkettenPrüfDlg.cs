namespace Zahlungsverkehr.SEPA
{
	using System.Windows.Forms;
	using WindowsControlLibrary.Globalization;

	/// <summary>
	/// Asks for a SEPA text: a remittance text where none is given (one argument, naming the payee
	/// and amount), or a corrected text where a character is not allowed in SEPA XML (the text
	/// and the character; an empty character means any character outside the allowed set).
	/// </summary>
	public class ZeichenkettenPrüfDlg : global::WindowsControlLibrary.Base.ZephirBaseDialog
	{
		public TextBox tbZeichenkette;
		private Label laHinweis;
		private Button buOK;
		private Button buAbbrechen;

		public ZeichenkettenPrüfDlg(string Zahlung) : this("", null)
		{
			laHinweis.Text = Sprachtools.Translate("Geben Sie bitte einen Verwendungszweck ein für {0}.", Zahlung);
		}

		public ZeichenkettenPrüfDlg(string Zeichenkette, string Sonderzeichen)
		{
			Text = "SEPA";
			ClientSize = new System.Drawing.Size(460, 130);
			laHinweis = new Label { Left = 10, Top = 10, Width = 440, Height = 36 };
			laHinweis.Text = string.IsNullOrEmpty(Sonderzeichen)
				? Sprachtools.Translate("Der Text enthält Zeichen, die in SEPA nicht zulässig sind. Erlaubt sind Buchstaben, Ziffern, Leerzeichen und ' : ? , ( + - . ) /")
				: Sprachtools.Translate("Das Zeichen {0} ist in SEPA nicht zulässig. Bitte ändern Sie den Text.", Sonderzeichen);
			tbZeichenkette = new TextBox { Left = 10, Top = 52, Width = 440, MaxLength = 140, Text = Zeichenkette };
			buOK = new Button { Left = 290, Top = 92, Width = 75, Text = "OK", DialogResult = DialogResult.OK };
			buAbbrechen = new Button { Left = 375, Top = 92, Width = 75, Text = Sprachtools.Translate("Abbrechen"), DialogResult = DialogResult.Cancel };
			Controls.AddRange(new Control[] { laHinweis, tbZeichenkette, buOK, buAbbrechen });
			AcceptButton = buOK;
			CancelButton = buAbbrechen;
		}
	}
}
