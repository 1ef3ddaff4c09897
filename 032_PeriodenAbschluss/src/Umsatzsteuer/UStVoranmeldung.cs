/*
 * Builds, loads, recalculates and stores one tax return, made of an ustva header row and its
 * ustvapositionen rows, from ledger postings. Three constructors create a new return: each finds
 * the newest position-layout year not later than the return year, inserts the header to obtain an
 * ID, builds a SQL query with Abfragebauen and runs an initializer. A fourth constructor loads a
 * stored return and feeds its saved amounts through the same initializers. The initializers walk
 * the query rows in line/column order, merge amounts into UstVAListPos per line and column, and
 * fill a single-row DataTable whose columns feed the form. Which initializer runs depends on
 * SachKontoRahmen.IstKolumbien for the SKR and on the tax kind; Save then writes everything, and
 * Reject removes a header left by a failed creation.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul.Base;
using FiBuModul.Buchungsperiode;
using FiBuModul.FiBuEinrichtung;      
using PeriodenAbschluss.Elster;
using Stammdaten;
using WaWi.MehrwertsteuerUmstellung;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;  

namespace PeriodenAbschluss.Umsatzsteuer
{
	/// <summary>
	/// An instance is used in this order: a constructor computes everything, callers may then
	/// change Anrechnung or the flags, and the work ends with Save to persist it or Reject to drop
	/// a newly inserted header.
	/// </summary>
	public class UStVoranmeldung : IDatensatz, IDatabaseRow
	{
		#region members
		private DB_Connection dbConn;
		private User user;
		private Abrechnungsintervall intervall;
		private UStVoranmeldungSteuerart art;
		private BerichtigungsArt berichtigungsart;
		private decimal anrechnung;
		/// <summary>
		/// These Kennzahlen are skipped while reading rows unless the return is from 2021 or later
		/// and corrected; in that case they receive the correction differences computed after the
		/// main loop.
		/// </summary>
		private int kz37 = 37;
		private int kz50 = 50;
		/// <summary>
		/// Comma-separated month numbers used to filter two- and four-monthly returns; only the
		/// manual-interval constructor fills it, so it stays empty in all other cases.
		/// </summary>
		private string monatsliste = "";
		private bool belegeEingereicht;
		private bool berichtigteGemeldet;
		private bool deleted;
		/// <summary>
		/// Set at the end of each initializer; until then the UStZahllast getter throws, and Save
		/// reads that getter.
		/// </summary>
		private bool gesamtbetragKalkuliert;
		/// <summary>
		/// True only between the header insert in a creating constructor and the next Save or
		/// Reject; Reject deletes the database row only while this is set.
		/// </summary>
		private bool isNew;
		/// <summary>
		/// Set only by the loading constructor; it stops the initializers from flipping signs a
		/// second time and makes the total rows take their stored amount directly.
		/// </summary>
		private bool isReport;
		private bool gemeldet;
		/// <summary>
		/// True only for loaded returns, so the correction block is not applied again to saved
		/// KZ37/KZ50 amounts that already contain it.
		/// </summary>
		private bool laden;
		private bool modified;
		private bool verrechnung;
		private bool widerruf;
		/// <summary>
		/// Set only by the creating constructors for non-Colombian charts; together with the year
		/// and period it allows the tax-rate-based remapping of lines.
		/// </summary>
		private bool zeilentausch;
		/// <summary>
		/// The parameter columns are kept as fields so the property setters can write into the one
		/// row of the current dataSet without looking the columns up by name.
		/// </summary>
		private DataColumn dcParamsAnrechnung;
		private DataColumn dcParamsDateTime,
			dcParamsAdrFinanzamtName,
			dcParamsAdrFinanzamtStadt,
			dcParamsAdrFinanzamtStraße,
			dcParamsAdrUnternehmenEMail,
			dcParamsAdrUnternehmenName1,
			dcParamsAdrUnternehmenName2,
			dcParamsAdrUnternehmenStadt,
			dcParamsAdrUnternehmenStraße,
			dcParamsAdrUnternehmenTelefon,
			dcParamsBerichtigung,
			dcParamsBuFaNr,
			dcParamsDokumenteangehangen,
			dcParamsJahr,
			dcParamsPeriode,
			dcParamsSteuernummer,
			dcParamsTyp,
			dcParamsVerrechnung,
			dcParamsWiderruf,
			dcParamsWirtschaftstätigkeit;

		private DataSet dataSet;
		private decimal uStZahllast;
		private decimal vorsteuervortrag;
		private int jahr;
		private int periode;
		private int uStVAID;
		/// <summary>
		/// The newest ustpositionen year that is not later than Jahr, fixed at construction; it
		/// selects the layout rows and drives UStVaVariante.
		/// </summary>
		private int ustposJahr;
		/// <summary>
		/// Line numbers of the first rows seen with Kennzahl 37 and 50; they stay 0 until such a
		/// row appears and keep their value when the return is recalculated.
		/// </summary>
		private int zeileKZ37;
		private int zeileKZ50;
		/// <summary>
		/// Built once per instance and kept, so that setting Anrechnung can rerun the same query
		/// for a full recalculation.
		/// </summary>
		private string query;
		private SachKontoRahmen skr;
		/// <summary>
		/// Read only by the German initializer, which compares its positions with the new ones to
		/// derive correction differences.
		/// </summary>
		private UStVoranmeldung vorgängermeldung;
		private ZephirDate datumUStVAAbschluss;
		private ZephirDate datumUStVAGesendet;
		/// <summary>
		/// Holds one entry per line/column pair; each initializer clears and rebuilds it, and Save
		/// inserts each entry as a row.
		/// </summary>
		private List<UStVoranmeldungpositionen> uStVAListPos = new List<UStVoranmeldungpositionen>();
		private FiBuParameter fibuParameter;
		private BuchungPeriode buchungsperiode;
		#endregion

		#region constructors/destructors
		/// <summary>
		/// Konstruktor für ausgedruckten oder versendete/angehaltene Umsatzsteuer-Voranmeldung
		/// </summary>
		public UStVoranmeldung(User User, int UstvaID, FiBuParameter Fibu, UStVoranmeldung Vorgängermeldung)
		{
			// Loading inserts nothing, so unlike the creating constructors there is nothing to
			// roll back here; the catch only rethrows.
			try
			{
				vorgängermeldung = Vorgängermeldung;
				user = User;
				dbConn = user.Datenbankverbindung;
				uStVAID = UstvaID;
				fibuParameter = Fibu;
				// Must be set before an initializer runs, because the initializers branch on it
				// for signs and total rows.
				isReport = true;

				using (IDataReaderEx uStVAReader = dbConn.getResultReaderEx("SELECT * FROM ustva WHERE UStVAID=" +
				                                                            UstvaID.ToString()))
				{
					// A missing header row ends construction with an ApplicationException before
					// any field that depends on the query is set.
					if (!uStVAReader.Read())
					{
						throw new ApplicationException(
							Sprachtools.Translate("Die Umsatzsteuervoranmeldung wurde nicht gefunden."));
					}

					Jahr = uStVAReader.GetInt32("Jahr");
					Periode = uStVAReader.GetInt32("Periode");
					DatumUStVAAbschluss = uStVAReader.GetZephirDate("dateDatum");
					// At this point query is still empty, so the Anrechnung setter only stores the
					// value and does not trigger a recalculation.
					Anrechnung = uStVAReader.GetDecimal("fpAnrechnung");
					// The setter does no check; the stored payable amount is later replaced
					// wherever the chosen initializer computes one.
					UStZahllast = uStVAReader.GetDecimal("fpUStZahllast");
					Vorsteuervortrag = uStVAReader.GetDecimal("fpVorsteuervortrag");

					Art = UStVoranmeldungSteuerart.GetByID(uStVAReader.GetInt32("eSteuerart"));

					Intervall = Abrechnungsintervall.GetByID(uStVAReader.GetInt32("eTyp"));
					Berichtigungsart = BerichtigungsArt.GetByID(uStVAReader.GetInt32("bBerichtigt"));
					// dataSet is still null here, so these setters only store the flag; the
					// initializer copies the flags into the new row afterwards.
					Widerruf = uStVAReader.GetBoolean("bWiderrufEinzugerm");
					Verrechnung = uStVAReader.GetBoolean("bVerrechngErstattgsbetrag");
					BelegeEingereicht = uStVAReader.GetBoolean("bBelegeEingereicht");
					BerichtigteGemeldet = uStVAReader.GetBoolean("bBerichtigteGemeldet");
					DatumUStVAGesendet = uStVAReader.GetZephirDate("dateGesendet");
					Gemeldet = uStVAReader.GetBoolean("bGemeldet");
					SKR = SachKontoRahmen.GetByID(uStVAReader.GetInt32("eSKR"));

					#region Verprobung nach § 18 Absatz 3 UStG

					string typ = ""; // Bei Jahres-Ustva wird hier die Zeilenauswahl auf Zeilen, Typ 1,2,3 erweitert
					// The layout type filter is chosen from the tax kind: for Umsatzsteuer, yearly
					// returns accept types 1 to 3 and all others type 0; Quellensteuer accepts
					// type 4. If the kind matches neither, typ stays empty and the SQL is
					// incomplete.
					if (Art == UStVoranmeldungSteuerart.Umsatzsteuer)
					{
						if (intervall == Abrechnungsintervall.Jährliche)
							typ = " BETWEEN 1 AND 3 ";
						else
							typ = "= 0";
					}
					else if (Art == UStVoranmeldungSteuerart.Quellensteuer)
					{
						typ = "= " + 4.ToString();
					}

					// Ermittle das aktuelle UStVAJahr ≤ Ustva-Jahr.
					using (DataReaderEx ustposDr = dbConn.getResultReaderEx(
						       "SELECT DISTINCT Jahr FROM ustpositionen WHERE Jahr<=" + Jahr.ToString() +
						       " AND etyp " + typ + " AND eSKR = " + SKR.ID +
						       " ORDER BY Jahr DESC LIMIT 1")) // <-- Es wird nur die aktuellste Version ermittelt.
					{
						// No row means no layout exists for this SKR and type up to the return
						// year, so the return cannot be built.
						if (ustposDr.Rows == 0)
						{
							throw new ZephirException(
								Sprachtools.Translate("Für das Jahr <= {0} sind keine Umsatzsteuerpositionen vorhanden.", Jahr));
						}

						ustposDr.Read();

						// The query selects a single column, so index 0 is the layout year.
						ustposJahr = ustposDr.GetInt32(0);
						// A year of 0 is treated the same as a missing layout.
						if (ustposJahr == 0)
						{
							throw new ZephirException(Sprachtools.Translate(
								"Es sind keine Positions-Daten für eine Umsatzsteuer-Voranmeldung <= {0} vorhanden.", Jahr));
						}
					}

					#endregion

					// The WHERE on ustva.UStVAID filters out the rows that the left joins would
					// otherwise keep, so only layout cells that have a saved position for this
					// return are returned, ordered by line and column as the initializers expect.
					query =
						" SELECT " +
							" ustpos.Kennzahl," +
							" ustvapos.fpBetrag AS Summ," +
							" ustpos.UStZeile," +
							" ustpos.UStSpalte," +
							" ustpos.Options " +
						" FROM ustpositionen ustpos " +
							" LEFT JOIN ustvapositionen ustvapos ON " +
								" ustpos.UStZeile=ustvapos.UStZeile " +
								" AND ustpos.UStSpalte=ustvapos.UStSpalte " +
								" AND ustpos.Kennzahl=ustvapos.Kennzahl " +
							" LEFT JOIN ustva ON ustvapos.UStVAID=ustva.UStVAID " +
						" WHERE ustva.UStVAID=" + ID +
						" GROUP BY ustpos.UstZeile,ustpos.UstSpalte " +
						" ORDER BY ustpos.UstZeile,ustpos.UstSpalte";

					// laden is set so that the German initializer does not rebuild the correction
					// amounts that were already stored with the positions.
					isNew = false;
					modified = false;
					laden = true;

					// Colombian charts use a separate initializer for each tax kind; every other
					// chart goes through the German one.
					if (SachKontoRahmen.IstKolumbien(SKR.ID))
					{
						if (art == UStVoranmeldungSteuerart.Umsatzsteuer)
							initialisierenKolumbianischUSt(query);
						else
						{
							initialisierenKolumbianischQSt(query);
						}
					}
					else
					{
						initialisierenDeutschUSt(query);
					}
				}
			}
			catch (ZephirException)
			{
				throw;
			}
		}

		/// <summary>
		/// Erstellung einer monatlichen Umsatzsteuer-Voranmeldung
		/// </summary>
		public UStVoranmeldung(User User, BuchungPeriode Periode, BerichtigungsArt Berichtigungsart, FiBuParameter Fibu, UStVoranmeldungSteuerart Art, UStVoranmeldung Vorgängermeldung)
		{
			// SKR comes from the current FiBu parameters, not from a stored return.
			vorgängermeldung = Vorgängermeldung;
			user = User;
			fibuParameter = Fibu;
			skr = fibuParameter.SKR;
			dbConn = user.Datenbankverbindung;
			// A freshly created return counts as modified until Save or Reject clears the flag.
			modified = true;
			buchungsperiode = Periode;
			this.Periode = Periode.Monat;
			Jahr = Periode.Jahr;
			// The return date comes from the database server clock, not from the local machine.
			DatumUStVAAbschluss = new ZephirDate(user.Datenbankverbindung.GetDate());
			this.Art = Art;
			// The interval is fixed to monthly before typ is chosen below, so the yearly branch of
			// that choice never applies in this constructor.
			Intervall = Abrechnungsintervall.Monatliche;
			this.Berichtigungsart = Berichtigungsart;
			string monat = "", typ = "";

         if (Art == UStVoranmeldungSteuerart.Umsatzsteuer)
         {
            // monat names the account-to-line mapping table that Abfragebauen joins: one table for
            // Umsatzsteuer and another for Quellensteuer.
            monat = "ustvakontozuordnung";
            if (intervall == Abrechnungsintervall.Jährliche)
               typ = " BETWEEN 1 AND 3 ";
            else
               typ = "= 0";
         }
         else if (Art == UStVoranmeldungSteuerart.Quellensteuer)
         {
            monat = "qstkontozuordnung";
            typ = "= " + 4.ToString();
         }

         #region Verprobung nach § 18 Absatz 3 UStG
         // The try covers the layout check, the insert and the initialization, so any
         // ZephirException from these steps leads to Reject; other exception types propagate
         // without it.
         try
			{
				// Ermittle das aktuelle UStVAJahr ≤ Ustva-Jahr.
				using (DataReaderEx ustposDr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT DISTINCT Jahr FROM "
					       +
					       "ustpositionen WHERE Jahr <= " + Jahr.ToString() + " AND eSKR =" + skr.ID +
					       " AND eTyp " + typ + " ORDER BY Jahr DESC LIMIT 1")) // <-- Es wird nur die aktuellste Version ermittelt.
				{
					// Same layout lookup as in the loading constructor, but here the SKR comes
					// from the FiBu parameters and the query runs on User.Current's connection.
					if (ustposDr.Rows == 0)
					{
						throw new ZephirException(
							Sprachtools.Translate("Für das Jahr <= {0} sind keine Umsatzsteuerpositionen vorhanden.", Jahr));
					}

					ustposDr.Read();
					ustposJahr = ustposDr.GetInt32("Jahr");
					if (ustposJahr == 0)
					{
						throw new ZephirException(
							Sprachtools.Translate(
								"Es sind keine Positions-Daten für eine Umsatzsteuer-Voranmeldung <= {0} vorhanden.", Jahr));
					}
				}

            // The header is inserted first because every position created by the initializer
            // carries this UStVAID.
            uStVAID = dbConn.InsertValues_ID("ustva", new Parameter("dateDatum", DatumUStVAAbschluss)
               , new Parameter("Periode", this.Periode)
               , new Parameter("Jahr", Jahr)
               , new Parameter("eSteuerart", this.Art)
               , new Parameter("eTyp", Intervall)
               , new Parameter("eSKR", this.skr.ID));

            // Wichtig: Erst hier wird isNew auf TRUE gesetzt. Falls oben eine der nachfolgenden Exceptions geworfen wird,
            // erfolgt anschließend ein Löschen der UStVA. => Nach dem Insert löschen.
            isNew = true;
            // query is still null here, and concatenating null with a string in C# gives just the
            // string, so Abfragebauen produces the whole query.
            Abfragebauen(typ, monat);

            if (!SachKontoRahmen.IstKolumbien(this.SKR.ID))
            {
               // Line remapping by tax rate is enabled only for non-Colombian charts.
               zeilentausch = true;
               initialisierenDeutschUSt(query);
            }
            else
            {
               if (art == UStVoranmeldungSteuerart.Umsatzsteuer)
               {
                  initialisierenKolumbianischUSt(query);
               }
               else
               {
                  initialisierenKolumbianischQSt(query);
               }
            }

         }
			catch (ZephirException)
			{
				// If the failure happened before the insert, isNew is still false and Reject
				// deletes nothing; afterwards the header row is removed again.
				Reject();
				throw;
			}
         #endregion
		}

		/// <summary>
		/// Erstellung einer vierteljährlichen Umsatzsteuer-Voranmeldung
		/// </summary>
		public UStVoranmeldung(User User, int Quartal, int Jahr, BerichtigungsArt Berichtigungsart, FiBuParameter Fibu, UStVoranmeldungSteuerart Art,  UStVoranmeldung Vorgängermeldung)
		{
			vorgängermeldung = Vorgängermeldung;
			user = User;
			dbConn = user.Datenbankverbindung;
			fibuParameter = Fibu;
			skr = fibuParameter.SKR;
			this.Art = Art;

            // Counts the locked months of the chosen quarter; GROUP BY Quartal yields no row at
            // all when no month is locked, which gettext returns as null.
            string sqlCheck = dbConn.gettext($"SELECT COUNT(Monat) FROM buchungsperiode WHERE Jahr={Jahr} AND Quartal={Quartal} AND bGesperrt=1 GROUP BY Quartal");
            // Any answer other than exactly three locked months asks the user whether to continue.
            if (sqlCheck != "3")
            {
               string neu = Sprachtools.Translate("Im gewählten Quartal {0} abgeschlossen worden.\rFür eine vierteljährliche Umsatzsteuer-Voranmeldung werden jeweils 3 abgeschlossene Monate (Quartal) benötigt.");
               // The message is filled in from the count: null means no locked month, "1" means
               // one, and every other value is reported as two months.
               if(sqlCheck==null)
                  neu = string.Format(neu, Sprachtools.Translate("ist noch kein Monat"));
               else if(sqlCheck == "1")
                  neu = string.Format(neu, Sprachtools.Translate("ist erst 1 Monat"));
               else { neu = string.Format(neu, Sprachtools.Translate("sind erst 2 Monate")); }
               neu += Sprachtools.Translate("\r\rMöchten sie trotzdem mit der Erstellung fortfahren?");
               // "No" is the default button; choosing it aborts with
               // ZephirRecordNotFoundException. This happens before the try and before any insert,
               // so no Reject is needed.
               if (System.Windows.Forms.MessageBox.Show(ZephirBaseForm4.MainWindow, neu,
                  "Achtung",
                  System.Windows.Forms.MessageBoxButtons.YesNo,
                  System.Windows.Forms.MessageBoxIcon.Warning,
                  System.Windows.Forms.MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.No)
               {
                  throw new ZephirRecordNotFoundException();
               }
            }
            

            modified = true;
			// Periode holds the quarter number, which Abfragebauen matches against bp.Quartal.
			Periode = Quartal;
			this.Jahr = Jahr;
			DatumUStVAAbschluss = new ZephirDate(user.Datenbankverbindung.GetDate());
			this.Art = Art;
			
			// The interval is set before typ is chosen, so the quarterly return uses the
			// non-yearly layout filter.
			Intervall = Abrechnungsintervall.Vierteljährliche;
			this.Berichtigungsart = Berichtigungsart;
			string monat = "", typ = "";
         
         

			if (Art == UStVoranmeldungSteuerart.Umsatzsteuer)
			{
            monat = "ustvakontozuordnung";
            if (intervall == Abrechnungsintervall.Jährliche)
					typ = " BETWEEN 1 AND 3 ";
				else
					typ = "= 0";
			}
			else if (Art == UStVoranmeldungSteuerart.Quellensteuer)
			{
				monat = "qstkontozuordnung";
				typ = "= " + 4.ToString();
			}

			#region Verprobung nach § 18 Absatz 3 UStG

			try
			{
				// Ermittle das aktuelle UStVAJahr ≤ Ustva-Jahr.
				using (DataReaderEx ustposDr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT DISTINCT Jahr FROM " +
					       "ustpositionen WHERE Jahr <= " + Jahr.ToString() + " AND eSKR =" + skr.ID +
					       " AND eTyp " + typ + " ORDER BY Jahr DESC LIMIT 1")) // <-- Es wird nur die aktuellste Version ermittelt.
				{
					if (ustposDr.Rows == 0)
					{
						throw new ZephirException(
							Sprachtools.Translate("Für das Jahr <= {0} sind keine Umsatzsteuerpositionen vorhanden.", Jahr));
					}

					ustposDr.Read();
					ustposJahr = ustposDr.GetInt32("Jahr");
					if (ustposJahr == 0)
					{
						throw new ZephirException(
							Sprachtools.Translate(
								"Es sind keine Positions-Daten für eine Umsatzsteuer-Voranmeldung <= {0} vorhanden.", Jahr));
					}
				}

				uStVAID = dbConn.InsertValues_ID("ustva"
					, new Parameter("dateDatum", DatumUStVAAbschluss)
					, new Parameter("Periode", Periode)
					, new Parameter("Jahr", Jahr)
					, new Parameter("eSteuerart", this.Art)
					, new Parameter("eTyp", Intervall)
					, new Parameter("eSKR", this.skr.ID));

            // Wichtig: Erst hier wird isNew auf TRUE gesetzt. Falls oben eine der nachfolgenden Exceptions geworfen wird,
            // erfolgt anschließend ein Löschen der UStVA. => Nach dem Insert löschen.
            isNew = true;
            // Quarterly returns filter by bp.Quartal and therefore need no monatsliste.
            Abfragebauen(typ, monat);

				if (!SachKontoRahmen.IstKolumbien(this.SKR.ID))
				{
					zeilentausch = true;
					initialisierenDeutschUSt(query);
				}
				else
				{
					if (art == UStVoranmeldungSteuerart.Umsatzsteuer)
					{
						initialisierenKolumbianischUSt(query);
					}
					else
					{
						initialisierenKolumbianischQSt(query);
					}
				}
			}
			catch (ZephirException)
			{
				Reject();
				throw;
			}

			#endregion
		}

		/// <summary>
		/// Erstellung einer manuellen Umsatzsteuer-Voranmeldung mit frei gewähltem Abrechnungsintervall
		/// </summary>
		public UStVoranmeldung(User User, int Monatsintervall, int Jahr, BerichtigungsArt Berichtigungsart, Abrechnungsintervall Intervall,
			FiBuParameter Fibu,
			UStVoranmeldungSteuerart Art,
			UStVoranmeldung Vorgängermeldung)
		{
			vorgängermeldung = Vorgängermeldung;
			user = User;
			dbConn = user.Datenbankverbindung;
			fibuParameter = Fibu;
			skr = fibuParameter.SKR;
			modified = true;
			// For this constructor Periode is the index of the interval within the year;
			// Monatsliste turns it into month numbers for two- and four-monthly returns.
			Periode = Monatsintervall;
			this.Jahr = Jahr;
			DatumUStVAAbschluss = new ZephirDate(user.Datenbankverbindung.GetDate());
			// The interval must be set before typ is chosen, so a yearly return here gets the
			// BETWEEN 1 AND 3 layout filter.
			this.Intervall = Intervall;
			this.Art = Art;
			this.Berichtigungsart = Berichtigungsart;
			string monat = "", typ = "";

			if (Art == UStVoranmeldungSteuerart.Umsatzsteuer)
			{
				monat = "ustvakontozuordnung";
            if (intervall == Abrechnungsintervall.Jährliche)
					typ = " BETWEEN 1 AND 3 ";
				else
					typ = "= 0";
			}
			else if (Art == UStVoranmeldungSteuerart.Quellensteuer)
			{
				monat = "qstkontozuordnung";
				typ = "= " + 4.ToString();
			}

			#region Verprobung nach § 18 Absatz 3 UStG
			try
			{
				// Ermittle das aktuelle UStVAJahr ≤ Ustva-Jahr.
				using (DataReaderEx ustposDr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT DISTINCT Jahr FROM " +
					       "ustpositionen WHERE Jahr <= " + Jahr.ToString() + " AND eSKR =" + skr.ID +
					       " AND eTyp " + typ + " ORDER BY Jahr DESC LIMIT 1")
				) // <-- Es wird nur die aktuellste Version ermittelt.
				{
					if (ustposDr.Rows == 0)
					{
						throw new ZephirException(
							Sprachtools.Translate("Für das Jahr <= {0} sind keine Umsatzsteuerpositionen vorhanden.", Jahr));
					}

					ustposDr.Read();
					ustposJahr = ustposDr.GetInt32("Jahr");
					if (ustposJahr == 0)
					{
						throw new ZephirException(
							Sprachtools.Translate(
								"Es sind keine Positions-Daten für eine Umsatzsteuer-Voranmeldung <= {0} vorhanden.", Jahr));
					}
				}

				uStVAID = dbConn.InsertValues_ID("ustva"
					, new Parameter("dateDatum", DatumUStVAAbschluss)
					, new Parameter("Periode", Periode)
					, new Parameter("Jahr", Jahr)
					, new Parameter("eSteuerart", this.Art)
					, new Parameter("eTyp", this.Intervall)
					, new Parameter("eSKR", this.skr.ID));

            // Wichtig: Erst hier wird isNew auf TRUE gesetzt. Falls oben eine der nachfolgenden Exceptions geworfen wird,
            // erfolgt anschließend ein Löschen der UStVA. => Nach dem Insert löschen.
            isNew = true;
            // monatsliste must be filled before Abfragebauen, because the two- and four-monthly
            // joins insert it into the SQL.
            monatsliste = Monatsliste(intervall, periode);

				Abfragebauen(typ, monat);

				if (!SachKontoRahmen.IstKolumbien(this.SKR.ID))
				{
					zeilentausch = true;
					initialisierenDeutschUSt(query);
				}
				else
				{
					if (art == UStVoranmeldungSteuerart.Umsatzsteuer)
					{
						initialisierenKolumbianischUSt(query);
					}
					else
					{
						initialisierenKolumbianischQSt(query);
					}
				}
			}
			catch (ZephirException)
			{
				Reject();
				throw;
			}
			#endregion
		}
		#endregion

		#region properties
		public SachKontoRahmen SKR
		{
			get { return skr; }
			set { skr = value; }
		}

		public Abrechnungsintervall Intervall
		{
			get { return intervall; }
			set { intervall = value; }
		}

		public UStVoranmeldungSteuerart Art
		{
			get { return art; }
			set { art = value; }
		}

		public List<UStVoranmeldungpositionen> UstVAListPos
		{
			get { return uStVAListPos; }
			set { uStVAListPos = value; }
		}

		public BerichtigungsArt Berichtigungsart
		{
			get { return berichtigungsart; }
			set { berichtigungsart = value; }
		}

		public ZephirDate DatumUStVAAbschluss
		{
			get { return datumUStVAAbschluss; }
			set { datumUStVAAbschluss = value; }
		}

		public ZephirDate DatumUStVAGesendet
		{
			get { return datumUStVAGesendet; }
			set { datumUStVAGesendet = value; }
		}

		public bool Berichtigt
		{
			// Any Berichtigungsart with an ID greater than 0 counts as a correction; the German
			// initializer uses this together with the year to decide whether KZ37 and KZ50 are
			// processed.
			get { return Berichtigungsart.ID > 0; }
		}

		public bool BelegeEingereicht
		{
			get { return belegeEingereicht; }
			set
			{
				belegeEingereicht = value;
				// During loading the setter runs before any dataSet exists; afterwards the single
				// row of the current table is updated in place.
				if (dataSet != null)
				{
					dataSet.Tables[0].Rows[0][dcParamsDokumenteangehangen] = (value ? 1 : 0);
				}
			}
		}

		public bool BerichtigteGemeldet
		{
			get { return berichtigteGemeldet; }
			set { berichtigteGemeldet = value; }
		}

		public bool Deleted
		{
			get { return deleted; }
			set { deleted = value; }
		}

		public bool Gemeldet
		{
			get { return gemeldet; }
			set { gemeldet = value; }
		}

		public bool IsNew
		{
			get { return isNew; }
		}

		public bool Modified
		{
			get { return modified; }
		}

		public bool Verrechnung
		{
			get { return verrechnung; }
			set
			{
				verrechnung = value;
				if (dataSet != null)
				{
					dataSet.Tables[0].Rows[0][dcParamsVerrechnung] = (value ? 1 : 0);
				}
			}
		}

		public bool Widerruf
		{
			get { return widerruf; }
			set
			{
				widerruf = value;
				if (dataSet != null)
				{
					dataSet.Tables[0].Rows[0][dcParamsWiderruf] = (value ? 1 : 0);
				}
			}
		}

		public decimal Anrechnung
		{
			get { return anrechnung; }
			set
			{
				anrechnung = value;  
				// query ist nur nach Erstellung gesetzt; dann wird die ganze deutsche Meldung neu
				// berechnet.
				if (!string.IsNullOrEmpty(query))
				{
					// The value is written to the current row first, but initialisierenDeutschUSt
					// then replaces dataSet with a new one whose row reads anrechnung again and
					// whose Kennzahl 39 line takes this value as its amount.
					dataSet.Tables[0].Rows[0][dcParamsAnrechnung] = value;
					initialisierenDeutschUSt(query);
				}
			}
		}

		public decimal UStZahllast
		{
			get
			{
				// The total exists only after an initializer has run; Save reads this getter and
				// therefore throws if called on a return that was never computed.
				if (!gesamtbetragKalkuliert)
				{
					throw new ZephirException(Sprachtools.Translate("Der Gesamtbetrag wurde noch nicht errechnet."));
				}

				return uStZahllast;
			}
			set { uStZahllast = value; }
		}

		public decimal Vorsteuervortrag
		{
			get { return vorsteuervortrag; }
			set { vorsteuervortrag = value; }
		}

		public int ID
		{
			get { return uStVAID; }
		}

		public int Jahr
		{
			get { return jahr; }
			set { jahr = value; }
		}

		public int Periode
		{
			get { return periode; }
			set { periode = value; }
		}

		public int UStVaVariante
		{
			get
			{
				// The getter throws if ustposJahr is -1.
				if (ustposJahr == -1)
					throw new ArgumentOutOfRangeException(Sprachtools.Translate("Die Variante ist nicht initialisiert."));

				// The default variant is the layout year minus 2000, for example 2009 gives 9;
				// layout year 2000 would give 0 and is raised to 1.
				int ret = ustposJahr - 2000;
				if (ret == 0)
					ret = 1;

				//Neue Versionen auf Variante 11-18 mappen.
				if (ustposJahr >= 2012 && ustposJahr <= 2013)
				{
					ret = 11;
				}
				else if (ustposJahr == 2014)
				{
					ret = 12;
				}
				else if (ustposJahr >= 2015 && ustposJahr < 2017)
				{
					// Layouts from 2015 or 2016 give variant 13 only when the return year is 2016
					// and 12 otherwise; for example layout 2015 with return year 2016 gives 13.
					if (Jahr == 2016)
						ret = 13;
					else
						ret = 12;
				}
				else if (ustposJahr == 2017)
				{
					ret = 14;
				}
				else if (ustposJahr == 2018)
				{
					ret = 15;
				}
				else if (ustposJahr >= 2019 && ustposJahr <= 2020)
				{
					ret = 16;
				}
				else if (ustposJahr >= 2021 && ustposJahr <= 2022)
				{
					ret = 17;
				}
				else if (ustposJahr >= 2023)
				{
					// Every layout from 2023 on maps to variant 18.
					ret = 18;
				}

				return ret;
			}
		}
		#endregion

		#region methods

		/// <summary>
		/// Builds the creation query: every layout cell of the selected year, SKR and type is
		/// left-joined through the mapping table to a subquery that sums Haben minus Soll per
		/// account and tax rate. The rate column becomes 16.0 or 5.0 when the booking rate is 0 and
		/// the account description matches the "16/19" or "5/7" pattern, and otherwise stays the
		/// booking rate.
		/// </summary>
		private void Abfragebauen(string Typ, string Tabellenart)
		{
         // Ermittle aller Kennzahlen und eventuell bereits vorhande Beträge aus den UStVA-Summaniden.
         query = query +
          "SELECT ustpos.Kennzahl,IFNULL(SUM(a.Summ),0) AS Summ,ustpos.UstZeile,ustpos.UstSpalte,ustpos.Options, a.Steuersatz " +
          "FROM " +
            "ustpositionen ustpos " +
            "LEFT JOIN " + Tabellenart + " uvk ON uvk.UStID=ustpos.UStID " +
            "LEFT JOIN " +
            "( SELECT sk.SachkontoID AS SachkontoID,SUM(fpUmsatzHaben-fpUmsatzSoll) AS Summ, " +
            "IF((sk.aBezeichnung LIKE '%16/19%' OR sk.aBezeichnung LIKE '%16%/19%') AND bv.fpsteuersatz = 0,16.0,IF((sk.aBezeichnung LIKE '%5/7%' OR sk.aBezeichnung LIKE '%5%/7%')AND bv.fpsteuersatz = 0, 5.0, bv.fpsteuersatz))  AS Steuersatz " +
            "FROM buchungsvorgang bv " +
            "JOIN sachkonto sk ON bv.KontoID=sk.SachkontoID AND bv.eKontoArtKonto=" + (int)KontoArt.Sachkonto +
            " JOIN buchung b ON bv.BuchungID=b.BuchungID ";
         // Quarterly returns only join the period table here; the actual year and quarter filter
         // is added to the WHERE clause below.
         if (intervall == Abrechnungsintervall.Vierteljährliche)
         {
            query += " LEFT JOIN buchungsperiode bp ON b.PeriodeID=bp.PeriodeID";
         }
         else if (intervall == Abrechnungsintervall.Zweimonatlich || intervall == Abrechnungsintervall.Viermonatlich)
         {
            // Probleme bei Erstellung der 2- und 4 Monats UStVA aufgrund Fehleintrag in der Buchungsperiode
            // bp.Monat = innerhalb des entsprechenden 2-/4-Monatszeitraum funktioniert nicht (siehe BUG 4180)
            //=> Lösung, nutze IN (1,2) (berücksichtigt jetzt auch Buchungen aus falschen Buchungsperioden)
            query += " JOIN buchungsperiode bp ON b.PeriodeID=bp.PeriodeID AND" + 
            " bp.Monat IN (" + monatsliste + ") AND bp.Jahr=" + Jahr.ToString();
         }

         // Postings whose booking origin is Summenbuchung are excluded in every interval.
         query = query + " WHERE b.eHerkunft<>" + ((int)Herkunft.Summenbuchung).ToString();

			// Zwei- und viermonatliche Meldungen sind bereits über den Join auf die
			// Buchungsperiode eingeschränkt.
			if (intervall == Abrechnungsintervall.Monatliche)
				query = query + " AND b.PeriodeID=" + buchungsperiode.ID.ToString();
			else if (intervall == Abrechnungsintervall.Vierteljährliche)
				query = query + " AND bp.jahr=" + Jahr.ToString() + " AND bp.Quartal=" + Periode.ToString();
			else if (intervall == Abrechnungsintervall.Jährliche)
				query = query + " AND b.PeriodeID IN (SELECT PeriodeID FROM buchungsperiode WHERE Jahr=" + Jahr.ToString() + ")";

         // Quellensteuer does not require the bUSTVA flag on the account. The subquery groups by
         // account and rate and the outer query by line, column and rate, so one layout cell can
         // yield several rows; the initializers merge them by line and column.
         query = query + (art == UStVoranmeldungSteuerart.Quellensteuer ? "" : " AND sk.bUSTVA=1") + " AND sk.SKRNummer=" + SKR.ID + " GROUP BY " +
            "bv.Konto, Steuersatz) a ON uvk.SkID=a.SachkontoID " +
			" WHERE ustpos.Jahr=" + ustposJahr.ToString() +
			" AND ustpos.eSKR =" + SKR.ID +
			" AND ustpos.eTyp " + Typ +
			" GROUP BY ustpos.UstZeile,ustpos.UstSpalte, a.Steuersatz ORDER BY ustpos.UstZeile,ustpos.UstSpalte";
		}

		/// <summary>
		/// Each position is deleted on its own before the header row. An ApplicationException is
		/// swallowed and leaves Deleted false; other exceptions propagate.
		/// </summary>
		public void Delete()
		{
			try
			{
				foreach (UStVoranmeldungpositionen p in UstVAListPos)
				{
					p.Delete();
				}

				dbConn.nonquery("DELETE FROM ustva WHERE UStVAID=" + ID.ToString());
				deleted = true;
			}
			catch (ApplicationException)
			{
				deleted = false;
			}
		}

		public DataSet GetDataSet()
		{
			return dataSet;
		}


		/// <summary>
		/// Runs the query and builds the German form row: column 1 cells become "v&lt;line&gt;x"
		/// whole-euro text, and column 2 cells become "v&lt;line&gt;y1" euro and "v&lt;line&gt;y2"
		/// cent text. Total rows accumulate the amounts above them, and returns that are 2021 or
		/// later and corrected get KZ37 and KZ50 rewritten from the difference to the previous
		/// return.
		/// </summary>
		private void initialisierenDeutschUSt(string Query)
		{
			ZephirDataTable dtUStVASum = new ZephirDataTable(dbConn, Query);

			UStVerprobung(dtUStVASum);
			// Clearing is needed because a recalculation triggered by Anrechnung runs this method
			// again on the same instance.
			UstVAListPos.Clear();

			this.dataSet = new DataSet("UStVA");

			DataTable table = new DataTable("UStVA");  
			DataRow drUStVAValues = table.NewRow();

			// kz50Betrag is the running total written at total rows, carry sums all column 2
			// amounts before the first line from 43 on, and kz66Betrag sums the column 2 amounts
			// since the last total row.
			decimal kz50Betrag = 0, carry = 0, kz66Betrag = 0, betrag = 0;
			bool carryGeschrieben = false;
			bool tausch = false;
			decimal kz66Berichtigung = 0, kz81Berichtigung = 0;

			//Prüfe ob Berichtigung
			bool berichtigungMitVorgänger = jahr >= 2021 && Berichtigt && vorgängermeldung != null;
			// For a correction the previous return's positions are summed into two groups:
			// Kennzahlen 66, 63 and 59, and Kennzahlen 81, 86, 35, 77 and 76.
			if (berichtigungMitVorgänger)
				//Berichtigte UStVA kommt
				foreach (UStVoranmeldungpositionen posVorgänger in vorgängermeldung.UstVAListPos)
				{
					if (posVorgänger.Kennzahl == 66 || posVorgänger.Kennzahl == 63 || posVorgänger.Kennzahl == 59)
						kz66Berichtigung += posVorgänger.Betrag;
					if (posVorgänger.Kennzahl == 81 || posVorgänger.Kennzahl == 86 || posVorgänger.Kennzahl == 35 || posVorgänger.Kennzahl == 77 || posVorgänger.Kennzahl == 76)
						kz81Berichtigung += posVorgänger.Betrag;
				}
			Gesamtmehrwertumstellung gmu = new Gesamtmehrwertumstellung();

			// Remapping applies in 2020 only to the listed periods of each interval and from 2021
			// on to every period; for example a monthly return for 2020 period 7 remaps, while
			// period 6 does not.
			if ((zeilentausch && jahr == 2020 && periode > 6 && periode <= 12 && intervall == Abrechnungsintervall.Monatliche) || 
				(zeilentausch && jahr == 2020 && periode > 3 && periode <= 6 && intervall == Abrechnungsintervall.Zweimonatlich) ||
				(zeilentausch && jahr == 2020 && periode > 2 && periode <= 4 && intervall == Abrechnungsintervall.Vierteljährliche) ||
				(zeilentausch && jahr >= 2021))
				tausch = true;

			while (!dtUStVASum.EOF)
			{
				int ustzeile = dtUStVASum.GetInt32("ustzeile");
				int ustspalte = dtUStVASum.GetInt32("ustspalte");
				int kennzahl = dtUStVASum.GetInt32("kennzahl");
				decimal steuersatz = 0;

				// Outside 2021-or-later corrections, the KZ50 and KZ37 rows are skipped entirely
				// and produce no position or column.
				if ((jahr < 2021 || !Berichtigt) && (kz50 == kennzahl || kz37 == kennzahl))
					{
					dtUStVASum.Next();
					continue;
				}

				//zeilennummer holen die sich evtl. werden kann
				if (jahr >= 2021 && Berichtigt)
				{
					// Only the first line number seen is kept, and the columns are created in
					// advance; there is no continue here, so the row is still processed like any
					// other below.
					if (kz50 == kennzahl || kz37 == kennzahl)
					{
						if (kz37 == kennzahl)
						{
							if (zeileKZ37 == 0)
								zeileKZ37 = ustzeile;
							if (!table.Columns.Contains("v" + ustzeile.ToString() + "y1")) table.Columns.Add("v" + ustzeile.ToString() + "y1", typeof(string));
							if (!table.Columns.Contains("v" + ustzeile.ToString() + "y2")) table.Columns.Add("v" + ustzeile.ToString() + "y2", typeof(string));
						}
						else if (kz50 == kennzahl)
						{
							if (zeileKZ50 == 0)
								zeileKZ50 = ustzeile;
							if (!table.Columns.Contains("v" + ustzeile.ToString() + "x")) table.Columns.Add("v" + ustzeile.ToString() + "x", typeof(string));
						}
					}
				}

				#region gmu
				if (tausch)
				{
					// The rate is read as an integer and compared with the FiBu rate constants.
					steuersatz = dtUStVASum.GetNullsafeInt("Steuersatz");
				}
				if (tausch)
				{
					if (steuersatz == FiBuParameter.Steuersatz16 || steuersatz == FiBuParameter.SteuersatzErmäßigt5)
					{
						if (jahr == 2020)
						{
							if (ustzeile == 26 || ustzeile == 27)
							{
								ustzeile = 28;
								if (ustspalte == 1)
									kennzahl = 35;
								else
									kennzahl = 36;
							}
							if (ustzeile == 33 || ustzeile == 34)
							{
								ustzeile = 35;
								if (ustspalte == 1)
									kennzahl = 95;
								else
									kennzahl = 98;
							}
						}
						else if (jahr >= 2021)
						{
							if (ustzeile == 20 || ustzeile == 21)
							{
								ustzeile = 22;
								if (ustspalte == 1)
									kennzahl = 35;
								else
									kennzahl = 36;
							}
							if (ustzeile == 34 || ustzeile == 35)
							{
								ustzeile = 36;
								if (ustspalte == 1)
									kennzahl = 95;
								else
									kennzahl = 98;
							}
						}
					}
				}
				#endregion
				if (ustspalte == 1)
				{
					// A NULL sum, meaning no matching postings, counts as 0.
					decimal summ = !dtUStVASum.IsDBNull("Summ") ? dtUStVASum.GetDecimal("Summ") : 0;
					if (!isReport)
					{
						// When creating a return, layout option -1 flips the sign. Loaded amounts
						// were saved after that flip, so they are used as they are.
						if (dtUStVASum.GetInt32("options") == -1)
						{
							summ = decimal.Negate(summ);
						}
					}

					DataColumn dcVANummer = null;
					if (!table.Columns.Contains("v" + ustzeile.ToString() + "x"))
					{
						dcVANummer = table.Columns.Add("v" + ustzeile.ToString() + "x", typeof(string));
					}
					else
					{
						dcVANummer = table.Columns["v" + ustzeile.ToString() + "x"];
					}

					bool vorhanden = false;

					// Rows that end up on the same line and column, such as several rates or
					// remapped lines, add into a single position.
					foreach (UStVoranmeldungpositionen p in UstVAListPos)
					{
						if (p.UStZeile == ustzeile && p.UStSpalte == ustspalte)
						{
							p.Betrag += summ;
							betrag = p.Betrag;
							vorhanden = true;
							break;
						}
					}

					if (!vorhanden)
					{
						betrag = summ;
						UstVAListPos.Add(new UStVoranmeldungpositionen(ID, ustzeile, ustspalte, betrag, kennzahl,
							dtUStVASum.GetInt32("options")));
					}

					// The form shows whole euros only; the fraction is cut off, not rounded, and 0
					// shows as an empty field.
					drUStVAValues[dcVANummer] = (betrag == 0 ? "" : Math.Truncate(betrag).ToString());
				}
				else if (ustspalte == 2)
				{
					// Options from -1 up mark ordinary amount rows; lower values mark total rows,
					// handled in the else branch.
					if (dtUStVASum.GetInt32("options") >= -1)
					{
						decimal summ = !dtUStVASum.IsDBNull("Summ") ? dtUStVASum.GetDecimal("Summ") : 0;
						
						if (kennzahl == 39)
						{
							// The Kennzahl 39 cell takes the value of Anrechnung instead of the
							// queried sum.
							summ = anrechnung;
						}
						if (!isReport)
						{
							if (dtUStVASum.GetInt32("options") == -1)
							{
								summ = decimal.Negate(summ);
							}
						}

						//Ziel-Spalte 54 / 51 / 45 / 45 / 43
						DataColumn dcVANummerWhole = null;
						if (!table.Columns.Contains("v" + ustzeile.ToString() + "y1"))
						{
							dcVANummerWhole = table.Columns.Add("v" + ustzeile.ToString() + "y1", typeof(string));
						}
						else
						{
							dcVANummerWhole = table.Columns["v" + ustzeile.ToString() + "y1"];
						}

						//Ziel-Spalte 55 / 52 / 46 / 46 / 44
						DataColumn dcVANummerCarry = null;
						if (!table.Columns.Contains("v" + ustzeile.ToString() + "y2"))
						{
							dcVANummerCarry = table.Columns.Add("v" + ustzeile.ToString() + "y2", typeof(string));
						}
						else
						{
							dcVANummerCarry = table.Columns["v" + ustzeile.ToString() + "y2"];
						}

						if (ustzeile >= 43 && !carryGeschrieben)
						{
							DataColumn dcVANummerVorCarry = null;
							if (!table.Columns.Contains("carry1"))
							{
								dcVANummerVorCarry = table.Columns.Add("carry1", typeof(string));
							}
							else
							{
								dcVANummerVorCarry = table.Columns["carry1"];
							}

							DataColumn dcVANummerVorWhole = null;
							if (!table.Columns.Contains("carry2"))
							{
								dcVANummerVorWhole = table.Columns.Add("carry2", typeof(string));
							}
							else
							{
								dcVANummerVorWhole = table.Columns["carry2"];
							}

							#region Betrag = Math.Abs(Betrag)
							// For example a carry of 123.456 gives "123" and a cent value of 45.6
							// cut to "45"; a carry of -0.50 gives "-0" and "50".
							decimal bcarry = decimal.Truncate(carry),
								cent = (carry - bcarry) * 100;

							if (cent < 0)
								cent *= -1;

							cent = decimal.Truncate(cent);
							#endregion

							// Bei einem Wert unter einem Euro wie -0,50 trägt der Euroteil "-0" das
							// Vorzeichen.
							drUStVAValues[dcVANummerVorCarry] = bcarry == 0 ? (carry < 0 && cent != 0 ? "-0" : "") : bcarry.ToString();
							drUStVAValues[dcVANummerVorWhole] = bcarry == 0 && cent == 0 ? "" : cent.ToString("00");

							carryGeschrieben = true;
						}

						// Both running sums take this row's amount before it is merged, so a
						// remapped row also counts toward the next total row.
						kz66Betrag += summ;
						carry += summ;

                        bool vorhanden = false;
						foreach (UStVoranmeldungpositionen p in UstVAListPos)
						{
							if (p.UStZeile == ustzeile && p.UStSpalte == ustspalte)
							{
								p.Betrag += summ;
								betrag = p.Betrag;
								vorhanden = true;
								break;
							}
						}

						if (!vorhanden)
						{
							UstVAListPos.Add(new UStVoranmeldungpositionen(ID
								, ustzeile
								, ustspalte
								, summ
								, kennzahl
								, dtUStVASum.GetInt32("options")));

							betrag = summ;
						}

						#region Betrag = Math.Abs(Betrag)
						// For example -1234.567 gives "-1234" in the euro column and 56.7, cut to
						// "56", in the cent column.
						decimal bbetrag = decimal.Truncate(betrag),
							ecent = (betrag - bbetrag) * 100;

						if (ecent < 0)
                        ecent = decimal.Negate(ecent);
                     
                     ecent = decimal.Truncate(ecent);
						#endregion

						drUStVAValues[dcVANummerWhole] = bbetrag == 0 ? (betrag < 0 && ecent != 0 ? "-0" : "") : bbetrag.ToString();
						drUStVAValues[dcVANummerCarry] = bbetrag == 0 && ecent == 0 ? "" : ecent.ToString("00");

					}
					else
					{
						if (isReport)
						{
							// When loading, the total row shows its stored amount instead of
							// recomputing it.
							kz50Betrag = dtUStVASum.GetDecimal("Summ");
						}
						else
						{
							// Option -2 adds the amounts since the previous total row and -3
							// subtracts them; for example 1000 before a -2 row gives 1000, and 200
							// more before a -3 row gives 800.
							if (dtUStVASum.GetInt32("options") == -2)
							{
								kz50Betrag = kz50Betrag + kz66Betrag;
							}
							else if (dtUStVASum.GetInt32("options") == -3)
							{
								kz50Betrag = kz50Betrag - kz66Betrag;
							}
						}

						// The reset makes each total row count only the amounts since the previous
						// total row.
						kz66Betrag = 0;

						DataColumn dcVANummerWhole = null;
						if (!table.Columns.Contains("v" + ustzeile.ToString() + "y1"))
						{
							dcVANummerWhole = table.Columns.Add("v" + ustzeile.ToString() + "y1", typeof(string));
						}
						else
						{
							dcVANummerWhole = table.Columns["v" + ustzeile.ToString() + "y1"];
						}

						DataColumn dcVANummerCarry = null;
						if (!table.Columns.Contains("v" + ustzeile.ToString() + "y2"))
						{
							dcVANummerCarry = table.Columns.Add("v" + ustzeile.ToString() + "y2", typeof(string));
						}
						else
						{
							dcVANummerCarry = table.Columns["v" + ustzeile.ToString() + "y2"];
						}

						bool vorhanden = false;
						foreach (UStVoranmeldungpositionen p in UstVAListPos)
						{
							if (p.UStZeile == ustzeile && p.UStSpalte == ustspalte)
							{
								p.Betrag += kz50Betrag;
								betrag = p.Betrag;
								vorhanden = true;
								break;
							}
						}

						if (!vorhanden)
						{
							UstVAListPos.Add(new UStVoranmeldungpositionen(ID
								, ustzeile
								, ustspalte
								, kz50Betrag
								, kennzahl
								, dtUStVASum.GetInt32("options")));

							betrag = kz50Betrag;
						}

						#region Betrag = Math.Abs(Betrag)
						decimal dbetrag = decimal.Truncate(betrag),
							dcent = (betrag - dbetrag) * 100;

						if (dcent < 0)
							dcent = decimal.Negate(dcent);
							
						dcent = decimal.Truncate(dcent);
						#endregion

						drUStVAValues[dcVANummerWhole] = (dbetrag == 0 ? (betrag < 0 && dcent != 0 ? "-0" : "") : dbetrag.ToString());
						drUStVAValues[dcVANummerCarry] = (dbetrag == 0 && dcent == 0 ? "" : dcent.ToString("00"));

                        // The payable amount is the value of the last total row processed.
                        uStZahllast = betrag;
					}
				}

				dtUStVASum.Next();
			}


			#region Hinzufügen von Berichtung nach KZ50 und KZ37 (sofern vorhanden)
			if (jahr >= 2021 && Berichtigt && !laden)
			{ 
				// The correction difference is the previous return's group sum minus the same
				// group in the new positions; for example 500 before and 300 now gives 200.
				decimal bericht66 = 0;
				decimal bericht81 = 0;
				foreach (UStVoranmeldungpositionen posNeu in UstVAListPos)
				{
					if (posNeu.Kennzahl == 66 || posNeu.Kennzahl == 63 || posNeu.Kennzahl == 59)
						bericht66 += posNeu.Betrag;
					if (posNeu.Kennzahl == 81 || posNeu.Kennzahl == 86 || posNeu.Kennzahl == 35 || posNeu.Kennzahl == 77 || posNeu.Kennzahl == 76)
						bericht81 += posNeu.Betrag;
				}

				//Berichtigungen hinzufügen
				kz66Berichtigung = kz66Berichtigung - bericht66;
				kz81Berichtigung = kz81Berichtigung - bericht81;

				// Finds the accounts mapped to the KZ37 and KZ50 layout cells of the current
				// layout year and SKR; the Kennzahl is appended to the shared SQL text.
				List<int> sachkontoIDsKz37 = new List<int>();
				string sachkontoSQL = "SELECT sachkontoid " +
				"FROM sachkonto sk " +
				"LEFT JOIN ustvakontozuordnung uvk ON uvk.SkID = sk.sachkontoID " +
				"LEFT JOIN ustpositionen ustpos ON ustpos.UStID = uvk.UStID " +
				"WHERE sk.bUSTVA = 1 AND sk.SKRNummer = " + SKR.ID + " AND ustpos.Jahr = " + ustposJahr + " AND " +
				"ustpos.eSKR = " + SKR.ID + " AND ustpos.eTyp = 0 AND ustpos.kennzahl = ";
				using (IDataReaderEx dr = dbConn.getResultReaderEx(sachkontoSQL + kz37))
         {
            while (dr.Read())
            {
               int skID = dr.GetInt32("sachkontoid");
               sachkontoIDsKz37.Add(skID);
            }
         }

            List<int> sachkontoIDsKz50 = new List<int>();
            using (IDataReaderEx dr = dbConn.getResultReaderEx(sachkontoSQL + kz50))
            {
               while (dr.Read())
               {
                  int skID = dr.GetInt32("sachkontoid");
                  sachkontoIDsKz50.Add(skID);
               }
            }

				// The extra tax amount is only computed when KZ50 accounts exist.
				if (sachkontoIDsKz50.Count > 0)
				{
					#region Umwandlung der ganregsteuer QST-Konto IDs in String
					string sachKontoIDsStringKz50 = "";
					foreach (int skID in sachkontoIDsKz50)
					{
						sachKontoIDsStringKz50 = sachKontoIDsStringKz50 + skID + ",";
					}
					// The trailing comma is removed; the list is not empty because the Count check
					// above was passed.
					sachKontoIDsStringKz50 = sachKontoIDsStringKz50.Substring(0, (sachKontoIDsStringKz50.Length - 1));
					#endregion
					#region Abfrage
					string abfrage = "";

					// For each booking whose Soll or Haben side is a KZ50 base account, the tax
					// postings on accounts with function KeineUmsatzbuchung are summed, and the
					// outer query adds these booking totals.
					abfrage = "SELECT SUM(Summ) as Betrag FROM (SELECT SUM(bvfolge.fpUmsatzHaben - bvfolge.fpUmsatzSoll) AS Summ FROM buchung b";

					if (intervall == Abrechnungsintervall.Vierteljährliche)
					{
						abfrage += " LEFT JOIN buchungsperiode bp ON b.PeriodeID=bp.PeriodeID";
					}
					else if (intervall == Abrechnungsintervall.Zweimonatlich || intervall == Abrechnungsintervall.Viermonatlich)
					{
						abfrage = abfrage + " JOIN buchungsperiode bp ON b.PeriodeID=bp.PeriodeID AND bp.Monat IN (" + monatsliste + ") AND bp.Jahr=" + Jahr.ToString();
					}

					abfrage = abfrage + " JOIN sachkonto skBemessung ON(b.KontoSollID = skBemessung.SachkontoID AND b.eKontoArtSoll = " + (int)KontoArt.Sachkonto + ") OR(b.KontoHabenID = skBemessung.SachkontoID AND b.eKontoArtHaben = " + (int)KontoArt.Sachkonto + ") " +
					"JOIN buchungsvorgang bvfolge ON bvfolge.BuchungID = b.BuchungID " +
							"JOIN sachkonto sksteuer ON bvfolge.KontoID = sksteuer.SachkontoID AND bvfolge.eKontoArtKonto = " + (int)KontoArt.Sachkonto + " AND sksteuer.eFunktion = " + (int)KontoFunktion.KeineUmsatzbuchung +
						" WHERE b.eHerkunft <> " + ((int)Herkunft.Summenbuchung).ToString();

					if (intervall == Abrechnungsintervall.Vierteljährliche)
						abfrage = abfrage + " AND bp.jahr=" + Jahr.ToString() + " AND bp.Quartal=" + Periode.ToString();
					else if (intervall == Abrechnungsintervall.Monatliche)
					abfrage = abfrage + " AND b.PeriodeID=" + buchungsperiode.ID.ToString();

						abfrage = abfrage + " AND skBemessung.bUSTVA = 1 AND skBemessung.SKRNummer = " + SKR.ID + " AND skBemessung.sachkontoid IN (" + sachKontoIDsStringKz50 + ")";
					#endregion
					if (sachkontoIDsKz37.Count > 0)
					{ 	
						string sachKontoIDsStringKz37 = "";
						foreach (int skID in sachkontoIDsKz37)
						{
							sachKontoIDsStringKz37 = sachKontoIDsStringKz37 + skID + ",";
						}
						sachKontoIDsStringKz37 = sachKontoIDsStringKz37.Substring(0, (sachKontoIDsStringKz37.Length - 1));
						// When KZ37 accounts exist, their postings are excluded from the tax side,
						// and the tax account must also be a bUSTVA account of this SKR.
						abfrage = abfrage + " AND sksteuer.sachkontoid NOT IN (" + sachKontoIDsStringKz37 + ") AND sksteuer.bUSTVA = 1 AND sksteuer.SKRNummer = " + SKR.ID;
					}

					abfrage = abfrage + " GROUP BY bvfolge.buchungid) summe";

					var lowerliegenden = dbConn.getSingleColumn(abfrage);
					decimal dStuerLieferungslowernVorPosOsttofange = 0;

					// The result is used only when exactly one non-null value comes back;
					// otherwise nothing is added.
					if (lowerliegenden != null && lowerliegenden.Count == 1 && lowerliegenden[0] != null)
					{
						dStuerLieferungslowernVorPosOsttofange = Convert.ToDecimal(lowerliegenden[0]);
					}
					kz66Berichtigung += dStuerLieferungslowernVorPosOsttofange;
				}

				// The KZ37 position receives the difference plus its own amount, raised to 0 if
				// negative; for example a difference of -80 with an amount of 50 gives 0.
				foreach (UStVoranmeldungpositionen post in UstVAListPos)
				{
					if (post.Kennzahl == kz37)
					{ 
						kz66Berichtigung += post.Betrag;
						if (kz66Berichtigung < 0)
							kz66Berichtigung = 0;
						post.Betrag = kz66Berichtigung;
						break;
					}
				}
				// The columns are written from zeileKZ37 even when no KZ37 position exists; in
				// that case the difference itself, which may be negative, is shown.
				DataColumn dcVANummerWhole = null;
				if (!table.Columns.Contains("v" + zeileKZ37.ToString() + "y1"))
				{
                    dcVANummerWhole = table.Columns.Add("v" + zeileKZ37.ToString() + "y1", typeof(string));
				}
				else
				{
					dcVANummerWhole = table.Columns["v" + zeileKZ37.ToString() + "y1"];
				}

				DataColumn dcVANummerCarry = null;
				if (!table.Columns.Contains("v" + zeileKZ37.ToString() + "y2"))
				{
                    dcVANummerCarry = table.Columns.Add("v" + zeileKZ37.ToString() + "y2", typeof(string));
				}
				else
				{
					dcVANummerCarry = table.Columns["v" + zeileKZ37.ToString() + "y2"];
				}

                #region Betrag = Math.Abs(Betrag)
                decimal b = decimal.Truncate(kz66Berichtigung),
                  c = (kz66Berichtigung - b) * 100;

                if (c < 0)
                  c = decimal.Negate(c);
                
                c = decimal.Truncate(c);
                #endregion

                drUStVAValues[dcVANummerWhole] = (b == 0 ? (kz66Berichtigung < 0 && c != 0 ? "-0" : "") : b.ToString());
				drUStVAValues[dcVANummerCarry] = (b == 0 && c == 0 ? "" : c.ToString("00"));

                #region KZ50
                foreach (UStVoranmeldungpositionen post in UstVAListPos)
				{
					if (post.Kennzahl == kz50)
					{
						// Same as for KZ37, but the KZ50 position is also cut to whole euros
						// before it is stored.
						kz81Berichtigung += post.Betrag;
						if (kz81Berichtigung < 0)
							kz81Berichtigung = 0;
						post.Betrag = decimal.Truncate(kz81Berichtigung);
						break;
					}
				}
				DataColumn dcVANummerWholeKz50 = null;
				if (!table.Columns.Contains("v" + zeileKZ50.ToString() + "x"))
				{
                    dcVANummerWholeKz50 = table.Columns.Add("v" + zeileKZ50.ToString() + "x", typeof(string));
				}
				else
				{
					dcVANummerWholeKz50 = table.Columns["v" + zeileKZ50.ToString() + "x"];
				}

				drUStVAValues[dcVANummerWholeKz50] = (kz81Berichtigung == 0 ? "":Math.Truncate(kz81Berichtigung).ToString());
            #endregion
			}
			#endregion




			#region Table, Columnm, Row

			// The parameter columns are added after the cell columns, so their order in the table
			// follows the cells.
			dcParamsJahr = table.Columns.Add("Year", typeof(int));
			dcParamsTyp = table.Columns.Add("Type", typeof(int));
			dcParamsPeriode = table.Columns.Add("Period", typeof(int));
			dcParamsBerichtigung = table.Columns.Add("Correction", typeof(int));
			dcParamsDokumenteangehangen = table.Columns.Add("DocumentsAttached", typeof(int));
			dcParamsVerrechnung = table.Columns.Add("Charging", typeof(int));
			dcParamsAnrechnung = table.Columns.Add("Charges", typeof(decimal));
			dcParamsWiderruf = table.Columns.Add("Revocation", typeof(int));
			dcParamsSteuernummer = table.Columns.Add("TaxNumber", typeof(string));
			dcParamsAdrFinanzamtName = table.Columns.Add("AdrFinanzamtName", typeof(string));
			dcParamsAdrFinanzamtStraße = table.Columns.Add("AdrFinanzamtStreet", typeof(string));
			dcParamsAdrFinanzamtStadt = table.Columns.Add("AdrFinanzamtCity", typeof(string));
			dcParamsAdrUnternehmenName1 = table.Columns.Add("AdrCompanyName1", typeof(string));
			dcParamsAdrUnternehmenName2 = table.Columns.Add("AdrCompanyName2", typeof(string));
			dcParamsAdrUnternehmenStraße = table.Columns.Add("AdrCompanyStreet", typeof(string));
			dcParamsAdrUnternehmenStadt = table.Columns.Add("AdrCompanyCity", typeof(string));
			dcParamsAdrUnternehmenTelefon = table.Columns.Add("AdrCompanyPhone", typeof(string));
			dcParamsAdrUnternehmenEMail = table.Columns.Add("AdrCompanyEMail", typeof(string));
			dcParamsDateTime = table.Columns.Add("DateTime", typeof(string));

			drUStVAValues[dcParamsJahr] = Jahr;
			// Quarterly returns are written as type 1; every other interval uses its integer
			// value.
			drUStVAValues[dcParamsTyp] = intervall == Abrechnungsintervall.Vierteljährliche ? 1 : (int)intervall; //QuartalsUStVa
			drUStVAValues[dcParamsPeriode] = periode;
			drUStVAValues[dcParamsAnrechnung] = anrechnung;
			drUStVAValues[dcParamsVerrechnung] = verrechnung ? 1 : 0;
			drUStVAValues[dcParamsWiderruf] = widerruf ? 1 : 0;
			drUStVAValues[dcParamsBerichtigung] = Berichtigt ? 1 : 0;
			drUStVAValues[dcParamsSteuernummer] = User.Current.Mandant.SteuerNr;
			drUStVAValues[dcParamsDokumenteangehangen] = belegeEingereicht ? 1 : 0;
			drUStVAValues[dcParamsAdrFinanzamtName] = "Finanzamt " + ElsterEinrichtung.Finanzamt();
			drUStVAValues[dcParamsAdrFinanzamtStraße] = ElsterEinrichtung.FinanzamtAdresse1();
			drUStVAValues[dcParamsAdrFinanzamtStadt] = ElsterEinrichtung.FinanzamtAdresse2();
			drUStVAValues[dcParamsAdrUnternehmenName1] = user.Mandant.Firma1;
			drUStVAValues[dcParamsAdrUnternehmenName2] = user.Mandant.Firma2;
			drUStVAValues[dcParamsAdrUnternehmenStraße] = user.Mandant.Anschrift.Straße;
			drUStVAValues[dcParamsAdrUnternehmenStadt] = $"{user.Mandant.Anschrift.Plz} {user.Mandant.Anschrift.Ort}";
			drUStVAValues[dcParamsAdrUnternehmenTelefon] = "Tel.: " + user.Mandant.Telefon;
			drUStVAValues[dcParamsAdrUnternehmenEMail] = "eMail: " + user.Mandant.Email;
			drUStVAValues[dcParamsDateTime] = DatumUStVAAbschluss.Date.ToShortDateString();

			table.Rows.Add(drUStVAValues);
			dataSet.Tables.Add(table);
			// From here on UStZahllast may be read and Save may run.
			gesamtbetragKalkuliert = true;
			#endregion
		}

		/// <summary>
		/// Builds the withholding-tax form row: every amount is taken as its absolute value, column
		/// 1 cells go into "v&lt;line&gt;x" and column 2 cells into "v&lt;line&gt;y" as decimals,
		/// and the payable amount adds up the column 2 amounts.
		/// </summary>
		private void initialisierenKolumbianischQSt(string Query)
		{
			ZephirDataTable dtUStVASum = new ZephirDataTable(dbConn, Query);

			UStVerprobung(dtUStVASum);
			UstVAListPos.Clear();

			this.dataSet = new DataSet("qst");
			DataTable table = new DataTable("qst");
			DataRow drUStVAValues = table.NewRow();

			decimal betrag = 0;
			Decimal summ = 0;
			// The total starts again at 0 because it is accumulated row by row and this method can
			// run more than once.
			uStZahllast = 0;

			dtUStVASum.First();
			while (!dtUStVASum.EOF)
			{
				int ustzeile = dtUStVASum.GetInt32("ustzeile");
				int ustspalte = dtUStVASum.GetInt32("ustspalte");

				if (ustspalte == 1)
				{
					summ = !dtUStVASum.IsDBNull("Summ") ? dtUStVASum.GetDecimal("Summ") : 0;
					// Signs are dropped for every cell, so credits and debits count the same.
					summ = Math.Abs(summ);

					DataColumn dcVANummerWhole = null;
					if (!table.Columns.Contains("v" + ustzeile.ToString() + "x"))
					{
                        dcVANummerWhole = table.Columns.Add("v" + ustzeile.ToString() + "x", typeof(decimal));
					}
					else
					{
						dcVANummerWhole = table.Columns["v" + ustzeile.ToString() + "x"];
					}

					bool vorhanden = false;

					foreach (UStVoranmeldungpositionen p in UstVAListPos)
					{
						if (p.UStZeile == ustzeile && p.UStSpalte == ustspalte)
						{
							p.Betrag += summ;
							betrag = p.Betrag;
							vorhanden = true;
							break;
						}
					}

					if (!vorhanden)
					{
						UstVAListPos.Add(new UStVoranmeldungpositionen(ID, ustzeile, ustspalte, summ, dtUStVASum.GetInt32("kennzahl"), dtUStVASum.GetInt32("options")));
						betrag = summ;
					}

					drUStVAValues[dcVANummerWhole] = Math.Truncate(betrag);
				}
				else if (ustspalte == 2)
				{
					summ = !dtUStVASum.IsDBNull("Summ") ? dtUStVASum.GetDecimal("Summ") : 0;
					summ = Math.Abs(summ);

					// Kennzahlen 75 and 79 reduce the payable amount, and every other column 2
					// cell increases it. The untruncated sum is used here, while the position
					// stores whole units: 100.7 adds 100.7 to the total but 100 to the position.
					if (dtUStVASum.GetInt32("kennzahl") == 75 || dtUStVASum.GetInt32("kennzahl") == 79)
					{
						// Abzugsbetrag einsammeln
						uStZahllast -= summ;
					}
					else
					{
						// Zahllast
						uStZahllast += summ;
					}

					DataColumn dcVANummerWhole = null;
					if (!table.Columns.Contains("v" + ustzeile.ToString() + "y"))
					{
						dcVANummerWhole = table.Columns.Add("v" + ustzeile.ToString() + "y", typeof(decimal));
					}
					else
					{
						dcVANummerWhole = table.Columns["v" + ustzeile.ToString() + "y"];
					}

					decimal bbetrag = Math.Truncate(summ);

					bool vorhanden = false;
					foreach (UStVoranmeldungpositionen p in UstVAListPos)
					{
						if (p.UStZeile == ustzeile && p.UStSpalte == ustspalte)
						{
							p.Betrag += bbetrag;
							betrag = p.Betrag;
							vorhanden = true;
							break;
						}
					}

					if (!vorhanden)
					{
						UstVAListPos.Add(new UStVoranmeldungpositionen(ID, ustzeile, ustspalte, bbetrag, dtUStVASum.GetInt32("kennzahl"), dtUStVASum.GetInt32("options")));
						betrag = bbetrag;
					}

					drUStVAValues[dcVANummerWhole] = betrag;

				}

				dtUStVASum.Next();
			}

			dcParamsJahr = table.Columns.Add("Year", typeof(int));
			dcParamsPeriode = table.Columns.Add("Period", typeof(int));
			dcParamsSteuernummer = table.Columns.Add("TaxNumber", typeof(string));
			dcParamsAdrUnternehmenName1 = table.Columns.Add("AdrCompanyName1", typeof(string));
			dcParamsAdrUnternehmenName2 = table.Columns.Add("AdrCompanyName2", typeof(string));
			dcParamsBerichtigung = table.Columns.Add("Correction", typeof(int));
			dcParamsBuFaNr = table.Columns.Add("BUFANr", typeof(int));
			dcParamsWirtschaftstätigkeit = table.Columns.Add("Wirtschaftstaetigkeit", typeof(int));

			drUStVAValues[dcParamsJahr] = Jahr;
			drUStVAValues[dcParamsPeriode] = "0" + periode.ToString();
			drUStVAValues[dcParamsSteuernummer] = user.Mandant.UST_ID_OhneSonderzeichen;
			drUStVAValues[dcParamsAdrUnternehmenName1] = user.Mandant.Firma1;
			drUStVAValues[dcParamsAdrUnternehmenName2] = user.Mandant.Firma2;
			drUStVAValues[dcParamsBerichtigung] = Berichtigungsart.ID;
			drUStVAValues[dcParamsBuFaNr] = user.Mandant.BUFA_Nr;
			drUStVAValues[dcParamsWirtschaftstätigkeit] = user.Mandant.Wirtschaftstätigkeit;

			table.Rows.Add(drUStVAValues);
			dataSet.Tables.Add(table);
			gesamtbetragKalkuliert = true;
		}

		/// <summary>
		/// Builds the Colombian VAT form row: cell amounts go into "v&lt;line&gt;x" and
		/// "v&lt;line&gt;y" columns, and running totals over groups of Kennzahlen are derived in
		/// line order into the KZ40 to KZ91 columns. The previous balance from KZ82 enters the
		/// final settlement, and the result feeds UStZahllast and Vorsteuervortrag.
		/// </summary>
		private void initialisierenKolumbianischUSt(string Query)
		{
			ZephirDataTable dtUStVASum = new ZephirDataTable(dbConn, Query);

			UStVerprobung(dtUStVASum);
			UstVAListPos.Clear();

			this.dataSet = new DataSet("iva");

			DataTable table = new DataTable("iva");
			DataRow drUStVAValues = table.NewRow();

			// Accumulators named by the column they end up in: KZ40, KZ42, KZ54, KZ56, KZ65, KZ75,
			// KZ79, KZ80, KZ81, (the KZ83 amount), KZ84, KZ86, KZ87 and KZ91.
			decimal InVAOsttofange = 0;
			decimal InVADSttofange = 0;
			decimal InVAumsatzJahrErmSteuer = 0;
			decimal InVAumsatzJahrRegSteuer = 0;
			decimal InVAStuerLieferungErg = 0;
			decimal InVAStuerLieferungReg = 0;
			decimal InVAStuerGesamtErg = 0;
			decimal InVAStuerGesamtReg = 0;
			decimal InVAStuerGesamt = 0;
			decimal InVAKz83Betrag = 0;
			decimal InVAStuerLieferungNicPru = 0;
			decimal InVAStuerImpoNicPrua = 0;
			decimal InVAStuerGeSuNicPru = 0;
			decimal InVAStuerLieferungZuReg = 0;

            // Für vorherigen Saldo
            int kennzahlVorherigerSaldo = 0;
            int ustzeileVorherigerSaldo = 0;
			int ustspalteVorherigerSaldo = 0;
			int optionsVorherigerSaldo = 0;

			decimal summ = 0;
			decimal betrag = 0;

			decimal bvorherigerSaldo = 0;

			// The previous balance comes from the FiBu parameters when ExistierenKeineUStVAs
			// reports none; otherwise it comes from the previous period's return. The two
			// conditions exclude each other, so at most one of them adds to the 0 start value.
			bool keineUStVAs = this.fibuParameter.ExistierenKeineUStVAs(1);
			if (fibuParameter.Vorsteuervortrag && keineUStVAs)
			{
				//Es gibt noch keine UStVA vom Typ Umsatzsteuer im System.
				//Dann kann man das Vorjahr auch nicht mehr ermitteln.
				//Daher den eingetragenen Betrag nehmen.
				bvorherigerSaldo = fibuParameter.VorsteuervortragBetrag;
			}

			if (fibuParameter.Vorsteuervortrag && !keineUStVAs)
			{
				int vormonat = Periode - 1;
				int vorjahr = Jahr;

				// The first period of a year wraps to the last period of the previous year for its
				// interval; for example a monthly return for period 1 of 2015 looks up period 12
				// of 2014.
				if (vormonat <= 0) // kann dann nur noch bei == 0 sein
				{
					if (Intervall == Abrechnungsintervall.Jährliche)
						vormonat = 1;
					else if (Intervall == Abrechnungsintervall.Monatliche)
						vormonat = 12;
					else if (Intervall == Abrechnungsintervall.Viermonatlich)
						vormonat = 3;
					else if (Intervall == Abrechnungsintervall.Vierteljährliche)
						vormonat = 4;
					else if (Intervall == Abrechnungsintervall.Zweimonatlich)
						vormonat = 6;

					vorjahr--; // z.B. 15.Dez. => -1 => Jahr 2014
				}

				// Only the newest Umsatzsteuer return for that period and year, the one with the
				// highest ustvaid, is taken.
				string abfrage = "SELECT fpVorsteuervortrag FROM ustva WHERE Periode = " + vormonat.ToString()
					+ " AND jahr = " + vorjahr.ToString() + " AND " +
					" eSteuerart = " + UStVoranmeldungSteuerart.Umsatzsteuer.ID +
					" ORDER BY ustvaid DESC LIMIT 1";

				var vorsteuervortrag = dbConn.getSingleColumn(abfrage);
				if (vorsteuervortrag != null && vorsteuervortrag.Count > 0)
				{
					bvorherigerSaldo += Convert.ToDecimal(vorsteuervortrag[0]);
				}
			}

			dtUStVASum.First();
			while (!dtUStVASum.EOF)
			{
				int ustzeile = dtUStVASum.GetInt32("ustzeile");
				int ustspalte = dtUStVASum.GetInt32("ustspalte");
				int nummerkennnzahl = dtUStVASum.GetInt32("kennzahl");

				if (ustspalte == 1)
				{
					summ = !dtUStVASum.IsDBNull("Summ") ? dtUStVASum.GetDecimal("Summ") : 0;
					// For these Kennzahlen the sign is dropped; other column 1 cells keep it.
					if (nummerkennnzahl >= 43 && nummerkennnzahl <= 56 || nummerkennnzahl == 83 || (nummerkennnzahl >= 27 && nummerkennnzahl <= 42))
					{
						summ = Math.Abs(summ);
					}

					DataColumn dcVANummerWhole = null;
					if (!table.Columns.Contains("v" + ustzeile.ToString() + "x"))
					{
						dcVANummerWhole = table.Columns.Add("v" + ustzeile.ToString() + "x", typeof(decimal));
					}
					else
					{
						dcVANummerWhole = table.Columns["v" + ustzeile.ToString() + "x"];
					}

					bool vorhanden = false;


					foreach (UStVoranmeldungpositionen p in UstVAListPos)
					{
						if (p.UStZeile == ustzeile && p.UStSpalte == ustspalte)
						{
							p.Betrag += summ;
							betrag = p.Betrag;
							vorhanden = true;
							break;
						}
					}

					if (!vorhanden)
					{
						UstVAListPos.Add(new UStVoranmeldungpositionen(ID, ustzeile, ustspalte, summ, dtUStVASum.GetInt32("kennzahl"), dtUStVASum.GetInt32("options")));
						betrag = summ;
					}

					drUStVAValues[dcVANummerWhole] = Math.Truncate(betrag);

					#region Umsatzsteuervoranmeldung gesammelt
					// Kennzahlen 27 to 39 are summed into KZ40, and Kennzahl 41 then sets KZ42 to
					// that sum minus its own amount. KZ54 and KZ56 are built the same way from 43
					// to 53 and 55.
					if (nummerkennnzahl == 27 || nummerkennnzahl == 28 || nummerkennnzahl == 29 || nummerkennnzahl == 30 || nummerkennnzahl == 31
						|| nummerkennnzahl == 32 || nummerkennnzahl == 33 || nummerkennnzahl == 34 || nummerkennnzahl == 35 || nummerkennnzahl == 36
						|| nummerkennnzahl == 37 || nummerkennnzahl == 38 || nummerkennnzahl == 39)
					{
						InVAOsttofange += betrag;
					}
					else if (nummerkennnzahl == 41)
					{
						InVADSttofange = InVAOsttofange - betrag;
					}
					else if (nummerkennnzahl == 43
							|| nummerkennnzahl == 44 || nummerkennnzahl == 45 || nummerkennnzahl == 46
							|| nummerkennnzahl == 47 || nummerkennnzahl == 48 || nummerkennnzahl == 49
							|| nummerkennnzahl == 50 || nummerkennnzahl == 51 || nummerkennnzahl == 52
							|| nummerkennnzahl == 53)
					{
						InVAumsatzJahrErmSteuer += betrag;
					}
					else if (nummerkennnzahl == 55)
					{
						InVAumsatzJahrRegSteuer = InVAumsatzJahrErmSteuer - betrag;
					}
					else if (nummerkennnzahl == 57 || nummerkennnzahl == 58
							|| nummerkennnzahl == 59 || nummerkennnzahl == 60)
					{
						// Kennzahlen 57 to 60 in column 1 and 61 to 64 in column 2 both feed KZ65.
						InVAStuerLieferungErg += betrag;
					}
					#endregion
				}
				else if (ustspalte == 2)
				{
                    #region nummerkennnzahl == 82
                    // Kennzahl 82 trägt den Vorsaldo: Bei neuer Berechnung wird der Buchungsbetrag auf den
                    // Vorsaldo addiert, beim Laden enthält der gespeicherte Betrag ihn bereits; der
                    // Gesamtwert wird ausgegeben. Es wird hier keine Position angelegt,
                    // das geschieht nach der Schleife.
                    if (nummerkennnzahl == 82)
					{
						summ = !dtUStVASum.IsDBNull("Summ") ? dtUStVASum.GetDecimal("Summ") : 0;
                        // The sum is rounded to three decimals and then cut to whole units.
                        summ = FMath.Round(summ, 3);
                        decimal LaufSumm = Math.Truncate(summ);

						DataColumn dcVANummerWholemehrwert = null;
						if (!table.Columns.Contains("v" + ustzeile.ToString() + "y"))
						{
                            dcVANummerWholemehrwert = table.Columns.Add("v" + ustzeile.ToString() + "y", typeof(decimal));
						}
						else
						{
							dcVANummerWholemehrwert = table.Columns["v" + ustzeile.ToString() + "y"];
						}

						bool vorhanden = false;
						foreach (UStVoranmeldungpositionen p in UstVAListPos)
						{
							if (p.UStZeile == ustzeile && p.UStSpalte == ustspalte)
							{
								p.Betrag += LaufSumm;
								betrag = p.Betrag;
								vorhanden = true;
								break;
							}
						}

						if (!vorhanden)
						{
							betrag = LaufSumm;
						}

						// When loading, the stored KZ82 amount already contains the previous
						// balance and replaces it; when creating, the posted amount is added to
						// the balance found above.
						if (isReport)
							bvorherigerSaldo = betrag;
						else
							bvorherigerSaldo += betrag;
						kennzahlVorherigerSaldo = nummerkennnzahl;
						ustzeileVorherigerSaldo = ustzeile;
						ustspalteVorherigerSaldo = ustspalte;
						optionsVorherigerSaldo = dtUStVASum.GetInt32("options");

						drUStVAValues[dcVANummerWholemehrwert] = bvorherigerSaldo;
					}
					#endregion
					else
					{
						#region nummerkennnzahl
						summ = !dtUStVASum.IsDBNull("Summ") ? dtUStVASum.GetDecimal("Summ") : 0;
                        summ = FMath.Round(summ, 3);
					

						// The sign is dropped for these Kennzahlen before the amount is cut to
						// whole units.
						if (nummerkennnzahl >= 43 && nummerkennnzahl <= 56 || nummerkennnzahl == 83 || (nummerkennnzahl >= 61 && nummerkennnzahl <= 74))
						{
							summ = Math.Abs(summ);
						}

						DataColumn dcVANummerWhole = null;
						if (!table.Columns.Contains("v" + ustzeile.ToString() + "y"))
						{
							dcVANummerWhole = table.Columns.Add("v" + ustzeile.ToString() + "y", typeof(decimal));
						}
						else
						{
							dcVANummerWhole = table.Columns["v" + ustzeile.ToString() + "y"];
						}
						decimal dsumm = Math.Truncate(summ);
						bool vorhanden = false;
						foreach (UStVoranmeldungpositionen p in UstVAListPos)
						{
							if (p.UStZeile == ustzeile && p.UStSpalte == ustspalte)
							{
								p.Betrag += dsumm;
								betrag = p.Betrag;
								vorhanden = true;
								break;
							}
						}

						if (!vorhanden)
						{
							UstVAListPos.Add(new UStVoranmeldungpositionen(ID, ustzeile, ustspalte, dsumm
								, dtUStVASum.GetInt32("kennzahl"), dtUStVASum.GetInt32("options")));
							betrag = dsumm;
						}

						drUStVAValues[dcVANummerWhole] = betrag;

						// The column 2 groups are summed: 61 to 64 into KZ65, 66 to 74 into KZ75,
						// and 76 and 77 into KZ79.
						if (nummerkennnzahl == 61 || nummerkennnzahl == 62
							|| nummerkennnzahl == 63 || nummerkennnzahl == 64)
						{
							InVAStuerLieferungErg += betrag;
						}
						else if (nummerkennnzahl == 66 || nummerkennnzahl == 67
							|| nummerkennnzahl == 68 || nummerkennnzahl == 69
							|| nummerkennnzahl == 70 || nummerkennnzahl == 71
							|| nummerkennnzahl == 72 || nummerkennnzahl == 73
							|| nummerkennnzahl == 74)
						{
							InVAStuerLieferungReg += betrag;
						}
						else if (nummerkennnzahl == 76 || nummerkennnzahl == 77)
						{
							InVAStuerGesamtErg += betrag;
						}
						else if (nummerkennnzahl == 78)
						{
							// Kennzahl 78 finishes KZ79 as KZ79 plus KZ75 minus its own amount,
							// and sets either KZ80 or KZ81 to the positive difference to KZ65. For
							// example KZ65 = 1000, KZ79 = 300, KZ75 = 200 and an amount of 100
							// give KZ79 = 400 and KZ80 = 600.
							InVAStuerGesamtErg += InVAStuerLieferungReg;
							InVAStuerGesamtErg -= betrag;
							if (InVAStuerLieferungErg - InVAStuerGesamtErg > 0)
							{
								InVAStuerGesamtReg = InVAStuerLieferungErg - InVAStuerGesamtErg;
							}
							if (InVAStuerGesamtErg - InVAStuerLieferungErg > 0)
							{
								InVAStuerGesamt = InVAStuerGesamtErg - InVAStuerLieferungErg;
							}
						}
						else if (nummerkennnzahl == 83)
						{
							// KZ84 is KZ80 minus KZ81, the previous balance and the KZ83 amount,
							// set only when positive; with the example above, a balance of 50 and
							// 20 gives 530.
							if (InVAStuerGesamtReg - InVAStuerGesamt - bvorherigerSaldo - betrag > 0)
							{
								InVAStuerLieferungNicPru = InVAStuerGesamtReg - InVAStuerGesamt
									- bvorherigerSaldo - betrag;
							}
							InVAKz83Betrag = betrag;
						}
						else if (nummerkennnzahl == 85)
						{
							// KZ86 and KZ87 take the positive side of the same balance with the
							// Kennzahl 85 amount added; continuing the example, 10 gives KZ86 =
							// 540 and KZ87 stays 0.
							if (InVAStuerGesamtReg - InVAStuerGesamt - bvorherigerSaldo - InVAKz83Betrag + betrag > 0)
							{
								InVAStuerImpoNicPrua = InVAStuerGesamtReg - InVAStuerGesamt
									- bvorherigerSaldo - InVAKz83Betrag
									+ betrag;
							}
							if (InVAStuerGesamt + bvorherigerSaldo + InVAKz83Betrag
								- InVAStuerGesamtReg - betrag > 0)
							{
								InVAStuerGeSuNicPru = InVAStuerGesamt + bvorherigerSaldo + InVAKz83Betrag
									- InVAStuerGesamtReg - betrag;
							}
						}
						else if (nummerkennnzahl == 88)
						{
							// KZ91 is KZ87 minus the Kennzahl 88 amount and can become negative.
							InVAStuerLieferungZuReg = InVAStuerGeSuNicPru - betrag;
						}
						#endregion
					}
				}

				dtUStVASum.Next();
			}

			// The balance position is added once after the loop, at the line, column, Kennzahl and
			// options of the last KZ82 row; with no such row all four are 0.
			UstVAListPos.Add(new UStVoranmeldungpositionen(ID, ustzeileVorherigerSaldo, ustspalteVorherigerSaldo, bvorherigerSaldo, kennzahlVorherigerSaldo, optionsVorherigerSaldo));

			// The payable amount is KZ86 plus KZ87; at most one of them is positive, so in the
			// example it is 540.
			uStZahllast = InVAStuerImpoNicPrua + InVAStuerGeSuNicPru;

			dcParamsJahr = table.Columns.Add("Year", typeof(int));
			dcParamsPeriode = table.Columns.Add("Period", typeof(int));
			dcParamsSteuernummer = table.Columns.Add("TaxNumber", typeof(string));
			dcParamsAdrUnternehmenName1 = table.Columns.Add("AdrCompanyName1", typeof(string));
			dcParamsAdrUnternehmenName2 = table.Columns.Add("AdrCompanyName2", typeof(string));
			dcParamsTyp = table.Columns.Add("Type", typeof(int));
			dcParamsBerichtigung = table.Columns.Add("Correction", typeof(int));
			dcParamsBuFaNr = table.Columns.Add("BUFANr", typeof(int));

			var KZ40Steuerobl = table.Columns.Add("KZ40", typeof(decimal));
			var KZ42Steuerobl = table.Columns.Add("KZ42", typeof(decimal));
			var KZ54Steuerobl = table.Columns.Add("KZ54", typeof(decimal));
			var KZ56Steuerobl = table.Columns.Add("KZ56", typeof(decimal));
			var KZ65Steuerobl = table.Columns.Add("KZ65", typeof(decimal));
			var KZ75Steuerobl = table.Columns.Add("KZ75", typeof(decimal));
			var KZ79Steuerobl = table.Columns.Add("KZ79", typeof(decimal));
			var KZ80Steuerobl = table.Columns.Add("KZ80", typeof(decimal));
			var KZ81Steuerobl = table.Columns.Add("KZ81", typeof(decimal));
			var KZ84Steuerobl = table.Columns.Add("KZ84", typeof(decimal));
			var KZ86Steuerobl = table.Columns.Add("KZ86", typeof(decimal));
			var KZ87Steuerobl = table.Columns.Add("KZ87", typeof(decimal));
			var VersteurobKZ91 = table.Columns.Add("KZ91", typeof(decimal));

			drUStVAValues[dcParamsJahr] = Jahr;
			drUStVAValues[dcParamsPeriode] = "0" + periode.ToString();
			drUStVAValues[dcParamsSteuernummer] = user.Mandant.UST_ID_OhneSonderzeichen;
			drUStVAValues[dcParamsAdrUnternehmenName1] = user.Mandant.Firma1;
			drUStVAValues[dcParamsAdrUnternehmenName2] = user.Mandant.Firma2;
			drUStVAValues[dcParamsTyp] = (int)intervall;
			drUStVAValues[dcParamsBerichtigung] = Berichtigungsart.ID;
			drUStVAValues[dcParamsBuFaNr] = user.Mandant.BUFA_Nr;

			drUStVAValues[KZ40Steuerobl] = InVAOsttofange;
			drUStVAValues[KZ42Steuerobl] = InVADSttofange;
			drUStVAValues[KZ54Steuerobl] = InVAumsatzJahrErmSteuer;
			drUStVAValues[KZ56Steuerobl] = InVAumsatzJahrRegSteuer;
			drUStVAValues[KZ65Steuerobl] = InVAStuerLieferungErg;
			drUStVAValues[KZ75Steuerobl] = InVAStuerLieferungReg;
			drUStVAValues[KZ79Steuerobl] = InVAStuerGesamtErg;
			drUStVAValues[KZ80Steuerobl] = InVAStuerGesamtReg;
			drUStVAValues[KZ81Steuerobl] = InVAStuerGesamt;
			drUStVAValues[KZ84Steuerobl] = InVAStuerLieferungNicPru;
			drUStVAValues[KZ86Steuerobl] = InVAStuerImpoNicPrua;
			drUStVAValues[KZ87Steuerobl] = InVAStuerGeSuNicPru;
			drUStVAValues[VersteurobKZ91] = InVAStuerLieferungZuReg;

			table.Rows.Add(drUStVAValues);
			dataSet.Tables.Add(table);
			gesamtbetragKalkuliert = true;

			// KZ91 is carried forward as Vorsteuervortrag only when the FiBu parameter option is
			// on; Save stores it, and the next period's return reads it.
			if (fibuParameter.Vorsteuervortrag)
			{
				this.Vorsteuervortrag = InVAStuerLieferungZuReg;
			}
		}

		/// <summary>
		/// UStVA ist noch nicht abgeschickt worden und vollständig → löschen
		/// die original UStVA aus der Datenbank löschen
		/// </summary>
		public void Reject()
		{
			// isNew is cleared before Delete, so a second Reject does not try to delete the header
			// again.
			if (isNew)
			{
				isNew = false;
				Delete();
			}

			modified = false;
		}

		/// <summary>
		/// Speichert die UStVA.
		/// </summary>
		public void Save()
		{
			#region UStVA UPDATE
			// The header is updated in full from the current property values; reading UStZahllast
			// throws if no initializer has completed.
			dbConn.UpdateValues("ustva", "UStVAID=" + uStVAID.ToString(),
			                    new Parameter("fpUStZahllast", UStZahllast),
			                    new Parameter("fpAnrechnung", Anrechnung), 
			                    new Parameter("fpVorsteuervortrag", Vorsteuervortrag),
			                    new Parameter("dateDatum", DatumUStVAAbschluss),
			                    new Parameter("dateGesendet", DatumUStVAGesendet),
			                    new Parameter("periode", periode),
			                    new Parameter("Jahr", Jahr),
			                    new Parameter("eSteuerart", Art),
			                    new Parameter("eTyp", Intervall),
			                    new Parameter("bBerichtigt", Berichtigungsart.ID),
			                    new Parameter("bWiderrufEinzugerm", Widerruf),
			                    new Parameter("bVerrechngErstattgsbetrag", Verrechnung),
			                    new Parameter("bGemeldet", Gemeldet),
			                    new Parameter("bBerichtigteGemeldet", BerichtigteGemeldet),
			                    new Parameter("bBelegeEingereicht", BelegeEingereicht),
			                    new Parameter("eSKR", this.skr.ID));
			#endregion

			#region UstVAPositionen Insert
			
			// Positions are only inserted; rows already stored for this UStVAID stay unless
			// UstVAListPosLöschen ran before.
			foreach (UStVoranmeldungpositionen Pos in UstVAListPos)
			{
				dbConn.InsertValues_ID("ustvapositionen"
					, new Parameter("UStVAID", uStVAID)
					, new Parameter("fpBetrag", Pos.Betrag)
					, new Parameter("Kennzahl", Pos.Kennzahl)
					, new Parameter("UStZeile", Pos.UStZeile)
					, new Parameter("UStSpalte", Pos.UStSpalte));
			}
			#endregion

			modified = false;
			isNew = false;
		}

		public void SetModified()
		{
			modified = true;
		}

		public void UstVAListPosLöschen()
		{
			// Removes all stored positions of this return, so a following Save can insert a fresh
			// set.
			dbConn.nonquery("DELETE FROM ustvapositionen WHERE UStVAID=" + uStVAID.ToString());
		}

		public static string Monatsliste(Abrechnungsintervall Intervall, int Periode)
		{
			string monatsString = "";

			// Two-monthly periods 1 to 6 map to consecutive month pairs, for example period 4
			// gives "7,8"; any other period gives "11,12".
			if (Intervall == Abrechnungsintervall.Zweimonatlich)
			{
				if (Periode == 1)
				{
					monatsString += "1,2";
				}
				else if (Periode == 2)
				{
					monatsString = "3,4";
				}
				else if (Periode == 3)
				{
					monatsString = "5,6";
				}
				else if (Periode == 4)
				{
					monatsString += "7,8";
				}
				else if (Periode == 5)
				{
					monatsString = "9,10";
				}
				else if (Periode == 6)
				{
					monatsString = "11,12";
				}
				else { monatsString = "11,12"; }
			}
			else if (Intervall == Abrechnungsintervall.Viermonatlich)
			{
				// Four-monthly periods 1 to 3 map to thirds of the year, for example period 2
				// gives "5,6,7,8"; any other period gives "9,10,11,12". Other intervals return an
				// empty string.
				if (Periode == 1)
				{
					monatsString += "1,2,3,4";
				}
				else if (Periode == 2)
				{
					monatsString = "5,6,7,8";
				}
				else if (Periode == 3)
				{
					monatsString = "9,10,11,12";
				}
				else { monatsString = "9,10,11,12"; }
			}

			return monatsString;
		}
		#endregion
		/// <summary>
		/// Clears the shared log and reports success; each initializer calls it with the query
		/// result before reading any rows.
		/// </summary>
		public static bool UStVerprobung(ZephirDataTable ZDT)
		{
			VerprobungsLog = "";
			return true;
		}

		/// <summary>
		/// The log is static, so every instance shares it, and each call to UStVerprobung resets
		/// it.
		/// </summary>
		public static string VerprobungsLog = "";
     }
}
