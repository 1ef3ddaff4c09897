/*
 * Exports the records selected by a caller's SQL query as semicolon-free CSV text files, together
 * with a DTD and an index.xml that describe them for a tax-audit data export. GDPdUExport first
 * loads any existing index when asked, then copies the distinct record ids into the temporary
 * table tempidtable. It then hands off to one of two exporters, which join that table against the
 * business tables and page through the result with LIMIT. Each row is filled into the table
 * object's Row* properties and its Row text is written to the file. The fields dateFormat and
 * lastFileName are shared state: the first is read by GetDatum while rows are written, and the
 * second names the file in the write-access error message. The temporary table must exist before
 * either exporter runs, and it is dropped again in the finally block.
 */
using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using System.Globalization;

using DatabaseLibrary;

using FiBuModul.Base;
using FiBuModul.Sachkonto;
using FiBuModul.Steuerschlüssel;
using FiBuModul.Kostenstelle;

using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WindowsControlLibrary.Belege;
using DatabaseLibrary.JSON;

namespace WaWi.Berichtsgenerator {
	internal class GDPdUExporter {
		/// <summary>
		/// Status codes returned by the two exporters; GDPdUExport turns them into the result
		/// strings listed in its own comment.
		/// </summary>
		public const int ALLESOK = 0, ABBRUCH = 1, KEINEDS = 2;
		/// <summary>
		/// Values for dateFormat; GetDatum writes ISO order only for YYYYMMDD, and any other value
		/// gives dd.MM.yyyy.
		/// </summary>
		public const int YYYYMMDD = 0, DDMMYYYY = 1;
		/// <summary>
		/// German culture for numeric text, so decimals use a comma and thousands a dot, e.g.
		/// 1234.5 with "n2" becomes "1.234,50".
		/// </summary>
		private CultureInfo info = new CultureInfo("de-DE");
		private int dateFormat = DDMMYYYY;
		/// <summary>
		/// Set before each file is written, so the UnauthorizedAccessException message can name the
		/// file that failed.
		/// </summary>
		private string lastFileName = "";

		/// <summary>
		/// Pfad is joined directly with file names (Pfad + name), so it needs a trailing directory
		/// separator. OriginalQuery and IDfield are spliced into SQL text as they are. Callers tell
		/// the outcomes apart only by the returned string.
		/// </summary>
		public string GDPdUExport(string Pfad, string OriginalQuery, string IDfield, int DateFormat, GDPdUTyp Typ, string Version, string Firma, string Adresse, string Beschreibung, string ProgressMsg, bool BeiKonfliktFragen, ZephirDate DatumVon, ZephirDate DatumBis) {
			// ALLESOK:  Rückgabe = ""
			// ABBRUCH:  Rückgabe = " "
			// KEINEDS:  Rückgabe = "  "
			// sonst:    Rückgabe = Fehlertext
			int Stat = KEINEDS;

			// Kept in a field because GetDatum reads it for every date column while rows are
			// written.
			dateFormat = DateFormat;

			GDPdUTabelle[] Tabs = null;
			// The existing index is read only when asking is enabled; otherwise Tabs stays null,
			// index.xml is rebuilt from the new tables alone, and EindeutigerDateiname never
			// renames anything.
			if (BeiKonfliktFragen) {
				Tabs = GDPdUXML.LadeXml("index.xml", Pfad);
				if (Tabs != null && Tabs.Length > 0) {
					DialogResult Dr = MessageBox.Show(
						WindowsControlLibrary.Base.ZephirBaseForm4.MainWindow,
						Sprachtools.Translate("Im Verzeichnis '{0}' existiert bereits ein GoBD-Export." + "\r\n" + 
						                      "Möchten Sie diesen überschreiben? (Wählen Sie Nein zum Anfügen)", Pfad),
						Sprachtools.Translate("GoBD-Export"),
						MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
					// Yes discards the loaded tables so the index is rewritten; No keeps them so
					// the new tables are appended, with clashing file names renamed.
					if (Dr == DialogResult.Yes)
						Tabs = null;
					if (Dr == DialogResult.Cancel)
						return " ";
				}
			}

			// Dropping first means a table left over on the same connection cannot make the
			// following CREATE fail.
			User.Current.Datenbankverbindung.nonquery("DROP TEMPORARY TABLE IF EXISTS tempidtable");
			User.Current.Datenbankverbindung.nonquery("CREATE TEMPORARY TABLE tempidtable (tempid int not null)");
			// DISTINCT puts each id in once, so the exporters' joins on tempid do not repeat rows
			// for duplicated ids.
			User.Current.Datenbankverbindung.nonquery("INSERT INTO tempidtable SELECT DISTINCT " + IDfield + " FROM (" + OriginalQuery + ") AS temptab");

			TimeProgress ProgressBar = null;
			// An empty message means no dialog, and the exporters then never see a cancel request.
			if (ProgressMsg != "") {
				ProgressBar = new TimeProgress(true, true, false);
				ProgressBar.SetDescription(ProgressMsg);
				ProgressBar.SetDetailDescription(" ");
				ProgressBar.SetRange(0, 100);
			}
			try {
				if (ProgressBar != null)
					ProgressBar.Show();

				// Only the first table of Typ.Tabellen is passed to an exporter, and its URL is
				// made unique first because the exporter writes to that URL. Any other Typ.Typ
				// leaves Stat at KEINEDS.
				if (Typ.Typ == GDPdUTyp.BELEGPOSITIONEN) {
					EindeutigerDateiname((GDPdUTabelleBelegpositionen) Typ.Tabellen[0], Tabs);
					Stat = GDPdUExportBelegpositionen((GDPdUTabelleBelegpositionen) Typ.Tabellen[0], ProgressBar, Pfad);
				} else if (Typ.Typ == GDPdUTyp.BUCHUNGEN) {
					EindeutigerDateiname((GDPdUTabelleBuchungen) Typ.Tabellen[0], Tabs);
					Stat = GDPdUExportBuchungen((GDPdUTabelleBuchungen) Typ.Tabellen[0], ProgressBar, Pfad);
				}
				// The DTD and index are written for both ALLESOK and ABBRUCH, so a cancelled
				// export still gets an index listing its partial file.
				if (Stat != KEINEDS) {
					lastFileName = "GoBD-01-08-2002.dtd";
					GDPdUXML.WriteDTD(lastFileName, Pfad);
					lastFileName = "index.xml";
					// Tabs is null here when overwriting or when not asked, so only Typ.Tabellen
					// then reach the index.
					Tabs = GDPdUTabelle.Concat(Tabs, Typ.Tabellen);
					GDPdUXML.WriteXml(GDPdUXML.ErzeugeXml(Version, Firma, Adresse, Beschreibung, Tabs, DatumVon, DatumBis), lastFileName, Pfad);
				}
			} catch (Exception Ex) {
				// DirectoryNotFoundException and PathTooLongException both derive from
				// IOException, so the directory check has to come before the general IOException
				// branch to keep its own message.
				if (Ex is System.UnauthorizedAccessException)
					return Sprachtools.Translate("'{0}' - Schreibzugriff nicht möglich.", lastFileName);
				else if (Ex is System.ArgumentException)
					return Sprachtools.Translate("Pfad ist leer oder enthält Namen eines Systemgerätes.");
				else if (Ex is System.IO.DirectoryNotFoundException)
					return Sprachtools.Translate("Das Zielverzeichnis '{0}' wurde nicht gefunden.", Pfad);
				else if ((Ex is System.IO.IOException) || (Ex is System.IO.PathTooLongException))
					return Sprachtools.Translate("Pfad '{0}' ist ungültig", Pfad);
				else
					return Ex.Message;
			} finally {
				// Runs on error returns as well, so the dialog closes and the temporary table is
				// removed in every case.
				if (ProgressBar != null)
					ProgressBar.Close();
				User.Current.Datenbankverbindung.nonquery("DROP TEMPORARY TABLE IF EXISTS tempidtable");
			}
			if (Stat == KEINEDS)
				return "  ";
			if (Stat == ABBRUCH)
				return " ";
			return "";
		}

		/// <summary>
		/// Writes purchase document positions from two sources. Query reads order positions
		/// attached directly to the document, and Query2 reads positions from
		/// einkaufartikelpositionen that are linked back to order positions. Both sources skip
		/// positions whose steuerschluesselid is not above zero. All pages of Query are written
		/// first, then all pages of Query2.
		/// </summary>
		private int GDPdUExportBelegpositionen(GDPdUTabelleBelegpositionen Zeile, TimeProgress ProgressDlg, string Pfad) {
			bool Freeze = false;
			lastFileName = Zeile.URL;
			StreamWriter Writer = null;

			try {
				const int RecordsPerLoop = 1500;
				string Query = "SELECT DISTINCT b.belegid,p.bestellungartikelpositionenid AS id,b.belegtyp,b.belegnummer,b.bbezahlt,b.bverbucht,b.ebruttonetto,p.aartikelnummer,p.abelegpositionsnummer,p.abez1,p.abez2,p.fpMenge,IFNULL(ELT(p.eEinheitModus,eh.aEinheitenzeichen,eh.aBez,eh.aBezeichnungMZ),eh.aEinheitenzeichen) AS aEkEinheit,p.fpGesamtpreis,p.steuerschluesselid,p.kostenkontoID,p.kostenstelleID,p.kostentraegerID,p.fpeinzelpreis,p.fprabatt,p.datelieferfrist,k.afirm1,an.apostfach,an.aplz,an.aort,an.astrasse,land.alandname,b.dateausgang,TRIM(CONCAT(aVName,' ',aName)) AS Bearbeiter FROM einkaufbeleg b JOIN tempidtable tidt1 ON tidt1.tempid=b.belegID LEFT JOIN USER u ON b.BearbeiterID = u.UserID JOIN bestellungartikelpositionen p ON p.bestellungid=b.belegID AND p.steuerschluesselid > 0 JOIN einkauffaktor ek ON ek.EkFaktorID=p.EkFaktorID JOIN ppseinheit eh ON eh.EinheitID=ek.EkEinheitID JOIN bestellunglieferanschriften la ON la.bestellunglieferanschriftenid=p.lieferanschriftid JOIN anschrift an ON an.anschriftid=la.anschriftid JOIN land land ON land.landid=an.landid JOIN kunden k ON k.kundenid=b.geschaeftspartnerid ";
				string Query2 = "SELECT DISTINCT b.belegid,e.einkaufartikelpositionenid AS id,b.belegtyp,b.belegnummer,b.bbezahlt,b.bverbucht,b.ebruttonetto,p.aartikelnummer,p.abelegpositionsnummer,p.abez1,p.abez2,e.fpMenge,IFNULL(ELT(p.eEinheitModus,eh.aEinheitenzeichen,eh.aBez,eh.aBezeichnungMZ),eh.aEinheitenzeichen) AS aEkEinheit,e.fpGesamtpreis,p.steuerschluesselid,p.kostenkontoID,p.kostenstelleID,p.kostentraegerID,e.fpeinzelpreis,e.fprabatt,p.datelieferfrist,k.afirm1,an.apostfach,an.aplz,an.aort,an.astrasse,land.alandname,b.dateausgang,TRIM(CONCAT(aVName,' ',aName)) AS Bearbeiter FROM einkaufbeleg b JOIN tempidtable tidt2 ON tidt2.tempid=b.belegID LEFT JOIN USER u ON b.BearbeiterID = u.UserID JOIN einkaufartikelpositionen e ON e.belegID=b.belegID JOIN bestellungartikelpositionen p ON e.bestellungartikelpositionenid=p.bestellungartikelpositionenid AND p.steuerschluesselid > 0 JOIN einkauffaktor ek ON ek.EkFaktorID=p.EkFaktorID JOIN ppseinheit eh ON eh.EinheitID=ek.EkEinheitID JOIN bestellunglieferanschriften la ON la.bestellunglieferanschriftenid=p.lieferanschriftid JOIN anschrift an ON an.anschriftid=la.anschriftid JOIN land land ON land.landid=an.landid JOIN kunden k ON k.kundenid=b.geschaeftspartnerid ";
				int Offset = 0, cnt;
				bool BearbeitungHBeleg = true;
				// ProgMax is the number of rows per progress step, so that about 100 steps fill
				// the 0–100 range. For example, 12,000 plus 3,000 rows give 1 + 120 + 30 = 151
				// rows per step.
				int ProgCount = 0, ProgMax = 1;
				int cntAll = 0;

				using (IDataReaderEx DR = User.Current.Datenbankverbindung.getResultReaderEx("SELECT COUNT(*) AS CNT FROM (" + Query + ") AS temptab")) {
					if (DR.Read()) {
						ProgMax += DR.GetInt32("CNT") / 100;
						cntAll += DR.GetInt32("CNT");
					}
				}
				using (IDataReaderEx DR = User.Current.Datenbankverbindung.getResultReaderEx("SELECT COUNT(*) AS CNT FROM (" + Query2 + ") AS temptab")) {
					if (DR.Read()) {
						ProgMax += DR.GetInt32("CNT") / 100;
						cntAll += DR.GetInt32("CNT");
					}
				}
				// With no rows, no file is created, and GDPdUExport then writes neither the DTD
				// nor the index.
				if (cntAll == 0)
					return KEINEDS;

				// Overwrites any existing file and uses the system's default code page.
				Writer = new StreamWriter(Pfad + lastFileName, false, System.Text.Encoding.Default);
				Writer.AutoFlush = false;
				Writer.WriteLine(Zeile.Header);
				// Price decimals follow the setup but are capped at 2: a setting of 4 gives "n2",
				// and a setting of 0 gives "n0".
				string Format = "n" + Math.Min(2, ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS).ToString();

				// Caches keyed by id for this run, so each tax key, ledger account and cost object
				// is loaded once.
				Hashtable steuerschluessel = new Hashtable();
				Hashtable sachkonten = new Hashtable();
				Hashtable kostenstellen = new Hashtable();
				ISOcode iso = User.Current.ISO639_2B;
				do {
					string MyQuery = BearbeitungHBeleg ? Query : Query2;
					MyQuery += "ORDER BY belegtyp, belegnummer, id LIMIT " + Offset.ToString() + "," + RecordsPerLoop.ToString();
					cnt = 0;
					using (IDataReaderEx DR = User.Current.Datenbankverbindung.getResultReaderEx(MyQuery)) {
						while (DR.Read()) {
							cnt++;
							Zeile.ResetValues();

							// A missing key makes the Hashtable return null, so the cast gives
							// null and the object is loaded and cached.
							Steuerschlüssel steuerschlüssel = (Steuerschlüssel)steuerschluessel[DR.GetInt32("steuerschluesselid")];
							if (steuerschlüssel == null) {
								steuerschlüssel = new Steuerschlüssel(User.Current, DR.GetInt32("steuerschluesselid"));
								steuerschluessel.Add(steuerschlüssel.ID, steuerschlüssel);
							}

							decimal Faktor1;
							decimal Faktor2;

							// With flag 1 the stored prices are used as they are and tax is added
							// on top. Otherwise tax is taken out. At 19%, a total of 119 gives
							// Summe 119/1.19 = 100 and Steuer 19, and with flag 1 a total of 100
							// gives Summe 100 and Steuer 119 − 100 = 19.
							if (DR.GetInt16("ebruttonetto") == 1) {
								Faktor1 = 1.000m;
								Faktor2 = 1.000m + (steuerschlüssel.Steuersatz * 0.01m);
							} else {
								Faktor1 = 1.000m / (1.000m + (steuerschlüssel.Steuersatz * 0.01m));
								Faktor2 = 1.000m;
							}

							decimal Einzelpreis = DR.GetDecimal("fpEinzelpreis") * Faktor1;
							decimal Summe = DR.GetDecimal("fpGesamtpreis") * Faktor1;
							decimal Steuer = DR.GetDecimal("fpGesamtpreis") * Faktor2 - Summe;

							// Ids of zero or below are never loaded, so the account column keeps
							// its reset value.
							SachKonto SK = (SachKonto)sachkonten[DR.GetNullsafeInt("kostenkontoID")];
							if (SK == null && DR.GetNullsafeInt("kostenkontoID") > 0) {
								SK = new SachKonto(DR.GetNullsafeInt("kostenkontoID"));
								sachkonten.Add(SK.ID, SK);
							}
							if (SK != null)
								Zeile.RowKonto = SK.ToString();

							Kostenstelle KS = (Kostenstelle)kostenstellen[DR.GetNullsafeInt("kostenstelleID")];
							if (KS == null && DR.GetNullsafeInt("kostenstelleID") > 0) {
								KS = new Kostenstelle(User.Current, DR.GetNullsafeInt("kostenstelleID"));
								kostenstellen.Add(KS.ID, KS);
							}
							if (KS != null)
								Zeile.RowKostenstelle = KS.Nummer.ToString();

							// Cost carriers are also loaded as Kostenstelle and share the
							// kostenstellen cache, keyed by id.
							KS = (Kostenstelle)kostenstellen[DR.GetNullsafeInt("kostentraegerID")];
							if (KS == null && DR.GetNullsafeInt("kostentraegerID") > 0) {
								KS = new Kostenstelle(User.Current, DR.GetNullsafeInt("kostentraegerID"));
								kostenstellen.Add(KS.ID, KS);
							}
							if (KS != null)
								Zeile.RowKostenträger = KS.Nummer.ToString();

							// The H/F prefix marks which query a row came from, so positions from
							// the two sources with the same numeric id still get different RowIDs.
							Zeile.RowID = (BearbeitungHBeleg ? "H" : "F") + DR.GetInt32("id").ToString();
							Zeile.RowBearbeiter = DR.GetNullsafeString("Bearbeiter");
							Zeile.RowBelegTyp = BelegTypWrapper.GetWrapperBezeichner((WindowsControlLibrary.Belege.BelegTyp)DR.GetInt32("belegtyp"));
							Zeile.RowBelegnummer = DR.GetInt64("belegnummer").ToString();
							Zeile.RowBezahlt = (DR.GetInt32("bbezahlt") == 1 ? "J" : "N");
							Zeile.RowVerbucht =(DR.GetInt32("bverbucht") == 1 ? "J" : "N");
							Zeile.RowArtikelnummer = DR.GetString("aartikelnummer");
							Zeile.RowBezeichnung1 = DR.GetString("abez1");
							Zeile.RowBezeichnung2 = DR.GetString("abez2");
							Zeile.RowMenge = DR.GetDecimal("fpMenge").ToString(info);
							// The unit text is read as ZJson and resolved for the current user's
							// ISO language, then appended after the quantity.
							Zeile.RowMenge = Zeile.RowMenge + " " + new ZJson(iso, DR.GetString("aEkEinheit")).GetString();
							Zeile.RowEinzelpreis = Einzelpreis.ToString(Format, info);
							Zeile.RowGesamtpreis = Summe.ToString(Format, info);
							Zeile.RowAnteilSteuer = Steuer.ToString(Format, info);
							Zeile.RowSteuerschlüssel = steuerschlüssel.Bezeichnung;
							Zeile.RowRabatt = DR.GetDecimal("fprabatt").ToString(info) + " %";
							Zeile.RowGeschäftspartner = DR.GetNullsafeString("aFirm1");
							Zeile.RowLieferadresseStraße = DR.GetNullsafeString("astrasse");
							Zeile.RowLieferadresseLand = DR.GetNullsafeString("alandname");
							Zeile.RowLieferdatum = GetDatum(DR, "datelieferfrist");
							Zeile.RowBelegdatum = GetDatum(DR, "dateausgang");
							Zeile.RowMandant = User.Current.Mandant.Firma1;
							// "12345" and "Stadt" become "12345, Stadt"; if either part is empty,
							// no comma is added. A PO box is put in front afterwards.
							if (DR.GetNullsafeString("aplz") != "" && DR.GetNullsafeString("aort") != "")
								Zeile.RowLieferadresseOrt = DR.GetNullsafeString("aplz") + ", " + DR.GetNullsafeString("aort");
							else
								Zeile.RowLieferadresseOrt = DR.GetNullsafeString("aplz") + DR.GetNullsafeString("aort");
							if (DR.GetNullsafeString("apostfach") != "")
								Zeile.RowLieferadresseOrt = "Postfach " + DR.GetNullsafeString("apostfach") + ", " + Zeile.RowLieferadresseOrt;
							Writer.WriteLine(Zeile.Row);

							ProgCount++;
							if (ProgCount == ProgMax && ProgressDlg != null) {
								ProgCount = 0;
								try {
									ProgressDlg.Increment(1);
								} catch { }
								// The abort flag is checked only when a step is counted, so a
								// cancel takes effect up to ProgMax rows later, and the loop then
								// ends after the current page.
								if (ProgressDlg.IsAborting) {
									Freeze = true;
								}
							}
						}
					}

					// AutoFlush is off, so each page is flushed once here.
					Writer.Flush();
					Offset += RecordsPerLoop;
					// A short page means Query is used up. The loop switches to Query2 from offset
					// 0, and cnt is forced to the page size so the loop condition keeps going.
					if (cnt < RecordsPerLoop & BearbeitungHBeleg) {
						cnt = RecordsPerLoop;
						BearbeitungHBeleg = false;
						Offset = 0;
					}
				} while (cnt >= RecordsPerLoop && !Freeze);
			} catch (Exception e) {
				throw e;
			} finally {
				// Errors from Close are swallowed so they cannot replace an exception that is
				// already propagating.
				try {
					if (Writer != null)
						Writer.Close();
				} catch { }
			}
			// After a cancel, the rows already written stay in the file.
			if (!Freeze)
				return ALLESOK;
			return ABBRUCH;
		}

		/// <summary>
		/// Writes one row per selected booking entry. The sachkonto joins match only when the
		/// account kind is Sachkonto, and the personal-account and customer joins match only
		/// otherwise, so each side gets exactly one usable label source.
		/// </summary>
		private int GDPdUExportBuchungen(GDPdUTabelleBuchungen Zeile, TimeProgress ProgressDlg, string Pfad) {
			bool Freeze = false;
			lastFileName = Zeile.URL;
			StreamWriter Writer = null;

			try {
				const int RecordsPerLoop = 2000;
				string Query = "SELECT DISTINCT bv.buchungvorgangid,bv.aBelegNr1, b.Nummer, b.dateBelegDatum, w.aWaehrung, bv.eKontoArtKonto, bv.Konto, b.dateAktDatum, bv.eKontoArtGegenKonto, bv.GegenKonto, bv.fpUmsatzHaben, bv.fpUmsatzSoll, bv.aBuchungstext, s.fpSteuersatz, s.aBezeichnung AS aSteuerschluessel, bp.aBezeichnung AS aPeriode, bp.Jahr, bp.Monat, bp.Quartal, bp.eStatus AS eBPStatus, j.dateBeginn, j.dateEnde, bp.dateAbschluss, sk1.aBezeichnung AS Bez1, sk2.aBezeichnung AS Bez2, k1.aFirm1 AS Firma1, k2.aFirm1 AS Firma2, TRIM(CONCAT(u.aVName,' ',u.aName)) AS Bearbeiter, eb.belegtyp  FROM buchungsvorgang bv JOIN tempidtable tidt1 ON tidt1.tempid = bv.buchungvorgangID JOIN buchung b ON bv.BuchungID = b.BuchungID LEFT JOIN USER u ON b.BearbeiterID = u.UserID LEFT JOIN einkaufbeleg eb ON eb.BelegID = b.UrBelegID LEFT JOIN sachkonto sk1 ON sk1.SachkontoID = bv.KontoID AND bv.eKontoArtKonto =" + KontoArt.Sachkonto.ID.ToString() +
					" LEFT JOIN sachkonto sk2 ON sk2.SachkontoID = bv.GegenKontoID AND bv.eKontoArtGegenKonto =" + KontoArt.Sachkonto.ID.ToString() +
					" LEFT JOIN personenkonto pk1 ON pk1.PersonenKontoID = bv.KontoID AND bv.eKontoArtKonto <>" + KontoArt.Sachkonto.ID.ToString() +
					" LEFT JOIN personenkonto pk2 ON pk2.PersonenKontoID = bv.GegenKontoID AND bv.eKontoArtGegenKonto <>" + KontoArt.Sachkonto.ID.ToString() +
					" LEFT JOIN kunden k1 ON k1.kontoID = pk1.PersonenKontoID LEFT JOIN kunden k2 ON k2.kontoID = pk2.PersonenKontoID JOIN buchungsperiode bp ON bp.PeriodeID = b.PeriodeID JOIN waehrung w ON w.WaehrungID = b.WaehrungID JOIN steuerschluessel s ON s.steuerschluesselID = bv.steuerschluesselID JOIN geschaeftsjahr j ON j.JahrID = bp.JahrID ";

				// RowID is a running line number across all pages, starting at 1, and is not a
				// database id.
				int ZeilenNr = 1;
				int Offset = 0, cnt;
				int ProgCount = 0;
				int ProgMax = 1;
				int cntAll = 0;
				using (IDataReaderEx DR = User.Current.Datenbankverbindung.getResultReaderEx("SELECT COUNT(*) AS CNT FROM (" + Query + ") AS temptab")) {
					if (DR.Read()) {
						ProgMax += DR.GetInt32("CNT") / 100;
						cntAll += DR.GetInt32("CNT");
					}
				}
				if (cntAll == 0)
					return KEINEDS;

				Writer = new StreamWriter(Pfad + lastFileName, false, System.Text.Encoding.Default);
				Writer.AutoFlush = false;
				Writer.WriteLine(Zeile.Header);
				string Format = "n" + Math.Min(2, ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS).ToString();

				do {
					// Sorting by Nummer and buchungvorgangid gives LIMIT paging a fixed order, so
					// pages neither overlap nor skip rows.
					string MyQuery = Query + "ORDER BY Nummer, buchungvorgangid LIMIT " + Offset.ToString() + "," + RecordsPerLoop.ToString();
					cnt = 0;
					using (IDataReaderEx DR = User.Current.Datenbankverbindung.getResultReaderEx(MyQuery)) {
						while (DR.Read()) {
							cnt++;
							Zeile.ResetValues();
							Zeile.RowID = ZeilenNr.ToString();
							Zeile.RowBearbeiter = DR.GetNullsafeString("Bearbeiter");
							int BelegTyp = DR.GetNullsafeInt("belegtyp");
							// belegtyp comes from a LEFT JOIN; values of 0 or below give an empty
							// type instead of a symbol.
							Zeile.RowBelegTyp = (BelegTyp > 0 ? BelegeToolkit.BelegTypKurzzeichen((WindowsControlLibrary.Belege.BelegTyp)BelegTyp) : "");
							Zeile.RowBuchungsnummer = DR.GetNullsafeInt("Nummer").ToString();
							Zeile.RowBelegnummer1 = DR.GetNullsafeString("aBelegNr1").ToString();
							Zeile.RowBelegdatum = GetDatum(DR, "dateBelegDatum");
							Zeile.RowWährung = DR.GetNullsafeString("aWaehrung");
							// The text form of the account kind is written directly in front of
							// the account number.
							Zeile.RowKonto = FiBuModul.Base.KontoArt.GetByID(DR.GetInt32("eKontoArtKonto")) + DR.GetString("Konto");
							Zeile.RowGegenkonto = FiBuModul.Base.KontoArt.GetByID(DR.GetInt32("eKontoArtGegenKonto")) + DR.GetString("GegenKonto");
							Zeile.RowUmsatzHaben = DR.GetDecimal("fpUmsatzHaben").ToString(Format, info);
							Zeile.RowUmsatzSoll = DR.GetDecimal("fpUmsatzSoll").ToString(Format, info);
							Zeile.RowBuchungstext = DR.GetNullsafeString("aBuchungstext");
							// The tax rate always gets two decimals, regardless of the price
							// format.
							Zeile.RowSteuersatz = DR.GetDecimal("fpSteuersatz").ToString("n2", info) + " %";
							Zeile.RowSteuerschlüssel = DR.GetNullsafeString("aSteuerschluessel");
							Zeile.RowBuchungsperiode = DR.GetNullsafeString("aPeriode");
							Zeile.RowBPJahr = DR.GetNullsafeInt("Jahr").ToString();
							Zeile.RowBPMonat = DR.GetNullsafeInt("Monat").ToString();
							Zeile.RowBPQuartal = DR.GetNullsafeInt("Quartal").ToString();
							Zeile.RowBPStatus = FiBuModul.Base.BPStatus.GetByID(DR.GetNullsafeInt("eBPStatus")).Bezeichnung;
							Zeile.RowBPAbgeschlossen = GetDatum(DR, "dateAbschluss");
							Zeile.RowGeschäftsjahrVon = GetDatum(DR, "dateBeginn");
							Zeile.RowGeschäftsjahrBis = GetDatum(DR, "dateEnde");
							Zeile.RowMandant = User.Current.Mandant.Firma1;
							Zeile.RowBuchungsdatum = GetDatum(DR, "dateAktDatum");

							KontoArt KAKonto = KontoArt.GetByID(DR.GetInt32("eKontoArtKonto"));
							KontoArt KAGegenKonto = KontoArt.GetByID(DR.GetInt32("eKontoArtGegenKonto"));
							// The label is taken from whichever join matched the account kind: the
							// ledger account name for Sachkonto, otherwise the customer's firm
							// name.
							if (KAKonto.ID == KontoArt.Sachkonto.ID)
								Zeile.RowKontobezeichnung = DR.GetString("Bez1");
							else
								Zeile.RowKontobezeichnung = DR.GetString("Firma1");
							if (KAGegenKonto.ID == KontoArt.Sachkonto.ID)
								Zeile.RowGegenkontobezeichnung = DR.GetString("Bez2");
							else
								Zeile.RowGegenkontobezeichnung = DR.GetString("Firma2");

							Writer.WriteLine(Zeile.Row);

							ProgCount++;
							if (ProgCount == ProgMax && ProgressDlg != null) {
								ProgCount = 0;
								try {
									ProgressDlg.Increment(1);
								} catch { }
								if (ProgressDlg.IsAborting)
									Freeze = true;
							}
							ZeilenNr++;
						}
					}

					// The loop stops on a short page; if the row count is an exact multiple of
					// 2000, one extra empty page is queried.
					Writer.Flush();
					Offset += RecordsPerLoop;
				} while (cnt >= RecordsPerLoop && !Freeze);
			} catch (Exception e) {
				throw e;
			} finally {
				try {
					if (Writer != null)
						Writer.Close();
				} catch { }
			}
			if (!Freeze)
				return ALLESOK;
			return ABBRUCH;
		}

        /// <summary>
        /// Returns "" for NULL and for any date in 1970 or earlier, which are treated as unset. For
        /// example, 1970-06-01 gives "" and 1971-01-02 gives "02.01.1971" in DDMMYYYY mode.
        /// </summary>
        private string GetDatum(IDataReaderEx DR, string Row) {
            if (DR.IsDBNull(Row))
                return "";
            DateTime value = DR.GetDateTime(Row);
            if (value.Year > 1970) {
                if (dateFormat == YYYYMMDD)
                    return value.ToString("yyyy-MM-dd");
                return value.ToString("dd.MM.yyyy");
            }
            return "";
        }

		/// <summary>
		/// Renames Tab's file only when the existing index already lists the same URL. The
		/// extension is stripped, and a timestamp plus ".csv" is appended, e.g. "belege.csv"
		/// becomes "belege_&lt;yyyyMMddHHmmss&gt;.csv". A name with no dot, or with a dot only in
		/// first place, keeps its full text before the suffix. Tab.URL is changed in place, so the
		/// exporter and the index both use the new name.
		/// </summary>
		private void EindeutigerDateiname(GDPdUTabelle Tab, GDPdUTabelle[] Tabs) {
			if (Tabs == null)
				return;

			bool Found = false;
			foreach (GDPdUTabelle T in Tabs)
				if (T.URL == Tab.URL) {
					Found = true;
					break;
				}
			if (!Found)
				return;

			string NewPath = Tab.URL;
			int Ind = Tab.URL.LastIndexOf('.');
			if (Ind > 0 && Ind < Tab.URL.Length)
				NewPath = Tab.URL.Substring(0, Ind);
			NewPath = NewPath + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".csv";

			Tab.URL = NewPath;
		}
    }
}
