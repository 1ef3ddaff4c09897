using DatabaseLibrary;

namespace WaWi.Geschäftspartner.Ansprechpartner
{
	/// <summary>
	/// Was die Geschäftspartnermaske am Ansprechpartner zusätzlich braucht: seine VDA-Zusatzdaten
	/// (ansprechpartner.aVDAzusatzdaten) und die offenen Aufträge seiner Firma ohne ihn als Rechnungsansprechpartner.
	/// </summary>
	public partial class Ansprechpartner
	{
		private string vdaZusatzdaten;

		/// <summary>Die VDA-Zusatzdaten; beim ersten Zugriff aus der Datenbank gelesen.</summary>
		public string VDAzusatzdaten
		{
			get
			{
				if (vdaZusatzdaten == null)
					vdaZusatzdaten = ID > 0 ? dbConn.getScalar("SELECT aVDAzusatzdaten FROM ansprechpartner WHERE AnspID=?", new Parameter("AnspID", ID)) as string ?? "" : "";
				return vdaZusatzdaten;
			}
			set { vdaZusatzdaten = value ?? ""; }
		}

		/// <summary>Schreibt nur die VDA-Zusatzdaten in die Datenbank.</summary>
		public void SaveVDAzusatzdaten()
		{
			dbConn.nonquery("UPDATE ansprechpartner SET aVDAzusatzdaten=? WHERE AnspID=?",
				new Parameter("aVDAzusatzdaten", VDAzusatzdaten), new Parameter("AnspID", ID));
		}

		/// <summary>
		/// Anzahl der offenen (nicht abgeschlossenen) Aufträge der Firma, deren Rechnungsansprechpartner ein anderer ist.
		/// </summary>
		public int AnzahlOffenerAufträgePrüfen()
		{
			object anzahl = dbConn.getScalar("SELECT COUNT(*) FROM einkaufbeleg WHERE GeschaeftspartnerID=? AND BelegTyp=? AND bVorgangabgeschlossen=0 AND IFNULL(RechnungAnsprechID,0)<>?",
				new Parameter("GeschaeftspartnerID", kundenid), new Parameter("BelegTyp", (int)WindowsControlLibrary.Belege.BelegTyp.Auftrag), new Parameter("AnspID", ID));
			return anzahl == null ? 0 : System.Convert.ToInt32(anzahl);
		}
	}
}
