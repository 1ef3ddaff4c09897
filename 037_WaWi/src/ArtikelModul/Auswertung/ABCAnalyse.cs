using System;
using System.Data;
using System.Windows.Forms;
using System.Resources;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using ArtikelModul;
using WindowsControlLibrary.Globalization;

namespace ArtikelModul.Auswertung
{
	/// <summary>
	/// ABCAnalyse Klasse.
	/// </summary>
	public class ABCAnalyse
	{
        #region "Felder"

		/// <summary>
		///     Speichert die aktuellen Benutzer-Informationen.
		/// </summary>
		private User user;

		/// <summary>
		///     Speichert die Datenbankverbindung.
		/// </summary>
 		private DB_Connection dbConn;

		/// <summary>
		/// Speichert die Anfrage an die Datenbank
		/// </summary>
		private string query;

		/// <summary>
		/// Speichert den Anfragestring an die Datenbank
		/// </summary>
		public string queryString;

		/// <summary>
		/// Speichert den Obergrenzenwert des A-Kriteriums
		/// </summary>
		private decimal kzahlA;

		/// <summary>
		/// Speichert den Obergrenzenwert des B1-Kriteriums
		/// </summary>
		private decimal kzahlB1;

		/// <summary>
		/// Speichert den Obergrenzenwert des B2-Kriteriums
		/// </summary>
		private decimal kzahlB2;

		/// <summary>
		/// Speichert den Obergrenzenwert des C-Kriteriums
		/// </summary>
		private decimal kzahlC;

		/// <summary>
		/// Speichert die erste ArtikelNummer des Auswertungsbereichs
		/// </summary>
		private string artikelvon;

		/// <summary>
		/// Speichert die letzte ArtikelNummer des Auswertungsbereichs
		/// </summary>
		private string artikelbis;

		/// <summary>
		/// Speichert die Artikelgruppe, welche maximal ausgwertet werden soll
		/// </summary>
		private WindowsControlLibrary.KategorienControls.Kategorie artikelGruppe;

		/// <summary>
		/// Speichert das gewählte Verfahren
		/// </summary>
		private VerfahrenAuswahl verfAuswahl;

		/// <summary>
		/// Speichert den anfang des Suchzeitraums ab
		/// </summary>
		private FenvitoDate zeitraumanfang;

		/// <summary>
		/// Speichert das Ende des Suchzeitraums ab
		/// </summary>
		private FenvitoDate zeitraumende;

        #endregion

        #region "Konstruktor"

		/// <summary>
		/// Erzeugt die ABC-Analyse und lädt die zuletzt verwendeten Kennzahlen.
		/// </summary>
		public ABCAnalyse()
		{
			user = User.Current;
			dbConn = user.Datenbankverbindung;
			Load();
		}

        #endregion

		#region "Standardmethoden"

		#endregion

		#region "Eigenschaften"

		/// <summary>
		/// Liest den Anfragestring
		/// </summary>
		/// <returns>query</returns>
		public string Query
		{
			get
			{
				return this.query;
			}
		}

		/// <summary>
		/// Liest die Obergrenze A zum erstenmal ein
		/// </summary>
		/// <returns>kzahlA</returns>
		/// <comment>A</comment>
		public decimal KzahlA 
		{
			get
			{
				return kzahlA;
			}
			set
			{
				kzahlA = value;
			}
		}

		/// <summary>
		/// Liest die Obergrenze B1 zum erstenmal ein
		/// </summary>
		/// <returns>kzahlA abzüglich der kleinsten Währungseinheit</returns>
		/// <comment>B1</comment>
		public decimal KzahlB1  
		{
			get
			{
				// Subtracts one unit of the smallest currency step, so B ends just below A. With
				// two decimal places and kzahlA 100, this gives 99.99.
				return kzahlA - (decimal)(1 / Math.Pow(10, WindowsControlLibrary.FenvitoEinrichtung.FenvitoEinrichtung.GetEinrichtung().WährungsangabenNKS));
			}
		}

		/// <summary>
		/// Liest die Obergrenze B2 zum erstenmal ein
		/// </summary>
		/// <returns>kzahlC zuzüglich der kleinsten Währungseinheit</returns>
		/// <comment>B2</comment>
		public decimal KzahlB2 
		{
			get
			{
				// Adds one smallest currency unit, so B starts just above C. With two decimal
				// places and kzahlC 10, this gives 10.01.
				return kzahlC + (decimal)(1 / Math.Pow(10, WindowsControlLibrary.FenvitoEinrichtung.FenvitoEinrichtung.GetEinrichtung().WährungsangabenNKS));
			}
		}

		/// <summary>
		/// Liest die Obergrenze C zum erstenmal ein
		/// </summary>
		/// <returns>kzahlC</returns>
		/// <comment>C</comment>
		public decimal KzahlC
		{
			get
			{
				return kzahlC;
			}
			set
			{
				kzahlC = value;
			}
		}

		/// <summary>
		/// Liest Artikelvon zum erstenmal ein
		/// </summary>
		/// <returns>artikelvon</returns>
		public string Artikelvon
		{
			get
			{
				return artikelvon;
			}
			set
			{
				this.artikelvon = value;
			}
		}

		/// <summary>
		/// Liest Artikelbis zum erstenmal ein
		/// </summary>
		/// <returns>artikelbis</returns>
		public string Artikelbis
		{
			get
			{
				return artikelbis;
			}
			set
			{
				artikelbis = value;
			}
		}

		/// <summary>
		/// Liest ArtikelGruppe zum erstenmal ein
		/// </summary>
		/// <returns>artikelGruppe</returns>
		public WindowsControlLibrary.KategorienControls.Kategorie ArtikelGruppe
		{
			get
			{
				return artikelGruppe;
			}
			set
			{
				artikelGruppe = value;
			}
		}

		/// <summary>
		/// Liest ID der ABCAnalyse
		/// </summary>
		/// <returns>1</returns>
		public int ID
		{
			get
			{
				return 1;
			}
		}

		/// <summary>
		/// Liest VerfAuswahl zum erstenmal ein
		/// </summary>
		/// <returns>verfAuswahl</returns>
		public VerfahrenAuswahl VerfAuswahl
		{
			get
			{
				return verfAuswahl;
			}
			set
			{
				verfAuswahl = value;
			}
		}

		/// <summary>
		/// Liest den Anfangswert des Suchzeitraums
		/// </summary>
		/// <returns>zeitraumanfang</returns>
		public FenvitoDate Zeitraumanfang
		{
			get
			{
				return zeitraumanfang;
			}
			set
			{
				zeitraumanfang = value;
			}
		}

		/// <summary>
		/// Liest den Endwert des Suchzeitraums
		/// </summary>
		/// <returns>zeitraumende</returns>
		public FenvitoDate Zeitraumende
		{
			get
			{
				return zeitraumende;
			}
			set
			{
				zeitraumende = value;
			}
		}
		#endregion

		#region "Methoden"

		/// <summary>
		/// Gibt einen String für das Auswertungsergebnis zurück
		/// </summary>
		/// <param name="abc">Eines der drei abc-Klassen</param>
		/// <returns>Anfragestring für den Datenbank-Query</returns>
		public string GetQueryString(ABCKennzahlen abc, bool variantenid)
		{			
			if(verfAuswahl == VerfahrenAuswahl.EinzelPreis)
			{
				switch(abc)
				{
					case ABCKennzahlen.A:
						// Class A keeps articles whose average unit price is at or above the A
						// limit.
						queryString = " durchschnittlicherPreis >= " + DB_Connection.DecimalToDBDecimal(kzahlA);
						break;
					case ABCKennzahlen.B:
						// BETWEEN includes both ends, so articles exactly at kzahlA or kzahlC also
						// fall into B as well as into A or C.
						queryString = " durchschnittlicherPreis BETWEEN " + DB_Connection.DecimalToDBDecimal(kzahlC) +
						              " AND " + DB_Connection.DecimalToDBDecimal(kzahlA);
						break;
					case ABCKennzahlen.C:
						queryString = " durchschnittlicherPreis <= " + DB_Connection.DecimalToDBDecimal(kzahlC);
						break;
				}
				
				query = "SELECT ";

				// With variantenid set, only the measure used by HAVING and the variant ID are
				// selected, leaving a slim list of IDs.
				if(!variantenid)
				{
					query += "var.aArtikelNummer, var.aBez, " +
						"Min(bap.fpEinzelPreis) AS minimalerEinzelpreis, " +
						"Max(bap.fpEinzelPreis) AS maximalerEinzelpreis, " +
						" SUM(bap.fpMenge) AS Mengensumme, ekf.aEKEinheit, " +
						"SUM(bap.fpGesamtPreis) AS Gesamtsumme,";
				}

				// This alias must match the column named in queryString, because HAVING filters on
				// it.
				query += "AVG(bap.fpEinzelPreis) AS durchschnittlicherPreis," +
					"var.VariantenID ";
			}
			else
			{
				switch(abc)
				{
					case ABCKennzahlen.A:
						queryString = " Gesamtwert >= " + DB_Connection.DecimalToDBDecimal(kzahlA);
						break;
					case ABCKennzahlen.B:
						queryString = " Gesamtwert BETWEEN " + DB_Connection.DecimalToDBDecimal(kzahlC) +
							" AND " + DB_Connection.DecimalToDBDecimal(kzahlA);
						break;
					case ABCKennzahlen.C:
						queryString = " Gesamtwert <= " + DB_Connection.DecimalToDBDecimal(kzahlC);
						break;
				}
					
				query = "SELECT ";

				if(!variantenid)
				{
					query += "var.aArtikelNummer, var.aBez, " +
						" SUM(bap.fpMenge) AS Mengensumme, ekf.aEKEinheit, " +
						" AVG(bap.fpeinzelpreis) AS durchschnittlicherPreis,";
				}
					
				// Gesamtwert is the sum of all position totals. It is the measure that queryString
				// tests in value mode.
				query += "SUM(bap.fpGesamtPreis) AS Gesamtwert, var.VariantenID";
			}

			// Only incoming receipts count, and alternative positions are left out, so each
			// purchase is counted once.
			this.query = this.query + " FROM EinkaufBeleg b " +
				"JOIN EinkaufArtikelPositionen eap ON b.BelegID = eap.BelegID " +
				"JOIN BestellungArtikelPositionen bap ON bap.BestellungArtikelPositionenID = eap.BestellungArtikelPositionenID " +
				"JOIN Varianten var ON var.VariantenID = bap.ArtikelID " +
				"left JOIN Stuecklisten stl ON bap.StuecklisteID = stl.StuecklistenID " +
				"left JOIN Stklst_Positionen spos ON stl.StuecklistenID = spos.StuecklistenID " +
				"JOIN Basisartikel ba ON var.BasisArtikelID = ba.BasisArtikelID " +
				"left JOIN ArtikelKategorienZuordnung akz ON ba.BasisArtikelID = akz.BasisArtikelID " +
				"left JOIN Kategorien k ON akz.KategorienID = k.KategorienID " +
				"left JOIN Einkauffaktor ekf ON bap.EKFaktorID = ekf.EKFaktorID " +
				"WHERE b.BelegTyp = " + ((int)BelegTypIndex.Eingang) + " AND bap.eAlternativPosition = 0 ";
							   
			// When only one bound is set, the other stays empty inside BETWEEN, so the range then
			// runs from or up to an empty article number.
			if(artikelvon != "" || artikelbis != "")
			{
				this.query = this.query + "AND var.aArtikelNummer BETWEEN " +
					" \"" + DbTools.Escape(artikelvon) + "\" AND \"" + DbTools.Escape(artikelbis) + "\"";
			}
			if(artikelGruppe != null)
			{
				// Nested-set test: a category lies under the chosen group when its lft and rgt
				// fall inside the group's bounds within the same root.
				this.query = this.query + " AND k.lft >= '" + artikelGruppe.Left + "' AND k.rgt <= '" + artikelGruppe.Right +
					"' AND k.root ='" + artikelGruppe.Root + "'";
			}
			if(zeitraumanfang != null || zeitraumende != null)
			{
				// The dates are inserted in the server's form. If only one is set, the other
				// becomes 0001-01-01.
				this.query = this.query + "AND b.dateAusgang BETWEEN " +
					" \"" + DB_Connection.DateTimeToDBString(zeitraumanfang) + "\" AND \"" + DB_Connection.DateTimeToDBString(zeitraumende) + "\"";
			}

			// Grouping by the article ID gives one row per variant, and HAVING applies the A, B or
			// C limit to the aggregated values.
			query = query + " GROUP BY bap.ArtikelID HAVING " + queryString;

			return query;
		}

		/// <summary>
		/// Liefert die Anzahl der Varianten.
		/// </summary>
		/// <returns></returns>
		private int GetTabellenGroesse()
		{
			query = "SELECT COUNT (VariantenID)" +
				"FROM Varianten";

			// int.Parse throws if the database returns no row or text that is not a number.
			int nrows = int.Parse(dbConn.gettext(query));

			return nrows;
		}

		/// <summary>
		/// Erzeugt die Heap-Tabelle.
		/// </summary>
		private void HeapTabelle_Erzeugen()
		{
			string query = "CREATE TABLE heap_abc TYPE = HEAP" + GetTabellenGroesse();

			if(dbConn != null)
				dbConn.nonquery(query);
		}

		/// <summary>
		/// Löscht die Heap-Tabelle.
		/// </summary>
		private void HeapTabelle_Loeschen()
		{
			string query = "DROP TABLE heap_abc" + GetTabellenGroesse();

			if(dbConn != null)
				dbConn.nonquery(query);
		}

		/// <summary>
		///     Laden der ABC-Kennzahlen aus der Datenbank.
		/// </summary>
		private void Load()
		{

			// The settings live in the single LagerEinrichtung row with ID 1, the same row that ID
			// and Save use.
			using(IDataReaderEx r = dbConn.getResultReaderEx("select * from LagerEinrichtung where LagerEinrichtungID=" + 1))
			{
				if(r.Read())
				{
					kzahlA = r.GetDecimal("fpObergrenzeA_zuletztVerw");
					// B1 and B2 start from the same stored A and C limits; only these two values
					// are persisted.
					kzahlB1 = r.GetDecimal("fpObergrenzeA_zuletztVerw");
					kzahlB2 = r.GetDecimal("fpUntergrenzeC_zuletztVerw");
					kzahlC = r.GetDecimal("fpUntergrenzeC_zuletztVerw");
				}
				else
				{
					// A missing settings row stops construction, so an ABCAnalyse always starts
					// with limits loaded.
					throw new ApplicationException(Sprachtools.Translate("Der Datensatz der Einkaufeinrichtung konnte nicht gefunden werden!"));
				}
			}
		}//end of Void Load

		/// <summary>
		/// Speichert die veränderten Obergrenzenwerte von A und C in die Datenbank.
		/// </summary>
		public void Save()
		{
			string id = "LagerEinrichtungID=" + ID;

			Parameter[] pr = new Parameter[] {
												 new Parameter(
												 "fpObergrenzeA_zuletztVerw", 
												 kzahlA),
												 new Parameter(
												 "fpUntergrenzeC_zuletztVerw", 
												 kzahlC)
											 };

			try
			{
				// The in-memory B values are copied inside the transaction, so they only match the
				// stored limits if the commit succeeds.
				dbConn.BeginTransaction();
				dbConn.UpdateValues("LagerEinrichtung", id, pr);
				kzahlB1 = kzahlA;
				kzahlB2 = kzahlC;
				dbConn.Commit();
			}
			catch(Exception ex)
			{
				dbConn.Rollback();
				// Rethrowing with "throw ex" resets the stack trace to this point.
				throw ex;
			}
		}
		#endregion
	}//end of class ABCAnalyse
}
