using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace WindowsControlLibrary.Belege
{
	/// <summary>
	/// Prüfungen der Steuer-Identnummer eines Geschäftspartners je nach ihrer Art (UmsatzsteuerIDArt); bei einem
	/// Fehler sagt eine Meldung, was nicht stimmt.
	/// </summary>
	public static class Steuerfunktionen
	{
		private static readonly int[] nitGewichte = { 3, 7, 13, 17, 19, 23, 29, 37, 41, 43, 47, 53, 59, 67, 71 };

		/// <summary>
		/// Eine NIT besteht aus Ziffern, die letzte (nach dem Bindestrich) ist die Prüfziffer (Modulo 11 mit den
		/// NIT-Gewichten). Andere Arten und eine leere Nummer gelten als richtig.
		/// </summary>
		public static bool NitPrüfen(EnumWrapper Art, int LandID, string Nummer)
		{
			if (!ReferenceEquals(Art, UmsatzsteuerIDArt.NIT) || string.IsNullOrWhiteSpace(Nummer))
				return true;
			string ziffern = Nummer.Replace("-", "").Replace(".", "").Trim();
			bool richtig = ziffern.Length >= 2 && ziffern.Length <= nitGewichte.Length + 1;
			for (int i = 0; richtig && i < ziffern.Length; i++)
				richtig = char.IsDigit(ziffern[i]);
			if (richtig)
			{
				int summe = 0;
				for (int i = 0; i < ziffern.Length - 1; i++)
					summe += (ziffern[ziffern.Length - 2 - i] - '0') * nitGewichte[i];
				int rest = summe % 11;
				richtig = ziffern[ziffern.Length - 1] - '0' == (rest >= 2 ? 11 - rest : rest);
			}
			if (!richtig)
				MessageBox.Show(Sprachtools.Translate("Die NIT {0} ist ungültig (Prüfziffer).", Nummer));
			return richtig;
		}

		/// <summary>
		/// Zu einer Ausländerkarte gehört eine Nummer; andere Arten gelten als richtig.
		/// </summary>
		public static bool AusländerkartePrüfen(EnumWrapper Art, int LandID, string Nummer)
		{
			if (!ReferenceEquals(Art, UmsatzsteuerIDArt.AusländerKarte) || !string.IsNullOrWhiteSpace(Nummer))
				return true;
			MessageBox.Show(Sprachtools.Translate("Bitte geben Sie die Nummer der Ausländerkarte an."));
			return false;
		}
	}
}
