/*
 * Collects the print settings for a project file report, loads the chosen projects with their
 * time, contact, appointment and document data into data sets, and opens a report preview from
 * them. The constructor reads the settings from the current user's stored values, and Save writes
 * them back under the same key names. When more than the selected project is printed,
 * SetSuchParams must run first, because it supplies the search query that DataSetErzeugen narrows
 * down to project IDs. DataSetErzeugen fills one table per section into separate data set fields.
 * DruckVorschau passes these to the preview as main report and subreports, and CreateExportDataSet
 * copies them into one combined set. The nested ZeitDatenSatz holds one person's hours and defines
 * equality so that hours of the same person can be summed.
 */
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Base;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.DruckEinstellungen;
using DatabaseLibrary;
using Fenvito;
using FormularModul;
using BelegeModul;
using Fenvito.Mailing;
using PersonalModul;

namespace ProjektModul
{
	/// <summary>
	/// An instance is meant for one build: the fill methods add their tables to the data set fields
	/// and the project list keeps growing, so a second DataSetErzeugen on the same instance would
	/// try to add tables of the same name to the same data sets again.
	/// </summary>
	public class ProjektDruck
	{

		#region class ZeitDatenSatz
		/// <summary>
		/// One entry of booked hours for a staff member or a temporary worker on a project;
		/// ProjektID is carried into the output rows but takes no part in equality.
		/// </summary>
		private class ZeitDatenSatz
		{
			/// <summary>
			/// The enum names are written as text into the Typ column through the Typ property, so
			/// the report sees "Personal" or "Leiharbeiter".
			/// </summary>
			public enum typ { Personal, Leiharbeiter };
			private int personNummer;
			private int projektID;
			private string vorName;
			private string name;
			private decimal stunden;
			private string bezeichnung;
			private typ eTyp;

			public ZeitDatenSatz(int PersonNummer, string VorName, string Name, decimal Stunden, string Bezeichnung, typ t, int ProjektID)
			{
				personNummer = PersonNummer;
				vorName = VorName;
				name = Name;
				stunden = Stunden;
				bezeichnung = Bezeichnung;
				eTyp = t;
				projektID = ProjektID;
			}

			public int PersonNummer
			{
				get { return personNummer; }
			}
			public string VorName
			{
				get { return vorName; }
			}
			public string Name
			{
				get { return name; }
			}
			public decimal Stunden
			{
				get { return stunden; }
			}
			public string Bezeichnung
			{
				get { return bezeichnung; }
			}
			public string Typ
			{
				get { return eTyp.ToString(); }
			}
			public int ProjektID
			{
				get { return projektID; }
			}

			/// <summary>
			/// Called when a later hours row belongs to an equal record, so that record holds the
			/// sum; for example 3.5 plus 2 gives 5.5.
			/// </summary>
			public void Add2Stunden(decimal h)
			{
				stunden = stunden + h;
			}

			/// <summary>
			/// Two records are equal when person number and type match, regardless of project,
			/// hours or remark; List.IndexOf in GetPersonalZuProjekt relies on this to find an
			/// earlier record of the same person.
			/// </summary>
			public override bool Equals(object obj)
			{
				if (obj.GetType() != typeof(ZeitDatenSatz)) return false;
				if (this.PersonNummer == ((ZeitDatenSatz)obj).PersonNummer && this.eTyp == ((ZeitDatenSatz)obj).eTyp) return true;
				return false;
			}

			/// <summary>
			/// Negating the number for temporary workers keeps staff number 5 (hash 5) and
			/// temporary worker number 5 (hash -5) apart, while records that Equals treats as equal
			/// still get the same hash.
			/// </summary>
			public override int GetHashCode()
			{
				return (eTyp == typ.Personal ? this.PersonNummer : -this.PersonNummer);
			}

			public override string ToString()
			{
				return vorName + " " + name + ", " + bezeichnung;
			}
		}// class ZeitDatenSatz
		#endregion

		#region Felder
		// Suchstring der erstellt wird um die entsprechenden Projekte zu erhalten
		private string query;

		// Informationen zur Suche: Suchtext, Betreuer Datumsbereich etc.
		public string BerichtsInformationen;

		// gibt an ob die ProjektInfo gedruckt werden soll
		public bool ProjektInfo;

		// gibt an ob erster Beschreibungstext gedruckt werden soll
		public bool Beschreibung1;

		// gibt an ob zweiter Beschreibungstext gedruckt werden soll
		public bool Beschreibung2;

		// gibt an ob nach jedem Projekt ein Seitenumbruch eingefügt werden soll
		public bool SeitenumbruchNachJedemProjekt;

		// Gibt an ob tatsächlich nur das aktuelle Projekt gedruckt werden soll.
		// Im Grunde genommen ignoriert das auch den Suchstring.
		public bool NurAusgewähltesProjektAnzeigen;

		// Gibt an ob Termindaten angezeigt werden sollen
		public bool ProjektTermine;

		// gibt an ob die Kontakte angezeigt werden sollen
		public bool ProjektKontakte;

		// Gibt an ob die Projektbelege angezeigt werden sollen
		public bool ProjektBelege;

		// Gibt an ob die Aufwandsdaten angezeigt werden sollen
		public bool ProjektZeitdaten;

		//Gibt an ob die Aufwandsdaten angezeigt werden sollen
		public bool ProjektGesamteZeitdaten;

		// Ab wann die Termine angezeigt werden (unterer Datumsbereich)
		public DateTime TermineVon;

		// Bis wann die Termine angezeigt werden (oberer Datumsbereich)
		public DateTime TermineBis;

		// Ab wann die Kontakte angezeigt werden (unterer Datumsbereich)
		public DateTime KontakteVon;

		// Bis wann die Kontakte angezeigt werden (oberer Datumsbereich)
		public DateTime KontakteBis;

		// Ab wann die Belege angezeigt werden (unterer Datumsbereich)
		public DateTime BelegeVon;

		// Bis wann die Belege angezeigt werden (oberer Datumsbereich)
		public DateTime BelegeBis;

		// Künftig, Vergangen oder beide Termine anzeigen?
		public Zeitraum TermineZeitraum;

		// Künftig, Vergangen oder beide Kontakte anzeigen?
		public Zeitraum KontakteZeitraum;

		// Künftig, Vergangen oder beide Belege anzeigen?
		public Zeitraum BelegeZeitraum;

		// Begrenzung der Zeilenanzahl des Beschreibungstextes
		public int Beschreibung1Limit;

		// Begrenzung der Zeilenanzahl des zweiten Beschreibungstextes
		public int Beschreibung2Limit;

		// Begrenzung der Zeilenanzahl der Kontaktberichte
		public int KontaktdatenLimit;

		// Begrenzung der Zeilenanzahl der Terminberichte
		public int TermindatenLimit;

		/// <summary>
		/// Set through AktProjekt; DataSetErzeugen uses it as the only project when
		/// NurAusgewähltesProjektAnzeigen is set.
		/// </summary>
		private Projekt aktuellesProjekt;

		#region StringValues...

		/// <summary>
		/// Enthält das Projekt um das es in diesem Formular geht.
		/// </summary>
		public Projekt AktProjekt
		{
			get { return aktuellesProjekt; }
			set { aktuellesProjekt = value; }
		}

		/// <summary>
		/// Each section gets its own data set so DruckVorschau can pass the project table as main
		/// source and the others as named subreports; the tables inside are only created by the
		/// fill methods.
		/// </summary>
		private DataSet dsProjekt = new DataSet("Projekt");
		private DataSet dsZeit = new DataSet("Zeit");
		private DataSet dsKontakt = new DataSet("Kontakt");
		private DataSet dsBeleg = new DataSet("Beleg");
		private DataSet dsTermin = new DataSet("Termin");
		private DataSet dsGesamtZeit = new DataSet("GesamtZeit");

		/// <summary>
		/// Projects to print, filled by DataSetErzeugen and read by every fill method; the shown
		/// code never clears it.
		/// </summary>
		private IList projekte = new ArrayList();
		#endregion

		#endregion Felder

		#region Methoden
		/// <summary>
		/// Liefert den zu verwendenden Suchstring. Die Klasse muss diesen so
		/// verwenden wie er hier geliefert wird.
		/// </summary>
		/// <param name="suchtext">Der eingegebene Suchtext</param>
		/// <param name="suchArt">Die Art der ausgewählten Suche</param>
		/// <param name="aktive">Aktive?</param>
		/// <param name="offene">Offene?</param>
		/// <param name="abgeschlossene">Abgeschlossene</param>
		/// <param name="betreuer">Eingestellter Projektbetreuer</param>
		/// <param name="von">Datum von</param>
		/// <param name="bis">Datum bis</param>
		public void SetSuchParams(string suchtext, string suchArt, bool aktive, bool offene, bool abgeschlossene, Personal betreuer, ZephirDate von, ZephirDate bis)
		{
			// The query from ProjektSuche is stored as is and later rewritten by DataSetErzeugen,
			// which selects pr.projektID, so the query must use a select ... from form with pr as
			// the alias that carries projektID.
			query = ProjektSuche.Suchen(suchtext, suchArt, aktive, offene, abgeschlossene, betreuer, von, bis);

			// erzeuge aus den Parametern den String für die Berichts-Info
			string tmp = "Projektakte\r\n";
			tmp += "Alle ";
			if (aktive) tmp += "aktiven, ";
			if (offene) tmp += "offenen, ";
			if (abgeschlossene) tmp += "abgeschlossenen, ";
			// TrimEnd removes the comma and space after the last status word: with aktive and
			// offene set, "Alle aktiven, offenen, " becomes "Alle aktiven, offenen"; with none set
			// only "Alle" remains.
			tmp = tmp.TrimEnd(',', ' ');
			tmp += " Projekte ";
			tmp = tmp + " die mit '" + suchtext + "' übereinstimmen.\r\n";
			// Betreuer and date lines are only added when given, so the info text has between two
			// and five lines.
			if (betreuer != null) tmp = tmp + "Betreuer: " + betreuer.VollName + "\r\n";
			if (von != null) tmp = tmp + "Datum Von: " + von.Date.ToShortDateString() + "\r\n";
			if (bis != null) tmp = tmp + "Datum Bis: " + bis.Date.ToShortDateString() + "\r\n";

			// DruckVorschau hands this text to the report as the parameter BerichtsInformationen;
			// Save does not store it.
			BerichtsInformationen = tmp;
		}

		#region Persistence Stuff
		/// <summary>
		/// All settings are stored per user under the type ProjektDruck and the given key, so the
		/// constructor and Save must use identical key strings; the default applies when nothing is
		/// stored yet.
		/// </summary>
		private bool GetBool(string keyname, bool defval)
		{
			return User.Current.GetBoolValue(typeof(ProjektDruck), keyname, defval);
		}

		private void SetBool(string keyname, bool val)
		{
			User.Current.SetBoolValue(typeof(ProjektDruck), keyname, val);
		}

		private int GetInt(string keyname, int defval)
		{
			return User.Current.GetIntValue(typeof(ProjektDruck), keyname, defval);
		}

		private void SetInt(string keyname, int val)
		{
			User.Current.SetIntValue(typeof(ProjektDruck), keyname, val);
		}

		private DateTime GetDate(string keyname, DateTime defval)
		{
			return User.Current.GetDateValue(typeof(ProjektDruck), keyname, defval);
		}

		private void SetDate(string keyname, DateTime val)
		{
			User.Current.SetDateValue(typeof(ProjektDruck), keyname, val);
		}
		#endregion // Persistence Stuff

		/// <summary>
		/// Kürzt einen Text auf die angegebene Anzahl Zeilen (0 = keine Begrenzung).
		/// </summary>
		private string LimitString(string s, int limit)
		{
			// Trimming first removes blank lines at the start and end, so they do not count
			// against the limit.
			s = s.Trim();
			// Zero means no limit, which is also the default the constructor loads for all four
			// limits.
			if (limit == 0) return s;

			// Splitting on '\n' leaves a '\r' at the end of each line of CRLF text, which the Trim
			// in the loop removes before the lines are joined again with CRLF.
			string[] zeilen = s.Split('\n');
			StringBuilder sb = new StringBuilder(80 * limit);
			// Example with limit 2 and text "a\r\nb\r\nc": the lines "a\r", "b\r" and "c" give
			// "a\r\nb\r\n", which is well below 240 characters and is returned as "a\r\nb".
			for (int i = 0; i < Math.Min(limit, zeilen.Length); i++)
			{
				sb.Append(zeilen[i].Trim());
				sb.Append("\r\n");
			}
			string text = sb.ToString();
			// Besides the line count, the text is cut to 120 characters per allowed line, so a
			// limit of 3 keeps at most 360 characters even when single lines are long; the final
			// TrimEnd drops the last CRLF.
			return text.Substring(0, Math.Min(text.Length, limit * 120)).TrimEnd();
		}
		
		/// <summary>
		/// Konstruktor.
		/// Liest die gegebenenfall abgelegten letzten Einstellungen des
		/// Benutzers aus der Datenbankzugriffsschicht.
		/// </summary>
		public ProjektDruck()
		{
			// Defaults for a user without stored values: project info and both descriptions are
			// printed, only the selected project is used, and all extra sections are off.
			ProjektInfo = GetBool("ProjektInfo", true);
			Beschreibung1 = GetBool("Beschreibung1", true);
			Beschreibung2 = GetBool("Beschreibung2", true);
			SeitenumbruchNachJedemProjekt = GetBool("SeitenumbruchNachJedemProjekt", false);
			NurAusgewähltesProjektAnzeigen = GetBool("NurAusgewähltesProjektAnzeigen", true);
			ProjektTermine = GetBool("ProjektTermine", false);
			ProjektKontakte = GetBool("ProjektKontakte", false);
			ProjektBelege = GetBool("ProjektBelege", false);
			ProjektZeitdaten = GetBool("ProjektZeitdaten", false);
			ProjektGesamteZeitdaten = GetBool("ProjektGesamteZeitdaten", false);

			Beschreibung1Limit = GetInt("Beschreibung1Limit", 0);
			Beschreibung2Limit = GetInt("Beschreibung2Limit", 0);
			KontaktdatenLimit = GetInt("KontaktdatenLimit", 0);
			TermindatenLimit = GetInt("TermindatenLimit", 0);

			// Time ranges are stored as their IDs and turned back into Zeitraum values by GetByID;
			// Save writes the ID again.
			TermineZeitraum = Zeitraum.GetByID(GetInt("TermineZeitraum", 0));
			KontakteZeitraum = Zeitraum.GetByID(GetInt("KontakteZeitraum", 0));
			BelegeZeitraum = Zeitraum.GetByID(GetInt("BelegeZeitraum", 0));

			// Each stored date defaults to the value from the database connection's GetDateTime,
			// so for a new user the von and bis dates of every range start out the same.
			TermineVon = GetDate("TermineVon", User.Current.Datenbankverbindung.GetDateTime());
			TermineBis = GetDate("TermineBis", User.Current.Datenbankverbindung.GetDateTime());
			KontakteVon = GetDate("KontakteVon", User.Current.Datenbankverbindung.GetDateTime());
			KontakteBis = GetDate("KontakteBis", User.Current.Datenbankverbindung.GetDateTime());
			BelegeVon = GetDate("BelegeVon", User.Current.Datenbankverbindung.GetDateTime());
			BelegeBis = GetDate("BelegeBis", User.Current.Datenbankverbindung.GetDateTime());
		}

		/// <summary>
		/// Speichert die aktuellen Druckeinstellungen in der Datenbankzugriffsschicht.
		/// </summary>
		public void Save()
		{
			// Writes every setting the constructor reads, under the same keys; the selected
			// project and the search info are not stored.
			SetBool("ProjektInfo", ProjektInfo);
			SetBool("Beschreibung1", Beschreibung1);
			SetBool("Beschreibung2", Beschreibung2);
			SetBool("SeitenumbruchNachJedemProjekt", SeitenumbruchNachJedemProjekt);
			SetBool("NurAusgewähltesProjektAnzeigen", NurAusgewähltesProjektAnzeigen);
			SetBool("ProjektTermine", ProjektTermine);
			SetBool("ProjektKontakte", ProjektKontakte);
			SetBool("ProjektBelege", ProjektBelege);
			SetBool("ProjektZeitdaten", ProjektZeitdaten);
			SetBool("ProjektGesamteZeitdaten", ProjektGesamteZeitdaten);

			SetInt("Beschreibung1Limit", Beschreibung1Limit);
			SetInt("Beschreibung2Limit", Beschreibung2Limit);
			SetInt("KontaktdatenLimit", KontaktdatenLimit);
			SetInt("TermindatenLimit", TermindatenLimit);

			SetDate("TermineVon", TermineVon);
			SetDate("TermineBis", TermineBis);
			SetDate("KontakteVon", KontakteVon);
			SetDate("KontakteBis", KontakteBis);
			SetDate("BelegeVon", BelegeVon);
			SetDate("BelegeBis", BelegeBis);

			SetInt("TermineZeitraum", TermineZeitraum.ID);
			SetInt("KontakteZeitraum", KontakteZeitraum.ID);
			SetInt("BelegeZeitraum", BelegeZeitraum.ID);
		}
		#endregion

		#region Methoden der Vorschau
		/// <summary>
		/// Wandelt naive .NET-Datumswerte von C#, die zwar null sind, aber noch einen
		/// C#-Datentyp haben, in SQL-Datenbankdateinulls um.
		/// </summary>
		/// <param name="obj">Übergabeobjekt: C#-Datumswert</param>
		/// <returns>SQL-Datenbankdatum oder SQL-Datenbanknull</returns>
		private object NullConvert(object obj)
		{
			// A ZephirDate is unwrapped to its Date; a null reference, including a null
			// ZephirDate, becomes DBNull.Value so the DateTime column stays empty; any other value
			// is passed through unchanged.
			if (obj is ZephirDate) return ((ZephirDate)obj).Date;
			return (obj != null) ? obj : DBNull.Value;
		}

		/// <summary>
		/// Legt alle Daten für die Vorschau fest. Der Berichtsteil für
		/// Termine und anderen Daten wird selbst mit eigenen Datensätzen
		/// versehen, da sie quasi als Unterbericht gedacht sind.
		/// </summary>
		public void DruckVorschau()
		{
			// erstellt den Dataset Datenbestand
			DataSetErzeugen();

			// Berichtsparameter setzen
			ArrayList frmParams = new ArrayList();
			// The report receives the section switches as parameters in addition to the data; the
			// tables of switched-off sections are still created but stay empty.
			frmParams.Add(new FormParam("BerichtsInformationen", BerichtsInformationen));
			frmParams.Add(new FormParam("ProjektdatenAnzeigen", ProjektInfo));
			frmParams.Add(new FormParam("Beschreibung1Anzeigen", Beschreibung1));
			frmParams.Add(new FormParam("Beschreibung2Anzeigen", Beschreibung2));
			frmParams.Add(new FormParam("SeitenumbruchNachJedemProjekt", SeitenumbruchNachJedemProjekt));
			frmParams.Add(new FormParam("ProjektKontakte", ProjektKontakte));
			frmParams.Add(new FormParam("ProjektTermine", ProjektTermine));
			frmParams.Add(new FormParam("ProjektBelege", ProjektBelege));
			frmParams.Add(new FormParam("ProjektZeitdaten", ProjektZeitdaten));
			frmParams.Add(new FormParam("ProjektGesamteZeitdaten", ProjektGesamteZeitdaten));

			// The combined data set returned by DataSetErzeugen is not used here; the preview
			// reads the section data sets from the fields, with dsProjekt as main data and the
			// others under the given subreport names.
			PreviewForm frm = new PreviewForm(
				User.Current, 14, 1,  1,  0, frmParams,
				string.Empty, dsProjekt, null, true, false, null,

			new SubreportDataSource("ZeitdatenUnterbericht", dsZeit),
				new SubreportDataSource("KontakteUnterbericht", dsKontakt),
				new SubreportDataSource("TermineUnterbericht", dsTermin),
				new SubreportDataSource("BelegeUnterbericht", dsBeleg),
				new SubreportDataSource("GesamtZeit", dsGesamtZeit));

			// The preview is opened as an MDI child window.
			MdiHelper.AddChild(frm);
		}

		/// <summary>
		/// erstellt die anzuzeigenden Daten
		/// </summary>
		///<returns>
		/// der dataset mit den Daten aus der Liste
		///</returns>
		public DataSet DataSetErzeugen()
		{
			//ist "nur das aktuelle Projekt" ausgewählt
			if (!NurAusgewähltesProjektAnzeigen)
			{
				// muss die ProjektID des/der gewünschten Proejkte aus der DB ziehen.
				query = Regex.Replace(query, "select(.*?)from", "select pr.projektID from",
					RegexOptions.IgnoreCase|RegexOptions.Singleline);
				// The lazy pattern with Singleline replaces every select ... from part, even
				// across line breaks, with a select of pr.projektID only; for example "select
				// pr.nummer, pr.bezeichnung from Projekte pr where ..." becomes "select
				// pr.projektID from Projekte pr where ...". The rewritten query replaces the
				// stored one, and query has to be set by SetSuchParams beforehand.
				IList result = User.Current.Datenbankverbindung.getSingleColumn_Raw(query);
				// Each value of the single result column is unboxed to int and loaded as a
				// Projekt, so the ID column must come back as an integer.
				foreach (int i in result)
				{
					Projekt p = new Projekt(i);
					projekte.Add(p);
				}
			}
			else
			{
				// Only the project set through AktProjekt is printed; the search query is not used
				// in this case.
				projekte.Add(aktuellesProjekt);
			}

			// Every fill method creates its table even when its section is switched off, so
			// CreateExportDataSet finds all six tables.
			ProjektFüllen(projekte);
			KontakteFüllen(projekte);
			TermineFüllen(projekte);
			BelegeFüllen(projekte);

			// The time sections query the database per project themselves instead of reading data
			// from the Projekt objects.
			ZeitDatenErfassung(projekte);
			GesamtZeitErfassung(projekte);

			return CreateExportDataSet();
		}

		private DataSet CreateExportDataSet()
		{
			DataSet ds = new DataSet("ExportDataSet");

			// Copy is needed because a DataTable can belong to only one DataSet, and the originals
			// stay in the section data sets that the preview uses.
			ds.Tables.AddRange(new DataTable[]
                {dsProjekt.Tables["Projekt"].Copy(),
                dsZeit.Tables["ZeitDatenTable"].Copy(),
                dsTermin.Tables["Termine"].Copy(),
                dsBeleg.Tables["Belege"].Copy(),
                dsKontakt.Tables["Kontakte"].Copy(),
                dsGesamtZeit.Tables["GesamtZeitDatenTable"].Copy()});

			return ds;
		}

		/// <summary>
		/// Adds one record per hours entry of each staff member on each project in the projekte
		/// field, without merging; the list is created on the first row read, so it stays null when
		/// no hours exist.
		/// </summary>
		private void BeteiligtesPersonalErfassen(ref List<ZeitDatenSatz> beteiligte, IList Projekte)
		{
			for (int i=0; i<projekte.Count; i++)
			{
				string query = string.Empty;
				// The reader is read by position, so the column order number, first name, name,
				// hours, remark must match the constructor arguments below.
				query += "select pers.nummer, pers.aVName, pers.aName, ps.fpstunden, ps.aBemerkungen ";
				query += "from Personal pers, Projektstunden ps, Projekte p, ProjektRessourcen pr ";
				query += "where p.projektid=pr.projektid and pr.persid=pers.persid and ps.projektressourcenid=pr.projektressourcenid ";
				// The project ID is an int, so it is appended to the SQL as plain digits.
				query += "and p.projektid="+((Projekt)projekte[i]).ID;

				using (IDataReaderEx idr = User.Current.Datenbankverbindung.getResultReaderEx(query))
				{
					while (idr.Read())
					{
						if (beteiligte == null)
						{
							beteiligte = new List<ZeitDatenSatz>();
							beteiligte.Add(new ZeitDatenSatz (idr.GetInt32(0), idr.GetNullsafeString(1),
								idr.GetNullsafeString(2), idr.GetDecimal(3), idr.GetNullsafeString(4),
								ZeitDatenSatz.typ.Personal, ((Projekt)projekte[i]).ID));
						}
						else
						{
							beteiligte.Add(new ZeitDatenSatz (idr.GetInt32(0), idr.GetNullsafeString(1),
								idr.GetNullsafeString(2), idr.GetDecimal(3), idr.GetNullsafeString(4),
								ZeitDatenSatz.typ.Personal, ((Projekt)projekte[i]).ID));
						}
					}
				}
			}
		}

		/// <summary>
		/// Same as for staff, but joins temporary workers through pr.leiharbid and marks the
		/// records as Leiharbeiter.
		/// </summary>
		private void BeteiligteLeiharbeiterErfassen(ref List<ZeitDatenSatz> beteiligte, IList Projekte)
		{
			for (int i=0; i<projekte.Count; i++)
			{
				string query = string.Empty;
				query += "select l.nummer, l.aVName, l.aName, ps.fpStunden, ps.aBemerkungen ";
				query += "from Leiharbeiter l, Projekte p, ProjektRessourcen pr, ProjektStunden ps ";
				query += "where p.projektid=pr.projektid and pr.leiharbid=l.leiharbid and ps.projektressourcenid=pr.projektressourcenid ";
				query += "and p.projektid ="+((Projekt)projekte[i]).ID;

				using (IDataReaderEx idr = User.Current.Datenbankverbindung.getResultReaderEx(query))
				{
					while (idr.Read())
					{
						if (beteiligte == null)
						{
							beteiligte = new List<ZeitDatenSatz>();
							beteiligte.Add(new ZeitDatenSatz (idr.GetInt32(0), idr.GetNullsafeString(1),
								idr.GetNullsafeString(2), idr.GetDecimal(3), idr.GetNullsafeString(4),
								ZeitDatenSatz.typ.Leiharbeiter, ((Projekt)projekte[i]).ID));
						}
						else
						{
							beteiligte.Add(new ZeitDatenSatz (idr.GetInt32(0), idr.GetNullsafeString(1),
								idr.GetNullsafeString(2), idr.GetDecimal(3), idr.GetNullsafeString(4),
								ZeitDatenSatz.typ.Leiharbeiter, ((Projekt)projekte[i]).ID));
						}
					}
				}
			}
		}

		/// <summary>
		/// Builds the detailed time table: one row per hours entry, with staff rows for all
		/// projects first and then temporary worker rows.
		/// </summary>
		private void ZeitDatenErfassung(IList Projekte)
		{
			List<ZeitDatenSatz> beteiligte = null;
			DataTable dt = new DataTable("ZeitDatenTable");
			DataColumn cProjektID = dt.Columns.Add("ProjektID", typeof(int));
			DataColumn cTyp = dt.Columns.Add("Typ", typeof(string));
			DataColumn cPersNummer = dt.Columns.Add("PersNummer", typeof(string));
			DataColumn cVorname = dt.Columns.Add("Vorname", typeof(string));
			DataColumn cName = dt.Columns.Add("Name", typeof(string));
			DataColumn cStunden = dt.Columns.Add("Stunden", typeof(string));
			DataColumn cBezeichnung = dt.Columns.Add("Bezeichnung", typeof(string));
			// The table is added before the switch is checked, so a switched-off section still
			// yields an empty table for the report and the export.
			dsZeit.Tables.Add(dt);

			if(!ProjektZeitdaten) return;

			BeteiligtesPersonalErfassen(ref beteiligte, Projekte);
			BeteiligteLeiharbeiterErfassen(ref beteiligte, Projekte);

			// beteiligte is still null when neither query returned a row.
			if (beteiligte != null)
			{
				DataRow row = null;
				for(int i=0; i<beteiligte.Count; i++)
				{
					row = dt.NewRow();
					row[cProjektID] = beteiligte[i].ProjektID;
					row[cTyp] = beteiligte[i].Typ;
					// PersNummer is a string column, so the int number is stored in converted
					// form.
					row[cPersNummer] = beteiligte[i].PersonNummer;
					row[cVorname] = beteiligte[i].VorName;
					row[cName] = beteiligte[i].Name;
					// Hours are stored as text using decimal.ToString in the current culture.
					row[cStunden] = beteiligte[i].Stunden.ToString();
					row[cBezeichnung] = beteiligte[i].Bezeichnung;
					dt.Rows.Add(row);
				}
			}
		}

		/// <summary>
		/// One row per project in list order; the table name Projekt is the one CreateExportDataSet
		/// looks up in dsProjekt.
		/// </summary>
		private void ProjektFüllen(IList projekte)
		{
			DataTable dt = new DataTable("Projekt");
			DataColumn cID = dt.Columns.Add("ID", typeof(int));
			DataColumn cNr = dt.Columns.Add("nummer", typeof(string));
			DataColumn cBez = dt.Columns.Add("Bezeichnung", typeof(string));
			DataColumn cStart = dt.Columns.Add("DateStart", typeof(DateTime));
			DataColumn cEnde = dt.Columns.Add("DateEnde", typeof(DateTime));
			DataColumn cBearb = dt.Columns.Add("Bearbeiter", typeof(string));
			DataColumn cBeschr1 = dt.Columns.Add("Beschreibung1", typeof(string));
			DataColumn cBeschr2 = dt.Columns.Add("Beschreibung2", typeof(string));
			dsProjekt.Tables.Add(dt);

			DataRow row;
			foreach (Projekt p in projekte)
			{
				row = dt.NewRow();
				row[cID] = p.ID;
				if (ProjektInfo)
				{
					row[cNr] = p.Nummer;
					row[cBeschr1] = p.Beschreibung;
					row[cBeschr2] = p.Text;
					// A project without Bearbeiter gets an empty name rather than a null.
					row[cBearb] = (p.Bearbeiter==null)?"":p.Bearbeiter.VollName;
					row[cBez] = p.Bezeichnung;
					// A missing date becomes DBNull. Rows are only filled with project data when
					// ProjektInfo is set; otherwise only the ID is set, so the report can still link
					// the subreports to it.
					row[cStart] = NullConvert(p.Start);
					row[cEnde] = NullConvert(p.Abschluss);
				}
				dt.Rows.Add(row);
			}
		}

		/// <summary>
		/// Loads appointments per project by calling a static method by type and method name
		/// through ObjectSupport, rather than through a direct reference to the PIM module.
		/// </summary>
		private void TermineFüllen(IList projekte)
		{
			DataTable dt = new DataTable("Termine");
			DataColumn cID = dt.Columns.Add("ProjektID", typeof(int));
			DataColumn cZeit = dt.Columns.Add("Zeit", typeof(string));
			DataColumn cBetr = dt.Columns.Add("Betreff", typeof(string));
			DataColumn cDaten = dt.Columns.Add("Daten", typeof(string));
			dsTermin.Tables.Add(dt);

			if (ProjektTermine)
			{
				foreach (Projekt p in projekte)
				{
                    // DateTime.MinValue stands for no bound and is passed as null; any other date
                    // is wrapped in a ZephirDate, with the project ID as first argument.
                    ITermin[] termine = (ITermin[])ObjectSupport.InvokeStaticMethod(WindowsControlLibrary.Interfaces.Dlls.PimModul,
                        "PIMModul.Termin", "ProjektTermine",
                        new object[] { 
                                p.ID,
                                (TermineVon == DateTime.MinValue ? null : new ZephirDate(TermineVon)), 
                                (TermineBis == DateTime.MinValue ? null : new ZephirDate(TermineBis))
                            });
					foreach (ITermin t in termine)
					{
						DataRow row = dt.NewRow();
						row[cID] = p.ID;
						row[cBetr] = t.Betreff;
						string s;
						// Rich text remarks are converted to plain text first, so the line limit
						// counts visible lines.
						if (Converter.IsRichText(t.Bemerkungen)) s = Converter.ConvertRtfToText(t.Bemerkungen);
						else s = t.Bemerkungen;
						row[cDaten] = LimitString(s, TermindatenLimit);
						// For appointments marked OhneUhrzeit only the short date is shown;
						// otherwise the short time follows after a space.
						row[cZeit] = t.TerminBeginn.Date.ToShortDateString() + (t.OhneUhrzeit ? "" : " "+t.TerminBeginn.ToShortTimeString());
						dt.Rows.Add(row);
					}
				}
			}
		}

		/// <summary>
		/// Loads contacts per project from the marketing module in the same way as appointments and
		/// cuts their remarks to KontaktdatenLimit lines.
		/// </summary>
		private void KontakteFüllen(IList projekte)
		{
			DataTable dt = new DataTable("Kontakte");
			DataColumn cID = dt.Columns.Add("ProjektID", typeof(int));
			DataColumn cAnsprechpartnerID = dt.Columns.Add("AnsprechpartnerID", typeof(int));
			DataColumn cType = dt.Columns.Add("Art", typeof(string));
			DataColumn cZeit = dt.Columns.Add("Zeit", typeof(string));
			DataColumn cBetr = dt.Columns.Add("Betreff", typeof(string));
			DataColumn cDaten = dt.Columns.Add("Daten", typeof(string));
			dsKontakt.Tables.Add(dt);

			if (ProjektKontakte)
			{
				foreach (Projekt p in projekte)
				{
					// Unlike the appointment call, the whole Projekt object is passed; the date
					// range follows the same MinValue-to-null rule.
					IKontakt[] kontakte = (IKontakt[])ObjectSupport.InvokeStaticMethod(WindowsControlLibrary.Interfaces.Dlls.WaWi,  "MarketingModul.Kontakt", "ProjektKontakte",
                        new object[] { 
                            p,
                            (KontakteVon == DateTime.MinValue ? null : new ZephirDate(KontakteVon)), 
                            (KontakteBis == DateTime.MinValue ? null : new ZephirDate(KontakteBis))
                            });
					foreach (IKontakt k in kontakte)
					{
						DataRow row = dt.NewRow();
						row[cID] = p.ID;
						// Zeit joins the short date with the contact's Uhrzeit text.
						row[cZeit] = k.Date.Date.ToShortDateString()+" "+k.Uhrzeit;
						row[cType] = k.Kontaktart;
						row[cBetr] = k.Betreff;
						string s;
						if (Converter.IsRichText(k.Bemerkungen)) s = Converter.ConvertRtfToText(k.Bemerkungen);
						else s = k.Bemerkungen;
						row[cDaten] = LimitString(s, KontaktdatenLimit);
						dt.Rows.Add(row);
					}
				}

			}
		}

		/// <summary>
		/// The documents module supplies the SQL for a project's documents in the date range; it is
		/// run here, and each row is read by column name.
		/// </summary>
		private void BelegeFüllen(IList projekte)
		{
			DataTable dt = new DataTable("Belege");
			DataColumn cID = dt.Columns.Add("ProjektID", typeof(int));
			DataColumn cBelegTyp = dt.Columns.Add("BelegTyp", typeof(string));
			DataColumn cObjekt = dt.Columns.Add("Objekt", typeof(string));
			DataColumn cPos = dt.Columns.Add("Positionen", typeof(int));
			DataColumn cBelegNr = dt.Columns.Add("Belegnummer", typeof(string));
			DataColumn cDatum = dt.Columns.Add("BelegDatum", typeof(DateTime));
			DataColumn cFäll = dt.Columns.Add("Fälligkeitsdatum", typeof(DateTime));
			DataColumn cWert = dt.Columns.Add("Gesamtwert", typeof(decimal));
			dsBeleg.Tables.Add(dt);
				
			if (ProjektBelege)
			{
				foreach (Projekt p in projekte)
				{
					string query = (string)ObjectSupport.InvokeStaticMethod(WindowsControlLibrary.Interfaces.Dlls.WaWi, "BelegeModul.BelegSuche",
                        "ProjektBelegeLaden",
                        new object[] { p.ID,
					    (BelegeVon==DateTime.MinValue? null : new ZephirDate(BelegeVon)),
                        (BelegeBis==DateTime.MinValue? null : new ZephirDate(BelegeBis))});

					using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(query))
					{
						while (dr.Read())
						{
							DataRow row = dt.NewRow();
							row[cID] = p.ID;
							// The stored int is cast to BelegTyp and shown as its short code from
							// BelegeToolkit.
							BelegTyp type = (BelegTyp)dr.GetInt32("BelegTyp");
							row[cBelegTyp] = BelegeToolkit.BelegTypKurzzeichen(type);
							row[cBelegNr] = dr.GetString("belegnummer");
							row[cPos] = dr.GetString("positionen");
							row[cObjekt] = dr.GetString("aObjektBez");
							row[cDatum] = dr.GetDateTime("dateAusgang");
							row[cFäll] = dr.GetDateTime("dateFaellig");
							decimal wert = dr.GetDecimal("fpGesamtwert");
							BruttoNetto typeBruttoNetto =
								BruttoNetto.GetByID(dr.GetInt32("eBruttoNetto"));
							// For net documents the stored total is used; for other types the tax
							// amount is added and the sum is formatted with two decimals.
							if (typeBruttoNetto == BruttoNetto.Netto)
							{
								row[cWert] = wert;
							}
							else
							{
								row[cWert] = (wert+dr.GetDecimal("fpSteuerBetrag")).ToString("n2");
							}
							dt.Rows.Add(row);
						}
					}
				}
			}
		}

		/// <summary>
		/// Loads the hours of one project for one type and sums them per person. A row whose person
		/// number and type match an existing record is found by IndexOf, which uses
		/// ZeitDatenSatz.Equals. For example, rows of 3.5 and 2 hours for number 7 give one record
		/// with 5.5, keeping the name and remark of the first row.
		/// </summary>
		private void GetPersonalZuProjekt(ref List<ZeitDatenSatz> leute, Projekt p, ZeitDatenSatz.typ typ)
		{
			string query = string.Empty;
			int index = -1;
			if (typ == ZeitDatenSatz.typ.Personal)
			{
				query += "select pers.nummer, pers.aVName, pers.aName, ps.fpstunden, ps.aBemerkungen ";
				query += "from Personal pers, Projektstunden ps, Projekte p, ProjektRessourcen pr ";
				query += "where p.projektid=pr.projektid and pr.persid=pers.persid and ps.projektressourcenid=pr.projektressourcenid ";
			}
			else if(typ == ZeitDatenSatz.typ.Leiharbeiter)
			{
				query += "select l.nummer, l.aVName, l.aName, ps.fpStunden, ps.aBemerkungen ";
				query += "from Leiharbeiter l, Projekte p, ProjektRessourcen pr, ProjektStunden ps ";
				query += "where p.projektid=pr.projektid and pr.leiharbid=l.leiharbid and ps.projektressourcenid=pr.projektressourcenid ";
			}
            // The project condition is appended for both query variants.
            query += "and p.projektid=" + p.ID;

            using (IDataReaderEx idr = User.Current.Datenbankverbindung.getResultReaderEx(query))
            {
                while (idr.Read())
                {
                    if (leute == null)
                    {
                        // When the list does not exist yet, the first row is added without a
                        // lookup.
                        leute = new List<ZeitDatenSatz>();
                        leute.Add(new ZeitDatenSatz(idr.GetInt32(0), idr.GetNullsafeString(1),
                            idr.GetNullsafeString(2), idr.GetDecimal(3), idr.GetNullsafeString(4),
                            typ, p.ID));
                    }
                    else
                    {
                        // Sollen zwei Datensätze der selben Person hinzuzufügt werden, dann wird die
                        // gearbeitete Zeit jeweils zusammen gerechnet. Dabei wird Equals aus der
                        // Klasse ZeitDatenSatz genutzt, welche auf PersonNummer und Typ vergleicht.
                        ZeitDatenSatz neueperson =
                            new ZeitDatenSatz(idr.GetInt32(0), idr.GetNullsafeString(1),
                             idr.GetNullsafeString(2), idr.GetDecimal(3), idr.GetNullsafeString(4),
                             typ, p.ID);
                        index = leute.IndexOf(neueperson);
                        if (index == -1)
                        {
                            leute.Add(neueperson);
                        }
                        else
                        {
                            leute[index].Add2Stunden(neueperson.Stunden);
                        }
                    }
                }
            }
		}

		/// <summary>
		/// Builds the summed time table: per project, staff totals first and then temporary worker
		/// totals.
		/// </summary>
		private void GesamtZeitErfassung(IList projekte)
		{
			// The list exists from the start, so GetPersonalZuProjekt takes the lookup path for
			// every row, and it is cleared after each type so totals never mix across projects or
			// types.
			List<ZeitDatenSatz> beteiligte = new List<ZeitDatenSatz>();
			DataTable dt = new DataTable("GesamtZeitDatenTable");
			DataColumn cProjektID = dt.Columns.Add("ProjektID", typeof(int));
			DataColumn cTyp = dt.Columns.Add("Typ", typeof(string));
			DataColumn cPersNummer = dt.Columns.Add("PersNummer", typeof(string));
			DataColumn cVorname = dt.Columns.Add("Vorname", typeof(string));
			DataColumn cName = dt.Columns.Add("Name", typeof(string));
			DataColumn cStunden = dt.Columns.Add("Stunden", typeof(string));
			DataColumn cBezeichnung = dt.Columns.Add("Bezeichnung", typeof(string));
			dsGesamtZeit.Tables.Add(dt);

			if (ProjektGesamteZeitdaten)
			{
				foreach (Projekt p in projekte)
				{
					GetPersonalZuProjekt(ref beteiligte, p, ZeitDatenSatz.typ.Personal);

					DataRow row = null;
					if (beteiligte == null) return;
					for(int j=0; j< beteiligte.Count; j++)
					{
						row = dt.NewRow();
						row[cProjektID] = beteiligte[j].ProjektID;
						row[cTyp] = beteiligte[j].Typ;
						row[cPersNummer] = beteiligte[j].PersonNummer;
						row[cVorname] = beteiligte[j].VorName;
						row[cName] = beteiligte[j].Name;
						row[cStunden] = beteiligte[j].Stunden.ToString();
						row[cBezeichnung] = beteiligte[j].Bezeichnung;
						dt.Rows.Add(row);
					}
					// Clearing before the temporary worker query keeps staff records out of its
					// lookup, since Equals also compares the type.
					beteiligte.Clear();

					GetPersonalZuProjekt(ref beteiligte, p, ZeitDatenSatz.typ.Leiharbeiter);

					if (beteiligte == null) return;
					for(int j=0; j<beteiligte.Count; j++)
					{
						row = dt.NewRow();
						row[cProjektID] = beteiligte[j].ProjektID;
						row[cTyp] = beteiligte[j].Typ;
						row[cPersNummer] = beteiligte[j].PersonNummer;
						row[cVorname] = beteiligte[j].VorName;
						row[cName] = beteiligte[j].Name;
						row[cStunden] = beteiligte[j].Stunden.ToString();
						row[cBezeichnung] = beteiligte[j].Bezeichnung;
						dt.Rows.Add(row);
					}
					beteiligte.Clear();
				}
			}
		}
        #endregion
    }
}
