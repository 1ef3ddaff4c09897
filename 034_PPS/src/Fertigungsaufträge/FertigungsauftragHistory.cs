/*
 * Represents one status or quantity entry of a production order position, stored as a row of the
 * Arbeitsgangstatus table, and loads, inserts, updates and deletes such rows. The public
 * constructor builds new entries with isNew set. Save inserts them and takes the generated ID, and
 * Update writes later changes by ID, falling back to Save while the entry is still new. GetHistory
 * loads all entries of an order and removes BDE entries of positions that carry a matching manual
 * full-quantity entry. It then recomputes the running Istmenge and Mehrarbeit per position in load
 * order and writes changed values back.
 */
using PPS.Ressourcen.Maschinen;
using PPS.Ressourcen.Mitarbeiter;
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using DatabaseLibrary;
using DatabaseLibrary.Misc;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Globalization;
using PPS.Fertigungsaufträge.Enum;

namespace PPS.Fertigungsaufträge
{
	public class FertigungsauftragHistory
	{
		FertigungsauftragPosition fap;
		DatabaseLibrary.ZephirDate dateEintrag;
		WertEinheit weausschuss;
		WertEinheit weistmenge;
		WertEinheit wemehrarbeit;
		WertEinheit wenacharbeit;
		WertEinheit wert;
		WertEinheit wesollmenge;
		private string arbeitskraftBezeichnung;
		private string maschinenBezeichnung;
		/// <summary>
		/// Marked as not serialisable; both fields are set only as a side effect of
		/// AuschussgrundDatenLaden.
		/// </summary>
		[ZephirNonSerialisableAttribute()]
		private DB_Connection dbConn;
		[ZephirNonSerialisableAttribute()]
		private User user;

		/// <summary>
		/// Wenn true wird der Eintrag bei der berechnung des aktuellen Status nicht beachtet, wird verwendet, da es sonst beim Ausschuss typen
		/// bei anderen als dem letzten auftreten zu Fehlern im AG-Status kommmen konnte
		/// </summary>
		public bool BeiBerechnungIgnorieren = false;

		/// <summary>
		/// Marks an entry as BDE input; Save stores it as 1 or 0, and GetHistory deletes such
		/// entries for positions that have a matching non-BDE full-quantity entry.
		/// </summary>
		public bool BDEEingabe = true;
		/// <summary>
		/// True while the entry has no database row yet; Save and Update use it to choose between
		/// insert and update, and Delete sets it back so Save could insert a deleted entry again.
		/// </summary>
		private bool isNew = false;
		/// <summary>
		/// Damit gibt man an ob der Eintrag sein Mengen etc. auf die Fap überträgt oder nicht, wird bei soetwas wie Zeitmessung verwendet,
		/// die Betrachtet sich nicht als Eintrag sondern nur als Zeit
		/// </summary>
		public bool IstVirtuell = false;

		public bool MarkedAsDeleted = false;

		/// <summary>
		/// For arbeitskraftID and maschinenID a value of 0 means no worker or machine;
		/// IstPersonaleintrag and IstMaschineneintrag test exactly that.
		/// </summary>
		private int arbeitskraftID;
		private int ausschussgrundID;
		private int eStatus;
		private int fahID;
		private int fapID;
		private int maschinenID;

		/// <summary>
		/// Aufgrund welcher Poolgröße dieser AG erstellt wurde (wichtig für die Kalkulierung der Ist-Menge der Ressource)
		/// </summary>
		public int PoolGröße;

		/// <summary>
		/// Used only by GetHistory, which fills the fields straight from the reader and leaves
		/// isNew false.
		/// </summary>
		private FertigungsauftragHistory()
		{
		}

		/// <summary>
		/// Copies IDs, names, status, date, all quantities, pool size, BDE flag and isNew field by
		/// field; IstVirtuell, MarkedAsDeleted and BeiBerechnungIgnorieren are not copied and start
		/// at their defaults.
		/// </summary>
		public FertigungsauftragHistory(FertigungsauftragHistory FAH)
		{
			fap = FAH.fap;
			fapID = FAH.fapID;
			fahID = FAH.fahID;
			maschinenID = FAH.maschinenID;
			arbeitskraftID = FAH.arbeitskraftID;
			arbeitskraftBezeichnung = FAH.arbeitskraftBezeichnung;
			maschinenBezeichnung = FAH.maschinenBezeichnung;
			eStatus = FAH.eStatus;
			dateEintrag = FAH.dateEintrag;
			wert = FAH.wert;
			wesollmenge = FAH.wesollmenge;
			weistmenge = FAH.weistmenge;
			weausschuss = FAH.weausschuss;
			wenacharbeit = FAH.wenacharbeit;
			wemehrarbeit = FAH.wemehrarbeit;
			PoolGröße = FAH.PoolGröße;
			BDEEingabe = FAH.BDEEingabe;
			isNew = FAH.isNew;
			ausschussgrundID = FAH.ausschussgrundID;
		}

		public FertigungsauftragHistory(int FapID, int ArbeitskraftID, int MaschinenID, ArbeitsgangStatus AGStatus, WertEinheit Menge, int PoolGröße, bool BDEEingabe)
		{
			this.FapID = FapID;
			this.arbeitskraftID = ArbeitskraftID;
			this.maschinenID = MaschinenID;

			// The status ID decides which quantity also receives Menge: 5 fills Ausschuss, 4
			// Nacharbeit and 13 Mehrarbeit; for any other ID only Wert is set below.
			if (AGStatus.ID == 5 && weausschuss == null)
				weausschuss = Menge;
			else if (AGStatus.ID == 4 && wenacharbeit == null)
				wenacharbeit = Menge;
			else if (AGStatus.ID == 13 && wemehrarbeit == null)
				wemehrarbeit = Menge;

			this.Status = AGStatus;
			// The entry time comes from the database connection of the current user, so
			// User.Current must be set before this constructor is called.
			this.EingetragenAm = new ZephirDate(User.Current.Datenbankverbindung.GetDateTime());
			this.Wert = Menge;
			this.PoolGröße = PoolGröße;
			this.BDEEingabe = BDEEingabe;
			this.ausschussgrundID = 0;

			isNew = true;
		}

		public ArbeitsgangStatus Status
		{
			get
			{
				// Only the status ID is stored; each read looks the status up again by that ID.
				return ArbeitsgangStatus.GetByID(this.eStatus);
			}
			set
			{
				this.eStatus = value.ID;
			}
		}

		public ZephirDate EingetragenAm
		{
			get
			{
				return this.dateEintrag;
			}
			set
			{
				this.dateEintrag = value;
			}
		}

		/// <summary>
		/// This getter and those of Istmenge, Mehrarbeit, Nacharbeit and Sollmenge never return
		/// null: a missing value is replaced by a new empty WertEinheit that is kept in the field,
		/// so merely reading changes the object.
		/// </summary>
		public WertEinheit Ausschuss
		{
			get
			{
				if (weausschuss != null)
					return weausschuss;
				else
				{
					weausschuss = new WertEinheit();
					return weausschuss;
				}
			}
			set
			{
				weausschuss = value;
			}
		}

		public WertEinheit Istmenge
		{
			get
			{
				if (weistmenge != null)
					return weistmenge;
				else
				{
					weistmenge = new WertEinheit();
					return weistmenge;
				}
			}
			set
			{
				weistmenge = value;
			}
		}

		public WertEinheit Mehrarbeit
		{
			get
			{
				if (wemehrarbeit != null)
					return wemehrarbeit;
				else
				{
					wemehrarbeit = new WertEinheit();
					return wemehrarbeit;
				}
			}
			set
			{
				wemehrarbeit = value;
			}
		}

		public WertEinheit Nacharbeit
		{
			get
			{
				if (wenacharbeit != null)
					return wenacharbeit;
				else
				{
					wenacharbeit = new WertEinheit();
					return wenacharbeit;
				}
			}
			set
			{
				wenacharbeit = value;
			}
		}

		public WertEinheit Sollmenge
		{
			get
			{
				if (wesollmenge != null)
					return wesollmenge;
				else
				{
					wesollmenge = new WertEinheit();
					return wesollmenge;
				}
			}
			set
			{
				wesollmenge = value;
			}
		}

		/// <summary>
		/// Unlike the other quantities this has no empty default; Save, Update and the GetHistory
		/// calculation read Wert.Wert and Wert.AktEinheit directly, so it must be set first.
		/// </summary>
		public WertEinheit Wert
		{
			get
			{
				return wert;
			}
			set
			{
				wert = value;
			}
		}

		public FertigungsauftragPosition Fap
		{
			get
			{
				return fap;
			}
			set
			{
				fap = value;
			}
		}

		public bool IsNew
		{
			get
			{
				return this.isNew;
			}
		}

		public bool IstMaschineneintrag
		{
			get
			{
				return this.MaschinenID != 0;
			}
		}

		public bool IstPersonaleintrag
		{
			get
			{
				return this.arbeitskraftID != 0;
			}
		}

		public bool IstZeitmeldung
		{
			get
			{
				return (EnumWrapper)this.Status == (EnumWrapper)ArbeitsgangStatus.Zeiterfassung || (EnumWrapper)this.Status == (EnumWrapper)ArbeitsgangStatus.Rüstzeit;
			}
		}

		/// <summary>
		/// Clamps PoolGröße to at least 1 in the field itself before returning it, so a pool size
		/// of 0 or -3 becomes 1 and stays 1.
		/// </summary>
		public decimal PoolGrößeDecimal
		{
			get
			{
				if (this.PoolGröße < 1)
					this.PoolGröße = 1;
				return (decimal)this.PoolGröße;
			}
		}

		public int ArbeitskraftID
		{
			get
			{
				return this.arbeitskraftID;
			}
		}

		public int AusschussgrundID
		{
			get
			{
				return ausschussgrundID;
			}
			set
			{
				ausschussgrundID = value;
			}
		}

		public int FapID
		{
			get
			{
				return this.fapID;
			}
			set
			{
				this.fapID = value;
			}
		}

		public int ID
		{
			get
			{
				return this.fahID;
			}
			set
			{
				this.fahID = value;
			}
		}

		public int MaschinenID
		{
			get
			{
				return this.maschinenID;
			}
		}

		/// <summary>
		/// Sort key for FertigungsauftragHistoryComparer: Zurückgemeldet and Mehrarbeit share 0,
		/// then Ausschuss 1, Nacharbeit 2, Zeiterfassung 3, Rüstzeit 4; any other status gets its
		/// ID plus 100, so a status with ID 7 gets 107 and, with a non-negative ID, sorts after the
		/// named ones.
		/// </summary>
		public int StatusSortiernummer
		{
			get
			{
				if (Status == ArbeitsgangStatus.Zurückgemeldet)
					return 0;
				else if (Status == ArbeitsgangStatus.Mehrarbeit)
					return 0;
				else if (Status == ArbeitsgangStatus.Ausschuss)
					return 1;
				else if (Status == ArbeitsgangStatus.Nacharbeit)
					return 2;
				else if (Status == ArbeitsgangStatus.Zeiterfassung)
					return 3;
				else if (Status == ArbeitsgangStatus.Rüstzeit)
					return 4;
				else
					return Status.ID + 100;
			}
		}

		public string ArbeitskraftName
		{
			get
			{
				return this.arbeitskraftBezeichnung;
			}
			set
			{
				this.arbeitskraftBezeichnung = value;
			}
		}

		public string Maschinenbezeichung
		{
			get
			{
				return this.maschinenBezeichnung;
			}
			set
			{
				this.maschinenBezeichnung = value;
			}
		}

		/// <summary>
		/// Both names read through Fap, which neither GetHistory nor the public constructor sets,
		/// so Fap must be assigned before they are used.
		/// </summary>
		public string PositionsName
		{
			get
			{
				return this.Fap.Bezeichnung;
			}
		}

		public string PositionsNummerText
		{
			get
			{
				return this.Fap.PositionsNummerText;
			}
		}

		/// <summary>
		/// Looks up a scrap reason by ID and returns its code at index 0 and its text in the
		/// language of User.Current.Mandant at index 1. Each index keeps its placeholder when there
		/// is no current user, the first query yields no code, the text is not found, or an
		/// ApplicationException is raised; other exceptions propagate.
		/// </summary>
		public string[] AuschussgrundDatenLaden(int AusschussgrundID)
		{
			string[] dataout = new string[2];
			dataout[0] = "AGcode";
			dataout[1] = "AGSprachVarBez";

			this.user = User.Current;

			if (this.user == null)
				return dataout;
			try
			{
				this.dbConn = this.user.Datenbankverbindung;

				IList row;

				row = this.dbConn.getSingleRow("SELECT aCode,TexteID FROM ausschussgrund WHERE AusschussgrundID=" + AusschussgrundID.ToString());

				if (row[0] != null)
				{
					dataout[0] = row[0].ToString();

					int sprachId = User.Current.Mandant.SprachID;

					// The second query uses the TexteID from the first row, converted to an
					// integer.
					row = this.dbConn.getSingleRow("SELECT aText FROM sprachtext WHERE TexteID=" +
						Convert.ToInt32(row[1]).ToString() + " AND SprachID=" + sprachId.ToString());

					if (row != null && row[0] != null)
						dataout[1] = row[0].ToString().ConvertToTextIfNot();
				}

				return dataout;
			}
			catch (ApplicationException dbEx)
			{
				// Reports the error and still returns the array, which keeps whatever was filled
				// in before the failure.
				ZephirEvents.Notification(dbEx);
				return dataout;
			}
		}

		/// <summary>
		/// Only entries that are already stored and not virtual are deleted; isNew is set first so
		/// the object counts as unsaved afterwards, and no SQL runs while the ID is 0.
		/// </summary>
		public void Delete()
		{
			if (this.isNew || this.IstVirtuell)
				return;

			this.isNew = true;

			if (fahID != 0)
				User.Current.Datenbankverbindung.nonquery("DELETE FROM Arbeitsgangstatus WHERE ArbeitsgangstatusID = " + this.fahID);
		}

		/// <summary>
		/// Inserts only while isNew and not virtual, so a second Save does nothing. Quantities are
		/// read through their getters, which turn missing values into empty ones; the status is
		/// passed as the ArbeitsgangStatus object and BDEEingabe as 1 or 0.
		/// </summary>
		public void Save()
		{
			if (!this.isNew || this.IstVirtuell)
				return;

			try
			{
				Parameter[] parameters = new Parameter[] {
				new Parameter("PositionID", this.FapID),
				new Parameter("arbeitskraftID", DB_Connection.NullsafeInt(this.ArbeitskraftID)),
				new Parameter("MaschinenID", DB_Connection.NullsafeInt(this.MaschinenID)),
				new Parameter("eStatus", this.Status),
				new Parameter("dateEintrag", this.EingetragenAm),
				new Parameter("Positionen", this.Wert.Wert),
				new Parameter("PositionenWE", this.Wert.AktEinheit),
				new Parameter("Istmenge", this.Istmenge.Wert),
				new Parameter("IstmengeWE", this.Istmenge.AktEinheit),
				new Parameter("Sollmenge", this.Sollmenge.Wert),
				new Parameter("SollmengeWE", this.Sollmenge.AktEinheit),
				new Parameter("Ausschuss", this.Ausschuss.Wert),
				new Parameter("AusschussgrundID", DB_Connection.NullsafeInt(this.ausschussgrundID)),
				new Parameter("AusschussWE", this.Ausschuss.AktEinheit),
				new Parameter("Nacharbeit", this.Nacharbeit.Wert),
				new Parameter("NacharbeitWE", this.Nacharbeit.AktEinheit),
				new Parameter("Mehrarbeit", this.Mehrarbeit.Wert),
				new Parameter("MehrarbeitWE", this.Mehrarbeit.AktEinheit),
				new Parameter("PoolSize", this.PoolGröße),
				new Parameter("bBDEEingabe", this.BDEEingabe == true ? 1:0)
				};

				// The generated row ID becomes this entry's ID, and isNew is cleared only after
				// the insert has returned.
				this.ID = User.Current.Datenbankverbindung.InsertValues_ID("ArbeitsgangStatus", parameters);
				this.isNew = false;
			}
			catch (Exception ex)
			{
				// Any failure is rethrown as ZephirException with a translated message that
				// carries the original message text.
				throw new ZephirException(Sprachtools.Translate("Fehler beim Sichern des Historyeintrages (BDE)!\n{0}", ex.Message));
			}
		}

		/// <summary>
		/// Virtual entries are never written; new ones are inserted through Save, and all others
		/// are updated in place by ID with the same column set as Save. Unlike Save, exceptions
		/// here are not wrapped.
		/// </summary>
		public void Update()
		{
			if (this.IstVirtuell)
				return;
			else if (this.isNew)
			{
				this.Save();
				return;
			}

			Parameter[] parameters = new Parameter[] {
				new Parameter("PositionID", this.FapID),
				new Parameter("arbeitskraftID", DB_Connection.NullsafeInt(this.ArbeitskraftID)),
				new Parameter("MaschinenID", DB_Connection.NullsafeInt(this.MaschinenID)),
				new Parameter("eStatus", this.Status),
				new Parameter("dateEintrag", this.EingetragenAm),
				new Parameter("Positionen", this.Wert.Wert),
				new Parameter("PositionenWE", this.Wert.AktEinheit),
				new Parameter("Istmenge", this.Istmenge.Wert),
				new Parameter("IstmengeWE", this.Istmenge.AktEinheit),
				new Parameter("Sollmenge", this.Sollmenge.Wert),
				new Parameter("SollmengeWE", this.Sollmenge.AktEinheit),
				new Parameter("Ausschuss", this.Ausschuss.Wert),
				new Parameter("AusschussgrundID", DB_Connection.NullsafeInt(this.ausschussgrundID)),
				new Parameter("AusschussWE", this.Ausschuss.AktEinheit),
				new Parameter("Nacharbeit", this.Nacharbeit.Wert),
				new Parameter("NacharbeitWE", this.Nacharbeit.AktEinheit),
				new Parameter("Mehrarbeit", this.Mehrarbeit.Wert),
				new Parameter("MehrarbeitWE", this.Mehrarbeit.AktEinheit),
				new Parameter("PoolSize", this.PoolGröße),
				new Parameter("bBDEEingabe", this.BDEEingabe == true ? 1:0)
				};

			User.Current.Datenbankverbindung.UpdateValues("ArbeitsgangStatus", " (ArbeitsgangStatusID = " + this.ID.ToString() + ") ", parameters);
		}

		/// <summary>
		/// Returns the IDs of all entries of one position as both key and value; DISTINCT keeps the
		/// SortedList from receiving a duplicate key, which Add would reject.
		/// </summary>
		public static SortedList<int, int> GetFahIDs(int FAPID)
		{
			SortedList<int, int> returnValue = new SortedList<int, int>();
			using (IDataReaderEx fahDeleteOnly = User.Current.Datenbankverbindung.getResultReaderEx("SELECT DISTINCT ArbeitsgangstatusID FROM Arbeitsgangstatus s WHERE s.positionID=" + FAPID.ToString()))
			{
				while (fahDeleteOnly.Read())
				{
					returnValue.Add(fahDeleteOnly.GetInt32("ArbeitsgangstatusID"), fahDeleteOnly.GetInt32("ArbeitsgangstatusID"));
				}
			}

			return returnValue;
		}

		/// <summary>
		/// Loads all entries of order AuftragID with worker and machine names and the position's
		/// fpSollmenge. The SQL ranks statuses (eStatus 1 first, then 13, 5, 4, 12, then 7 without
		/// a machine, then the rest) and sorts by position, entry date, that rank, worker and
		/// machine; the running totals below depend on this order.
		/// </summary>
		public static ArrayList GetHistory(int AuftragID)
		{
			ArrayList returnValue = new ArrayList();

			// hellper groups entries by position ID in load order; hellper2 collects position IDs
			// whose BDE entries are to be removed, possibly more than once.
			Dictionary<int, List<FertigungsauftragHistory>> hellper = new Dictionary<int, List<FertigungsauftragHistory>>();

			ArrayList hellper2 = new ArrayList();

			string sql = @"SELECT * FROM (SELECT s.*, rhAK.aBezeichnung AS bezAK, rhMasch.aBezeichnung AS bezMasch, pos.fpSollmenge, pos.fpSollmengeWE, 
				IF (s.eStatus = 1,1,IF (s.eStatus = 13,2,IF (s.eStatus = 5,3,IF (s.eStatus = 4,4,IF (s.eStatus = 12,5,IF (s.eStatus = 7 AND s.MaschinenID IS NULL,6,7)))))) AS statussort
				FROM Arbeitsgangstatus s JOIN fertigungsauftragsposition pos ON s.positionID = pos.PositionID
				LEFT JOIN Arbeitskraft ak ON s.arbeitskraftID = ak.arbeitskraftID
				LEFT JOIN RessourcenHeader rhAK ON rhAK.RessourcenHeaderID = ak.RessourcenHeaderID
				LEFT JOIN Maschine m ON s.MaschinenID = m.MaschinenID
				LEFT JOIN RessourcenHeader rhMasch ON rhMasch.RessourcenHeaderID = m.RessourcenHeaderID
				WHERE pos.AuftragID = " + AuftragID.ToString() + @") AS tabl
				ORDER BY tabl.positionID ASC, tabl.dateEintrag ASC, tabl.statussort ASC, tabl.arbeitskraftID, tabl.MaschinenID";
			using (IDataReaderEx IDREx = User.Current.Datenbankverbindung.getResultReaderEx(sql))
			{
				while (IDREx.Read())
				{
					FertigungsauftragHistory fah = new FertigungsauftragHistory();
					fah.fapID = IDREx.GetInt32("positionID");
					fah.fahID = IDREx.GetInt32("ArbeitsgangstatusID");
					fah.arbeitskraftID = IDREx.GetNullsafeInt("arbeitskraftID");
					fah.maschinenID = IDREx.GetNullsafeInt("maschinenID");
					fah.arbeitskraftBezeichnung = IDREx.GetString("bezAK");
					fah.maschinenBezeichnung = IDREx.GetString("bezMasch");
					fah.eStatus = IDREx.GetInt32("eStatus");
					fah.dateEintrag = IDREx.GetZephirDate("dateEintrag");
					fah.wert = IDREx.GetWertEinheit("positionen");
					fah.weistmenge = IDREx.GetWertEinheit("Istmenge");
					fah.wesollmenge = IDREx.GetWertEinheit("Sollmenge");
					fah.Mehrarbeit = IDREx.GetWertEinheit("Mehrarbeit");
					fah.Ausschuss = IDREx.GetWertEinheit("Ausschuss");
					fah.ausschussgrundID = IDREx.GetNullsafeInt("AusschussgrundID");
					fah.Nacharbeit = IDREx.GetWertEinheit("Nacharbeit");
					fah.BDEEingabe = (IDREx.GetInt16("bBDEEingabe") == 1);
					fah.PoolGröße = IDREx.GetInt32("PoolSize");

					// Stored pool sizes below 1 are read as 1.
					if (fah.PoolGröße < 1)
						fah.PoolGröße = 1;

					// A non-BDE entry with neither worker nor machine whose Wert equals the
					// position's fpSollmenge marks the position, so its BDE entries are deleted
					// below.
					if (!fah.BDEEingabe && fah.arbeitskraftID == 0 && fah.maschinenID == 0 && IDREx.GetWertEinheit("fpSollmenge") == fah.wert)
						hellper2.Add(fah.fapID);

					fah.isNew = false;

					List<FertigungsauftragHistory> tempList;
					if (!hellper.ContainsKey(fah.fapID))
					{
						tempList = new List<FertigungsauftragHistory>();
						hellper.Add(fah.fapID, tempList);
					}
					else
						tempList = hellper[fah.fapID];

					tempList.Add(fah);


				}
			}

			// For each marked position every BDE entry is deleted from the table and from the
			// list; iterating backwards keeps the indexes valid while removing. A position listed
			// twice finds nothing left to delete the second time.
			foreach (int fehlerID in hellper2)
			{
				if (hellper.ContainsKey(fehlerID))
				{
					List<FertigungsauftragHistory> currentAktEntrys = hellper[fehlerID];
					for (int i = currentAktEntrys.Count - 1; i >= 0; i--)
					{
						if (currentAktEntrys[i].BDEEingabe)
						{
							User.Current.Datenbankverbindung.nonquery("DELETE FROM Arbeitsgangstatus WHERE ArbeitsgangstatusID = " + currentAktEntrys[i].ID);
							currentAktEntrys.RemoveAt(i);
						}
					}
				}
			}

			foreach (KeyValuePair<int, List<FertigungsauftragHistory>> hellpPair in hellper)
			{
				if (hellpPair.Value != null)
				{
					List<FertigungsauftragHistory> currentAktEntrys = hellpPair.Value;


					// Running totals, reset for each position: menge for quantities, ruestzeit for
					// setup time, zeitmeldungA and zeitmeldungM for worker and machine time.
					WertEinheit menge = null;
					WertEinheit ruestzeit = null;
					WertEinheit zeitmeldungA = null;
					WertEinheit zeitmeldungM = null;

					for (int i = 0; i < currentAktEntrys.Count; i++)
					{
						FertigungsauftragHistory currentAktEntry = currentAktEntrys[i];
						if (currentAktEntry.Status == ArbeitsgangStatus.Mehrarbeit || currentAktEntry.Status == ArbeitsgangStatus.Zurückgemeldet ||
							 currentAktEntry.Status == ArbeitsgangStatus.Ausschuss || currentAktEntry.Status == ArbeitsgangStatus.Nacharbeit)
						{
							try
							{
								// Zurückgemeldet and Mehrarbeit add their Wert, Ausschuss
								// subtracts it, and Nacharbeit adds zero in the same unit.
								WertEinheit addvalue = null;
								if (currentAktEntry.Status == ArbeitsgangStatus.Mehrarbeit)
									addvalue = new WertEinheit(currentAktEntry.Wert);
								if (currentAktEntry.Status == ArbeitsgangStatus.Zurückgemeldet)
									addvalue = new WertEinheit(currentAktEntry.Wert);
								if (currentAktEntry.Status == ArbeitsgangStatus.Ausschuss)
									addvalue = new WertEinheit(0 - currentAktEntry.Wert.Wert, currentAktEntry.Wert.AktEinheit);
								if (currentAktEntry.Status == ArbeitsgangStatus.Nacharbeit)
									addvalue = new WertEinheit(0, currentAktEntry.Wert.AktEinheit);

								if (menge == null)
									menge = new WertEinheit(addvalue);
								else
									menge = menge + addvalue;

								// Istmenge becomes the running quantity capped at the entry's
								// Sollmenge, and Mehrarbeit becomes the part above it, never
								// negative. Example with Sollmenge 100: reports of 60 and then 50
								// give Istmenge 60 with Mehrarbeit 0, then Istmenge 100 with
								// Mehrarbeit 10; a following Ausschuss of 5 gives 100 and 5.
								WertEinheit sollMenge = currentAktEntry.Sollmenge < menge ?
									new WertEinheit(currentAktEntry.Sollmenge) :
									new WertEinheit(menge);

								WertEinheit diffMenge = menge - currentAktEntry.Sollmenge;
								if (diffMenge.Wert < 0)
									diffMenge.Wert = 0;

								WertEinheit deltaMenge = sollMenge - currentAktEntry.Istmenge;
								WertEinheit deltaMehrarbeit = diffMenge - currentAktEntry.Mehrarbeit;
								// The row is written back only when a value actually changed; any
								// exception in this block is swallowed, so that entry keeps its
								// values and the loop goes on.
								if (deltaMenge.Wert != 0 || deltaMehrarbeit.Wert != 0)
								{
									currentAktEntry.Istmenge = sollMenge;
									currentAktEntry.Mehrarbeit = diffMenge;
									currentAktEntry.Update();
								}
							}
							catch
							{
							}
						}
						else if (currentAktEntry.Status == ArbeitsgangStatus.Rüstzeit)
						{
							try
							{
								if (ruestzeit == null)
									ruestzeit = new WertEinheit(0, currentAktEntry.Wert.AktEinheit);

								// Only worker entries add to the setup total, but every setup
								// entry, machine entries included, gets the running total as
								// Istmenge.
								if (currentAktEntry.IstPersonaleintrag)
									ruestzeit += currentAktEntry.Wert;

								WertEinheit delta = ruestzeit - currentAktEntry.Istmenge;
								if (delta.Wert != 0)
								{
									currentAktEntry.Istmenge = ruestzeit;
									currentAktEntry.Update();
								}
							}
							catch
							{
							}
						}
						else if (currentAktEntry.Status == ArbeitsgangStatus.Zeiterfassung)
						{
							//Sollte es eine Maschinenzeitmeldung sein dann steht die ArK-ID im null und vice verca
							try
							{
								if (zeitmeldungA == null)
									zeitmeldungA = new WertEinheit(0, currentAktEntry.Wert.AktEinheit);
								if (zeitmeldungM == null)
									zeitmeldungM = new WertEinheit(0, currentAktEntry.Wert.AktEinheit);

								// Worker and machine times run in separate totals; an entry with
								// both IDs adds to both but is compared with the worker total, and
								// one with neither gets a delta of 0 and is not written.
								if (currentAktEntry.IstPersonaleintrag)
									zeitmeldungA += currentAktEntry.Wert;
								if (currentAktEntry.IstMaschineneintrag)
									zeitmeldungM += currentAktEntry.Wert;

								WertEinheit deltaZeit = new WertEinheit(0, currentAktEntry.Wert.AktEinheit);
								if (currentAktEntry.IstPersonaleintrag)
									deltaZeit = zeitmeldungA - currentAktEntry.Istmenge;
								else if (currentAktEntry.IstMaschineneintrag)
									deltaZeit = zeitmeldungM - currentAktEntry.Istmenge;

								if (deltaZeit.Wert != 0)
								{
									// Adding the delta sets Istmenge to the matching running
									// total.
									currentAktEntry.Istmenge += deltaZeit;
									currentAktEntry.Update();
								}
							}
							catch
							{
							}
						}
					}

					// The corrected entries of each position are appended as one block.
					returnValue.AddRange(currentAktEntrys);
				}
			}

			return returnValue;
		}
	}
}
