using System.Collections.Generic;
using DatabaseLibrary;
using FiBuModul.Steuerschlüssel;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;

namespace WaWi.MehrwertsteuerUmstellung
{
	//Sammlung der beiden einzelnen Umstellungen 
	public class Gesamtmehrwertumstellung
	{
		//Datenbankverbindung
		private DB_Connection dbConn;

		//FibuParameter
		private FiBuModul.FiBuEinrichtung.FiBuParameter fibuParam;

		//Umstellungsdatum
		public ZephirDate Umstellungsdatum;

		//Steuerschlüssel Belegueberführung
		public FiBuModul.Steuerschlüssel.Steuerschlüssel SteuerschlüsselBelegüberführung;

		//Alter Steuersatz
		public decimal AlterSteuersatzNormal;
		public decimal AlterSteuersatzErmäßigt;

		//Neuer Steuersatz
		public decimal NeuerSteuersatzNormal;
		public decimal NeuerSteuersatzErmäßigt;

		//Referenzsteuersatz
		public decimal ReferenzAlterSteuersatzNormal;
		public decimal ReferenzAlterSteuersatzErmäßigt;
		public decimal ReferenzNeuerSteuersatzNormal;
		public decimal ReferenzNeuerSteuersatzErmäßigt;


		//Sammlung der Umstellungen
		public List<Mehrwertsteuerumstellung> Umstellungen = new List<Mehrwertsteuerumstellung>();

		public Gesamtmehrwertumstellung()
		{
			//FibuParameter
			fibuParam = FiBuModul.FiBuEinrichtung.FiBuParameter.GetFibuParameter();

			//Datenbankverbindung
			dbConn = User.Current.Datenbankverbindung;

			//Erste Mehrwertsteuerumstellung
			Mehrwertsteuerumstellung ersteUmstellung = new Mehrwertsteuerumstellung(false, fibuParam);
			// Index 0 is the normal rate and index 1 the reduced rate; Ausführung and
			// BelegüberprüfungAktivierung walk this list, and the other constructor leaves it
			// empty.
			Umstellungen.Add(ersteUmstellung);
			//Alte Steuersätze zuweisen
			AlterSteuersatzNormal = ersteUmstellung.AlterSteuersatz;
			//Neue Steuersätze zuweisen
			NeuerSteuersatzNormal = ersteUmstellung.NeuerSteuersatz;
			//Referenz Steuersätze
			ReferenzAlterSteuersatzNormal = ersteUmstellung.ReferenzAlterSteuersatz;
			// The reference rates are the ones the check for old document rates compares against.
			ReferenzNeuerSteuersatzNormal = ersteUmstellung.ReferenzNeuerSteuersatz;

			//Zweite Mehrwertsteuerumstellung
			Mehrwertsteuerumstellung zweiteUmstellung = new Mehrwertsteuerumstellung(true, fibuParam);
			Umstellungen.Add(zweiteUmstellung);
			//Alte Steuersätze zuweisen
			AlterSteuersatzErmäßigt = zweiteUmstellung.AlterSteuersatz;
			//Neue Steuersätze zuweisen
			NeuerSteuersatzErmäßigt = zweiteUmstellung.NeuerSteuersatz;
			//Referenz Steuersätze
			ReferenzAlterSteuersatzErmäßigt = zweiteUmstellung.ReferenzAlterSteuersatz;
			ReferenzNeuerSteuersatzErmäßigt = zweiteUmstellung.ReferenzNeuerSteuersatz;


			//Umstellungsdatum ist in beiden gleich (Hauptfenster (Fenster wird immer erstellt, wird geprüft, in Normal)) -> für beide  in der datenbank verwenden
			Umstellungsdatum = ersteUmstellung.Umstellungsdatum;


		}

		//Konstruktor, der einen Parameter erhält (ohne Berechnung, Steuersätze aus der Datenbank)
		public Gesamtmehrwertumstellung(FiBuModul.FiBuEinrichtung.FiBuParameter FibuParam)
		{
			//FibuParameter
			fibuParam = FibuParam;

			//Datenbankverbindung
			dbConn = User.Current.Datenbankverbindung;

			//Steuersätze aus der Datenbank laden
			AlteSteuersätzeLaden();
		}

		public void AlteSteuersätzeLaden()
		{
			//SQL String
			string SqlString = "SELECT fpSteuersatzAlt,fpSteuersatzNeu,bErmaesigt,dateUmstellung,fpSteuersatzAltBeleg,fpSteuersatzNeuBeleg" +
				" FROM mwstumstellung WHERE eSKR =" + fibuParam.SKR.ID.ToString();

			// With no rows for this chart of accounts, every rate keeps its default of 0 and the
			// date keeps its default.
			using (IDataReaderEx dr = dbConn.getResultReaderEx(SqlString))
			{
				while (dr.Read())
				{
					// Each row of mwstumstellung is one rate kind per chart of accounts;
					// bErmaesigt picks whether it fills the reduced or the normal fields.
					bool ErmäßigteEintrag = dr.GetBoolean("bErmaesigt");
					// The changeover date is read from every row, so the last row read sets it;
					// Speichern writes the same date to all rows.
					Umstellungsdatum = dr.GetZephirDate("dateUmstellung");

					if (ErmäßigteEintrag)
					{
						AlterSteuersatzErmäßigt = dr.GetDecimal("fpSteuersatzAlt");
						NeuerSteuersatzErmäßigt = dr.GetDecimal("fpSteuersatzNeu");
						ReferenzAlterSteuersatzErmäßigt = dr.GetDecimal("fpSteuersatzAltBeleg");
						ReferenzNeuerSteuersatzErmäßigt = dr.GetDecimal("fpSteuersatzNeuBeleg");
					}
					else
					{
						AlterSteuersatzNormal = dr.GetDecimal("fpSteuersatzAlt");
						NeuerSteuersatzNormal = dr.GetDecimal("fpSteuersatzNeu");
						ReferenzAlterSteuersatzNormal = dr.GetDecimal("fpSteuersatzAltBeleg");
						ReferenzNeuerSteuersatzNormal = dr.GetDecimal("fpSteuersatzNeuBeleg");
					}
				}
			}
		}

		//Methode der Bearbeitungszusammenfassung
		public void Ausführung(bool FibuEinrichten, bool ArtikelstammKundenÜbernehmen, bool ErmäßigtenSteuersatzumstellen,bool Artikelkontenändern, bool StücklistenPositionenÄndern)
		{
			// The reduced changeover runs only when ErmäßigtenSteuersatzumstellen is set; the
			// normal changeover always runs.
			foreach(Mehrwertsteuerumstellung item in Umstellungen)
			{
				//Es wird eine Berechnung durchgeführt, wenn die entsprechende Option aktiviert ist
				if(!item.Ermäßigt || ErmäßigtenSteuersatzumstellen)
				{
					//FiBu wird eingerichtet
					if (FibuEinrichten)
					{
						item.ÜbernehmenInFiBu();
					}

					//Datenübernehmen wird auf jeden Fall aufgerufen
					item.DatenÜbernehmen();

					//Artikelstamm und Kunden
					if (ArtikelstammKundenÜbernehmen)
					{
						item.ÜbernehmenInArtikelstammUndKunden(Artikelkontenändern, StücklistenPositionenÄndern);
					}


					//Vorlageumstelung
					item.VorlageBelegeUmstellen();
					// Templates and the UStVA account mapping are converted on every run, whatever
					// the options say.
					item.UpdateUstVaKontenzuordnung();

					//Die neuen Steuersätze werden als Referenzsteuersätze übernommen
					item.ReferenzAlterSteuersatz = item.AlterSteuersatz;
					// Once the conversion has run, the applied rates become the new reference
					// rates, so later document checks compare against what was just converted.
					item.ReferenzNeuerSteuersatz = item.NeuerSteuersatz;
					item.UpdateReferenzSteuersätze();
				}
			}

		}


		//Methode zur Überprüfung der Referenzsteuersätze
		public void BelegüberprüfungAktivierung()
		{
			try
			{
				//Transaktion beginnen
				dbConn.BeginTransaction();


				//Referenzsteuersätze wieder setzen
				foreach (Mehrwertsteuerumstellung item in Umstellungen)
				{
					// The reference values held by this object are written back to each
					// changeover, so a check turned off with -1 is active again.
					if (item.Ermäßigt)
					{
						item.ReferenzAlterSteuersatz = ReferenzAlterSteuersatzErmäßigt;
						item.ReferenzNeuerSteuersatz = ReferenzNeuerSteuersatzErmäßigt;
					}
					else
					{
						item.ReferenzAlterSteuersatz = ReferenzAlterSteuersatzNormal;
						item.ReferenzNeuerSteuersatz = ReferenzNeuerSteuersatzNormal;
					}

					// All reference updates share one transaction; if one fails, the earlier ones
					// are rolled back too.
					item.UpdateReferenzSteuersätze();
				}


				//Transaktion commiten
				dbConn.Commit();
			}
			catch (System.Exception ex)
			{
				//Transaktion zurücksetzen
				dbConn.Rollback();
				ZephirEvents.Notification(ex.Message);
			}
		}

		//Methode deaktivieren zur Überprüfung der Referenzsteuersätze
		public void BelegüberprüfungDeaktivierung()
		{
			try
			{
				//Transaktion beginnen
				dbConn.BeginTransaction();


				//Alte Referenzsteuersätze auf -1 setzen
				dbConn.nonquery("Update mwstumstellung SET fpSteuersatzAltBeleg = -1");
				// Only the old reference rate is set to -1, and only the two old fields here are
				// changed; the new reference rates stay as they are.
				dbConn.Commit();
				// A real tax rate is never negative, so with -1 LiegtAlterBelegSteuersatzVor no
				// longer finds a match.
				ReferenzAlterSteuersatzErmäßigt = -1;
				ReferenzAlterSteuersatzNormal = -1;

			}
			catch (System.Exception ex)
			{
				//Transaktion zurücksetzen
				dbConn.Rollback();
				ZephirEvents.Notification(ex.Message);
			}
		}
		//Methode um zu Prüfen, ob es sich beim übergebenen Steuersatz um ein alten Beleg Steuersatz handelt
		public bool LiegtAlterBelegSteuersatzVor(decimal AktuellerSteuersatz)
		{
			// Both kinds are tested together, so the result does not say whether the normal or the
			// reduced rate matched.
			if (AktuellerSteuersatz == ReferenzAlterSteuersatzErmäßigt || AktuellerSteuersatz == ReferenzAlterSteuersatzNormal)
			{
				return true;
			}
			return false;
		}

		//Methode um zu prüfen, ob es sich um einen alten Steuersatz handelt
		public bool LiegtAlterSteuersatzVor(decimal AktuellerSteuersatz)
		{
			if (AktuellerSteuersatz == AlterSteuersatzErmäßigt || AktuellerSteuersatz == AlterSteuersatzNormal)
			{
				return true;
			}
			return false;
		}

		//Methode zum Speichern in der Datenbank
		public void Speichern()
		{
			foreach (Mehrwertsteuerumstellung item in Umstellungen)
			{
				item.Save();
			}

			// The date is written to every row, including rows for other charts of accounts, and
			// this runs after the per-changeover saves.
			dbConn.nonquery("UPDATE mwstumstellung SET dateUmstellung = '" + DbTools.DateTimeToDBValue(Umstellungsdatum.Date) + "'");
		}

		//Methode zur Suche nach den Steuerschlüsseln aufgrunddessen, dass eine Belegsteuer auch Einkauf und Verkauf sein kann
		public Steuerschlüssel Steuerschlüsselsuchen(decimal Steuersatz, bool Einkauf)
		{
			Steuerschlüssel sts = null;

			// The default purchase or sales key from the FiBu parameters wins when its rate fits;
			// otherwise a key is looked up by rate with the inverted flag.
			if (Einkauf && fibuParam.SteuerschlüsselEinkauf.Steuersatz == Steuersatz ||
				!Einkauf && fibuParam.SteuerschlüsselVerkauf.Steuersatz == Steuersatz)
			{
				sts = Einkauf ? fibuParam.SteuerschlüsselEinkauf : fibuParam.SteuerschlüsselVerkauf;
			}

			if (sts is null)
			{
				sts = Steuerschlüssel.SteuerschlüsselSuchenNachSteuersatz(Steuersatz, !Einkauf);
			}

			return sts;
		}
	}
}
