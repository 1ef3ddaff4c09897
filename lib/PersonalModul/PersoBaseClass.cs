using System;
using System.Collections;

using DatabaseLibrary;
using DatabaseLibrary.Base;

using WindowsControlLibrary;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using Fenvito.Personen;

using Betriebskalender.Betriebskalendar;

namespace PersonalModul
{
	/// <summary>
	/// Gemeinsame Basis von Personal (Tabelle personal) und Leiharbeiter (Tabelle leiharbeiter):
	/// Stammfelder, Schichtmodell und Betriebskalender, Perioden- und Jahresabschluss,
	/// Sperre des Datensatzes und Passbild. Die Unterklassen lesen und schreiben ihre Tabelle.
	/// </summary>
	public abstract partial class PersoBaseClass
	{
		#region "Attribute"
		/// <summary>
		/// PersID des vordefinierten Mitarbeiters: Vorlage, aus der neue Mitarbeiter Lohn-, Urlaubs-
		/// und Schichtwerte übernehmen; er wird in den Listen (PersID&gt;1) nicht gezeigt.
		/// </summary>
		public const int VordefinierterMitarbeiter = 1;

		/// <summary>Referenz der verwendeten DB-Connection</summary>
		public readonly DB_Connection dbConn;
		public User user;

		protected int id;
		protected int teilnehmerTypID;
		protected bool isnew;
		protected bool modified;
		protected bool deleted;
		protected bool nochaktiv;
		protected bool pps;
		private bool createPPSAK;
		protected DataRowLocker rowLocker;

		protected Betriebskalendar schicht = new Betriebskalendar(true);
		protected Betriebskalender.SchichtModell.SchichtModell aktSchichtmodell;
		protected int schichtmodellID;
		protected int schichtmodellsetID;

		private Anschrift anschrift;
		protected int anschriftID;

		protected string name;
		protected string vorname;
		protected string matchcode;
		private string anrede;
		private string titel;
		private int anredeID;
		private int titelID;
		private int? austrittsGrundID;
		private int? funktionID;
		private int? personengruppeID;

		public int Nummer;
		public string Funktion;
		public string Personengruppe;
		public string Abteilung;
		public string Web;
		public string AustrittsGrund;
		public string SozialversNr;
		public string SteuerID;
		public string FiBuKonto;
		public string Briefanrede;
		public string Textanrede;
		public ZephirDate EintrittsDatum;
		public ZephirDate AustrittsDatum;
		public int JabJahr;
		public DateTime dtAbschlussmonat;
		/// <summary>Maximale Überstunden pro Jahr</summary>
		public decimal MaxÜberstunden;
		public int KostenstelleID;
		public int KostenträgerID;

		protected int bereichID;

		protected bool bildGeladen;
		protected byte[] imageData;
		protected byte[] oldImageData;
		#endregion

		protected PersoBaseClass()
		{
			user = User.Current;
			dbConn = user.Datenbankverbindung;
		}

		#region "Abstrakte Methoden"
		/// <summary>Liest das Passbild aus pers_bild in imageData/oldImageData.</summary>
		protected abstract void LoadPassBild();

		/// <summary>Die Schichtmodell-Historie des Mitarbeiters.</summary>
		public abstract ZephirDataTable DataTableLvSchichtModell();
		#endregion

		#region "Properties"
		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public string Vorname
		{
			get { return vorname; }
			set { vorname = value; }
		}

		public string Matchcode
		{
			get { return matchcode; }
			set { matchcode = value; }
		}

		public string VollName
		{
			get { return this.Vorname + " " + this.Name; }
		}

		/// <summary>
		/// E-Mail aus den Kontaktdaten der Unterklasse (IPerson), die ihr Feld Email zurückgeben.
		/// </summary>
		public string Email
		{
			get
			{
				IPerson person = this as IPerson;
				if (person == null || person.Kontaktdaten == null) return null;
				return person.Kontaktdaten.Email;
			}
		}

		/// <summary>Anredeform; wird aus der Tabelle anrede zu AnredeID gelesen.</summary>
		public string Anrede
		{
			get
			{
				if (anrede == null && anredeID != 0)
					anrede = new DataTableMap("anrede", "AnredeID", "aAnrede").GetName(anredeID);
				return anrede;
			}
			set
			{
				anrede = value;
				anredeID = new DataTableMap("anrede", "AnredeID", "aAnrede").GetID(value);
			}
		}

		public int AnredeID
		{
			get { return anredeID; }
			set
			{
				if (anredeID != value) anrede = null;
				anredeID = value;
			}
		}

		/// <summary>Titel der Person; wird aus der Tabelle titel zu TitelID gelesen.</summary>
		public string Titel
		{
			get
			{
				if (titel == null && titelID != 0)
					titel = new DataTableMap("titel", "TitelID", "aTitel").GetName(titelID);
				return titel;
			}
			set
			{
				titel = value;
				titelID = new DataTableMap("titel", "TitelID", "aTitel").GetID(value);
			}
		}

		public int TitelID
		{
			get { return titelID; }
			set
			{
				if (titelID != value) titel = null;
				titelID = value;
			}
		}

		/// <summary>
		/// ID des Austrittsgrundes: die gesetzte (Auswahl im Formular), sonst die zum Text
		/// AustrittsGrund (0 = keiner).
		/// </summary>
		public int AustrittsGrundID
		{
			get { return austrittsGrundID ?? new DataTableMap("austrittsgrund", "AusGrundID", "aAustrittsgrund").GetID(AustrittsGrund); }
			set { austrittsGrundID = value; }
		}

		/// <summary>ID der Funktion: die gesetzte, sonst die zum Text Funktion (0 = keine).</summary>
		public int FunktionID
		{
			get { return funktionID ?? new DataTableMap("funktion", "FunkID", "aFunktion").GetID(Funktion); }
			set { funktionID = value; }
		}

		/// <summary>ID der Personengruppe: die gesetzte, sonst die zum Text Personengruppe (0 = keine).</summary>
		public int PersonengruppeID
		{
			get { return personengruppeID ?? new DataTableMap("personengruppe", "PersGrupID", "aPersGrup").GetID(Personengruppe); }
			set { personengruppeID = value; }
		}

		/// <summary>
		/// Die Anschrift; wird zu anschriftID geladen, wenn sie noch nicht gelesen ist. Setzen
		/// übernimmt auch deren ID.
		/// </summary>
		public Anschrift Anschrift
		{
			get
			{
				if (anschrift == null && anschriftID > 0)
					anschrift = new Anschrift(anschriftID);
				return anschrift;
			}
			set
			{
				anschrift = value;
				anschriftID = value != null ? value.ID : 0;
			}
		}

		public int AnschriftID
		{
			get
			{
				if (Anschrift != null) return Anschrift.ID;
				return -1;
			}
		}

		/// <summary>Passbild; wird beim ersten Lesen aus der Datenbank geladen.</summary>
		public byte[] ImageData
		{
			get
			{
				if (!bildGeladen) LoadPassBild();
				return imageData;
			}
			set
			{
				if (!bildGeladen) LoadPassBild();
				imageData = value;
				bildGeladen = true;
			}
		}

		/// <summary>
		/// Das aktuelle Schichtmodell; wird zu schichtmodellID geladen (0 = keines). Setzen von
		/// null löscht auch die ID.
		/// </summary>
		public Betriebskalender.SchichtModell.SchichtModell AktSchichtModell
		{
			get
			{
				if (aktSchichtmodell != null)
					return aktSchichtmodell;
				if (schichtmodellID != 0)
					return aktSchichtmodell = new Betriebskalender.SchichtModell.SchichtModell(schichtmodellID);
				return null;
			}
			set
			{
				aktSchichtmodell = value;
				schichtmodellID = value != null ? value.ID : 0;
			}
		}

		public int SchichtModellID
		{
			get { return schichtmodellID; }
		}

		public Betriebskalendar Schicht
		{
			get { return schicht; }
			set { schicht = value; }
		}

		public int SchichtmodellsetID
		{
			get { return schichtmodellsetID; }
		}

		public int TeilnehmerTypID
		{
			get { return teilnehmerTypID; }
		}

		public bool NochAktiv
		{
			get { return nochaktiv; }
			set { nochaktiv = value; }
		}

		/// <summary>
		/// Aktiv nur, wenn das Eintrittsdatum vor der Serverzeit liegt und kein Austrittsdatum
		/// oder ein späteres gesetzt ist.
		/// </summary>
		public bool AktivLautDatum
		{
			get
			{
				DateTime jetzt = User.Current.Datenbankverbindung.GetDateTime();
				return EintrittsDatum != null && !EintrittsDatum.IsNull && EintrittsDatum.Date < jetzt
					&& (AustrittsDatum == null || AustrittsDatum.IsNull || AustrittsDatum.Date > jetzt);
			}
		}

		/// <summary>Beim Speichern soll die Arbeitskraft der PPS angelegt werden.</summary>
		public bool PPSArbeitskraftAnlegen
		{
			get { return createPPSAK; }
			set { createPPSAK = value; }
		}

		/// <summary>Gibt zurück ob der Datensatz gelöscht ist.</summary>
		public bool Deleted
		{
			get { return deleted; }
		}

		/// <summary>Gibt zurück ob der Datensatz noch nicht gepeichert wurde.</summary>
		public bool IsNew
		{
			get { return isnew; }
		}

		/// <summary>Gibt zurück ob der Datensatz verändert wurde.</summary>
		public bool Modified
		{
			get { return modified; }
		}

		/// <summary>Gibt zurück ob der Datensatz im Editmode ist.</summary>
		public bool Editiermodus
		{
			get { return rowLocker != null && rowLocker.Editiermodus; }
		}
		#endregion

		#region "Methoden"
		/// <summary>Setzt den Datensatz auf verändert.</summary>
		public void SetModified()
		{
			modified = true;
		}

		/// <summary>Schließt den Edit-Modus.</summary>
		public void LeaveEditmode()
		{
			if (rowLocker != null)
				rowLocker.LeaveEditmode();
		}

		/// <summary>
		/// Liest die Bezeichnung der Schicht (Betriebskalender) in Schicht.Bezeichnung; 0 = keine.
		/// </summary>
		protected void LoadSchichtBezeichnung(int schichtID)
		{
			if (schichtID == 0)
			{
				this.schicht.Bezeichnung = "";
				return;
			}
			using (IDataReaderEx rd = dbConn.getResultReaderEx("SELECT aBezeichnung FROM betriebskalender WHERE BetriebskalendarID=?", new Parameter("BetriebskalendarID", schichtID)))
			{
				while (rd.Read())
					this.schicht.Bezeichnung = rd.GetString("aBezeichnung");
			}
		}

		/// <summary>
		/// Die Schichten des Schichtmodells am Wochentag des Datums (Montag = 1 … Sonntag = 7).
		/// </summary>
		public ZephirDataTable CobSchichtArtLaden(int schichtModellID, DateTime datum)
		{
			int wochentag = (int)datum.Date.DayOfWeek;
			if (wochentag == 0) wochentag = 7;
			string query = "SELECT DISTINCT modellaufbau.SchichtModellID, modellaufbau.SchichtID, modellaufbau.WochenTag, betriebskalender.BetriebskalendarID, betriebskalender.aBezeichnung "
				+ "FROM modellaufbau LEFT JOIN betriebskalender ON modellaufbau.SchichtID=betriebskalender.BetriebskalendarID "
				+ "WHERE modellaufbau.SchichtModellID=" + schichtModellID.ToString() + " AND modellaufbau.WochenTag=" + wochentag.ToString();
			ColumnDescriptor[] descr = new ColumnDescriptor[]
			{
				new ColumnDescriptor("BetriebskalendarID", "int"),
				new ColumnDescriptor("aBezeichnung", "string")
			};
			return new ZephirDataTable(User.Current.Datenbankverbindung, "betriebskalender", query, descr, "BetriebskalendarID");
		}

		/// <summary>
		/// Gibt die Länge der Schicht am Tag zurück; ein Tag ohne Schicht gibt TimeSpan.Zero.
		/// </summary>
		public TimeSpan Arbeitsstunden(DateTime datum)
		{
			DateTime von = DateTime.MinValue;
			DateTime bis = DateTime.MinValue;
			int schichtID = 0;
			if (Betriebskalendar.PersonalToSchicht(datum, this.id, ref schichtID, ref von, ref bis, this.teilnehmerTypID != TeilnehmerTyp.Leiharbeiter.ID))
				return bis - von;
			return TimeSpan.Zero;
		}

		/// <returns>True wenn der Mitarbeiter zu jedem Tag im angegeben Zeitraum einer Schicht zugewiesen ist.</returns>
		public bool SchichtZugeordnet(DateTime von, DateTime bis)
		{
			ZephirDataTable tbl = this.DataTableLvSchichtModell();
			for (DateTime tag = von.Date; tag <= bis; tag = tag.AddDays(1))
			{
				bool zugeordnet = false;
				foreach (ZephirDataRow row in tbl)
				{
					ZephirDate eintritt = row.GetZephirDate("Eintrittsdatum");
					ZephirDate austritt = row.GetZephirDate("Austrittsdatum");
					if (eintritt != null && !eintritt.IsNull && eintritt.Date <= tag
						&& (austritt == null || austritt.IsNull || austritt.Date >= tag))
					{
						zugeordnet = true;
						break;
					}
				}
				if (!zugeordnet) return false;
			}
			return true;
		}

		/// <summary>Anzahl der offenen Termine dieses Teilnehmers.</summary>
		public int GetAnzahlTermine()
		{
			if (dbConn == null) return 0;
			return Convert.ToInt32(dbConn.getScalar("SELECT COUNT(*) FROM termine WHERE dateDatum IS NOT NULL AND bErledigt=0 AND bDeleted=0 AND eTeilnehmerTyp=? AND TeilnehmerID=?",
				new Parameter("eTeilnehmerTyp", teilnehmerTypID), new Parameter("TeilnehmerID", id)));
		}

		/// <summary>Anzahl der Kontakte dieses Teilnehmers.</summary>
		public int GetAnzahlKontakte()
		{
			if (dbConn == null) return 0;
			return Convert.ToInt32(dbConn.getScalar("SELECT COUNT(*) FROM kontakte WHERE eTeilnehmerTyp=? AND TeilnehmerID=?",
				new Parameter("eTeilnehmerTyp", teilnehmerTypID), new Parameter("TeilnehmerID", id)));
		}

		/// <summary>
		/// Der Abschlussmonat ist der Monatsabschluss des Vormonats des Datums, wenn es ihn gibt,
		/// sonst der letzte Monatsabschluss. Ein neuer Datensatz oder einer ohne Jahresabschluss
		/// nimmt das Vorjahr des Datums, wenn es abgeschlossen ist, sonst den letzten Jahresabschluss.
		/// </summary>
		public void SetPeriodenabschluss(ZephirDate date)
		{
			DateTime vormonat = date.Date.AddMonths(-1);
			IList monat = dbConn.getSingleRow_Raw("SELECT IF(Jahr=0,1,Jahr),IF(Monat=0,1,Monat) FROM pmonatsabschluss WHERE Jahr=? AND Monat=?",
				new Parameter("Jahr", vormonat.Year), new Parameter("Monat", vormonat.Month));
			if (monat == null || monat.Count < 2)
				monat = dbConn.getSingleRow_Raw("SELECT IF(Jahr=0,1,Jahr),IF(Monat=0,1,Monat) FROM pmonatsabschluss ORDER BY Jahr DESC, Monat DESC LIMIT 1");
			if (monat != null && monat.Count >= 2)
				dtAbschlussmonat = new DateTime(Convert.ToInt32(monat[0]), Convert.ToInt32(monat[1]), 1);
			else
				dtAbschlussmonat = new DateTime();

			if (isnew || JabJahr == 0)
			{
				// Wenn der Eintritt nach dem gültigen Monatsabschluss liegt wird kein Jahresabschluss vom selben Jahr gebraucht sondern der vorhergehende
				int vorjahr = date.Date.AddYears(-1).Year;
				string vorjahrID = dbConn.gettext("SELECT UJahresabschlussID FROM ujahresabschluss WHERE Jahr=?", new Parameter("Jahr", vorjahr));
				JabJahr = vorjahrID == null ? LetzterJahresabschluss() : vorjahr;
			}
			else
			{
				JabJahr = LetzterJahresabschluss();
			}
		}

		/// <summary>Das Jahr des letzten Jahresabschlusses (0, wenn keiner besteht).</summary>
		private int LetzterJahresabschluss()
		{
			string jahr = dbConn.gettext("SELECT MAX(Jahr) FROM ujahresabschluss");
			return string.IsNullOrEmpty(jahr) ? 0 : int.Parse(jahr);
		}

		/// <summary>
		/// Legt über das PPS-Modul die Arbeitskraft an: art 1 für Personal, 2 für Leiharbeiter.
		/// Ein Fehler wird als ApplicationException mit der Meldung weitergegeben.
		/// </summary>
		protected void CreatePPSArbeitskraft(int art)
		{
			try
			{
				IPPSPersonalLoader loader = (IPPSPersonalLoader)ObjectSupport.ObjectLoader(Dlls.PPS, "PPS.Ressourcen.Arbeitskraft");
				this.pps = loader.CreatePPSArbeitskraft(this.id, art);
			}
			catch (Exception ex)
			{
				throw new ApplicationException(Sprachtools.Translate("Es ist ein Fehler beim Speichern des Mitarbeiters in der PPS aufgetreten!\nDetails:{0}", ex.Message));
			}
		}
		#endregion
	}
}
