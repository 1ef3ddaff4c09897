using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace BankenModul
{
	public partial class BankenFormular
	{
		/// <summary>
		/// Gleicht die Banken (Tabelle bank) mit der Bankleitzahlendatei der Bundesbank zum Stand <paramref name="Stand"/>
		/// (jjjjmmtt) ab: die Datei "BLZ_&lt;Stand&gt;.txt" im Programmverzeichnis, Sätze fester Länge (BLZ 1–8,
		/// Merkmal 9, Bezeichnung 10–67, BIC 140–150, Änderungskennzeichen 159, Nachfolge-BLZ 161–168). Banken mit
		/// einer BLZ der Datei (Merkmal 1) bekommen deren Bezeichnung und BIC; gelöschte BLZ mit Nachfolgerin werden durch
		/// diese ersetzt. Liefert false, wenn die Datei fehlt.
		/// </summary>
		public static bool Consolidierung(string Stand)
		{
			string datei = Path.Combine(Application.StartupPath, "BLZ_" + Stand + ".txt");
			if (!File.Exists(datei))
				return false;

			DB_Connection db = User.Current.Datenbankverbindung;
			foreach (string zeile in File.ReadAllLines(datei, Encoding.GetEncoding("ISO-8859-1")))
			{
				if (zeile.Length < 168 || zeile[8] != '1')
					continue;
				string blz = zeile.Substring(0, 8);
				string name = zeile.Substring(9, 58).Trim();
				string bic = zeile.Substring(139, 11).Trim();
				string nachfolger = zeile.Substring(160, 8);

				if (bic.Length > 0)
					db.nonquery("UPDATE bank SET aBankname=@name, aSWIFT=@bic WHERE aBLZ=@blz", new Parameter("@name", name), new Parameter("@bic", bic), new Parameter("@blz", blz));
				else
					db.nonquery("UPDATE bank SET aBankname=@name WHERE aBLZ=@blz", new Parameter("@name", name), new Parameter("@blz", blz));
				if (zeile[158] == 'D' && nachfolger != "00000000")
					db.nonquery("UPDATE bank SET aBLZ=@neu WHERE aBLZ=@blz", new Parameter("@neu", nachfolger), new Parameter("@blz", blz));
			}
			return true;
		}
	}
}
