/*
 * Aktion represents one row of the table "aktionen": a name, a type, an optional letter template,
 * user report, customer and contact, remarks and a flag. It loads, saves and deletes that row
 * through the current user's database connection. Edit locks go through a DataRowLocker, which
 * exists only once the record has an ID. Durchführen collects recipients from a report, a customer
 * or a contact and can expand companies into their contacts flagged for post. It then sends
 * e-mail, or creates one letter or a serial letter.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Collections;
using System.Linq;

using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;

using WaWi.Geschäftspartner;
using WaWi.Geschäftspartner.Ansprechpartner;

using WindowsControlLibrary.Base;
using WaWi.Berichtsgenerator;
using WaWi.Aktionen;
using WindowsControlLibrary.Berichtsgenerator;
using Fenvito.Dal.Schema;
using WindowsControlLibrary.Globalization;

namespace AktionenModul
{
	public class Aktion: ILockableDatensatz
	{
		/// <summary>
		/// Both are taken from the current user in each constructor, and every query and write of
		/// this instance goes through dbConn.
		/// </summary>
		public Benutzerverwaltung.User user;
		public DB_Connection dbConn;
        private int id;
        private string bezeichnung;
        private WaWi.Postbuch.Vorlage vorlage;
        private BenutzerReport suche;
		private Geschäftspartner sucheKunde;
		private Ansprechpartner ansppartner;
		private AktionsTyp typ;
        /// <summary>
        /// Persisted in the column bAnsprechpartner; Durchführen does not read it and takes its own
        /// flag argument instead.
        /// </summary>
        private Boolean bAnsprechpartner = false;
		private Modul modul;
        /// <summary>
        /// isNew is true only for instances built without an ID and is cleared by the first
        /// successful Save.
        /// </summary>
        private bool isNew;
        private Boolean isModified;
        private bool isDeleted;

        /// <summary>
        /// Stays null for a new record until Save has inserted it and obtained an ID, because the
        /// locker is keyed on that ID.
        /// </summary>
        private DataRowLocker rowVersionInfo;

        public int ID
        {
            get { return id; }
        }

        public string Bezeichnung
        {
            get { return bezeichnung; }
            set { bezeichnung = value; }
        }

        public WaWi.Postbuch.Vorlage Vorlage
        {
            get { return vorlage; }
            set { vorlage = value; }
        }

        public BenutzerReport Bericht
        {
            get { return suche; }
            set { suche = value; }
        }

        public Geschäftspartner Kunde
        {
            get { return sucheKunde; }
            set { sucheKunde = value; }
        }

        public Ansprechpartner AnspPartner
        {
            get { return ansppartner; }
            set { ansppartner = value; }
        }

        public AktionsTyp Aktionstyp
        {
            get { return typ; }
            set { typ = value; }
        }

        public bool IsNew
        {
            get
            {
                return this.isNew;
            }
        }

        public bool IsDeleted
        {
            get
            {
                return this.isDeleted;
            }
        }

        public Boolean Modified
        {
            get
            {
                return this.isModified;
            }
        }

        /// <summary>
        /// A record with no locker (new and unsaved) always counts as editable; otherwise the
        /// locker decides.
        /// </summary>
        public bool Editiermodus
        {
            get
            {
                return this.rowVersionInfo == null || this.rowVersionInfo.Editiermodus;
            }
        }

        private string bemerkungen = null;
        public string Bemerkungen
        {
            get
            {
                return this.bemerkungen;
            }
            set
            {
                this.bemerkungen = value;
            }
        }

        public Boolean BAnsprechpartner
        {
            get
            {
                return this.bAnsprechpartner;
            }
            set
            {
                this.bAnsprechpartner = value;
            }
        }

		/// <summary>
		/// New, unsaved action: ID is 0, there is no locker, and it starts as modified so that
		/// callers treat it as needing a Save.
		/// </summary>
		public Aktion(Modul modul)
		{
			user = Benutzerverwaltung.User.Current;
			dbConn = user.Datenbankverbindung;

			this.modul = modul;
			this.isNew = true;
			this.isModified = true;
		}

		/// <summary>
		/// The locker is created before Load, and Load throws an ApplicationException if no row has
		/// this ID, so a constructed instance always reflects an existing row.
		/// </summary>
		public Aktion(Modul modul, int id)
		{
			this.user = Benutzerverwaltung.User.Current;
			this.dbConn = user.Datenbankverbindung;

			this.id = id;
			this.modul = modul;

            this.rowVersionInfo = this.CreateDataRowLocker();

			this.Load();
		}

		/// <summary>
		/// Reads one row by aktionsID. For each reference column, GetNullsafeInt turns NULL into 0,
		/// and 0 is taken to mean no reference; for example, a NULL vorlageID gives 0, so vorlage
		/// becomes null.
		/// </summary>
		private void Load()
		{
			string query = "SELECT * FROM aktionen WHERE aktionsID=" + id;
			using (IDataReaderEx reader = this.dbConn.getResultReaderEx(query))
			{
				if (!reader.Read())
				{
					throw new ApplicationException(Sprachtools.Translate("Die gesuchte Aktion konnte nicht gefunden werden."));
				}

                this.bezeichnung = reader.GetString("aBezeichnung");
				this.typ = AktionsTyp.GetByID(reader.GetInt32("eTyp"));

				int vorlagenID = reader.GetNullsafeInt("vorlageID");
				if (vorlagenID != 0)
				{
					vorlage = new WaWi.Postbuch.Vorlage(user, vorlagenID);
				}
				else
				{
					vorlage = null;
				}

				int reportID = reader.GetNullsafeInt("BenutzerReportID");
				if (reportID != 0)
				{
					this.suche = new BenutzerReport(reportID);
				}
				else
				{
					this.suche = null;
				}

                int kundenID = reader.GetNullsafeInt("KundeID");
                if (kundenID != 0)
                {
                    this.sucheKunde = Geschäftspartner.GetGeschäftspartner(kundenID);
                }
                else
                {
                    this.sucheKunde = null;
                }

                int anspID = reader.GetNullsafeInt("AnspID");
                if (anspID != 0)
                {
                    this.ansppartner = new Ansprechpartner(Benutzerverwaltung.User.Current, anspID);
                }
                else
                {
                    this.ansppartner = null;
                }
                bAnsprechpartner = reader.GetBoolean("bAnsprechpartner");
				this.bemerkungen = reader.GetString("aBemerkung");
			}
		}

		/// <summary>
		/// Writes all fields inside one transaction: it inserts when isNew is set, otherwise it
		/// updates the row with this ID.
		/// </summary>
		public void Save()
		{
			try
			{
				this.dbConn.BeginTransaction();

				// Each missing reference is written as a database NULL, mirroring Load, which
				// turns NULL or 0 back into null.
				Parameter parVorlagenID;
				if (vorlage == null)
				{
					parVorlagenID = new Parameter("vorlageID", null);
				}
				else
				{
					parVorlagenID = new Parameter("vorlageID", vorlage.ID);
				}

                Parameter berichtID;
				if (this.suche == null)
				{
                    berichtID = new Parameter("BenutzerReportID", null);
				}
				else
				{
                    berichtID = new Parameter("BenutzerReportID", this.suche.ID);
				}

                Parameter kundeID;
                if (this.sucheKunde == null)
                {
                    kundeID = new Parameter("KundeID", null);
                }
                else
                {
                    kundeID = new Parameter("KundeID", this.sucheKunde.ID);
                }

                Parameter anspID;
                if (this.ansppartner == null)
                {
                    anspID = new Parameter("AnspID", null);
                }
                else
                {
                    anspID = new Parameter("AnspID", this.ansppartner.ID);
                }

                Parameter parBezeichnung;
                if (bezeichnung == null)
                {
                    parBezeichnung = new Parameter("aBezeichnung", null);
                }
                else
                {
                    parBezeichnung = new Parameter("aBezeichnung", bezeichnung);
                }

				Parameter parTyp;
				// A null type is stored as the value 1, so a saved row always has an eTyp.
				if (this.typ == null)
				{
					parTyp = new Parameter("eTyp", 1);
				}
				else
				{
					parTyp = new Parameter("eTyp", this.typ);
				}

				Parameter bemerkung;
				// Null remarks are stored as an empty string rather than NULL.
				if (this.bemerkungen == null)
				{
					bemerkung = new Parameter("aBemerkung", "");
				}
				else
				{
					bemerkung = new Parameter("aBemerkung", this.bemerkungen);
				}

                Parameter ansprechpartner;
                if (!bAnsprechpartner)
                {
                    ansprechpartner = new Parameter("bAnsprechpartner", 0);
                }
                else
                {
                    ansprechpartner = new Parameter("bAnsprechpartner", bAnsprechpartner);
                }

                Parameter[] parameter = { parBezeichnung, parTyp, parVorlagenID, berichtID, kundeID, anspID, bemerkung, ansprechpartner};

				// InsertValues_ID returns the new key; only then can the locker be created, and
				// QueryEditmode both takes the edit lock and reloads the fields from the inserted
				// row.
				if (this.isNew)
				{
					this.id = this.dbConn.InsertValues_ID("aktionen", parameter);

                    this.rowVersionInfo = this.CreateDataRowLocker();
                    this.QueryEditmode();
				}
				else
				{
					this.dbConn.UpdateValues("aktionen", "aktionsID=" + this.id, parameter);
				}

                // Runs after both insert and update and before Commit, so the locker's change mark
                // is part of the same transaction.
                this.rowVersionInfo.Modify();
				this.dbConn.Commit();

				this.isNew = false;
				this.isModified = false;
			}
			catch (Exception ex)
			{
				this.dbConn.Rollback();
				throw new ApplicationException(ex.Message);
			}
		}

		/// <summary>
		/// Deletes without a transaction. Any database error is reported as "in use", and the flags
		/// change only when the delete succeeds.
		/// </summary>
		public void Delete()
		{
			try
			{
				dbConn.DeleteRow("aktionen", "aktionsID=" + this.id);
				this.isDeleted = true;
				this.isModified = false;

			}
			catch (Exception)
			{
				throw new ApplicationException(Sprachtools.Translate("Diese Aktion kann nicht gelöscht werden da sie bereits verwendet wird."));
			}
		}

        /// <summary>
        /// Discards the modified state and releases the edit lock; the field values are not
        /// reloaded.
        /// </summary>
        public void Reject()
        {
            this.isModified = false;
            this.LeaveEditmode();
        }

		public void SetModified()
		{
			this.isModified = true;
		}

		/// <summary>
		/// Removes every entry whose EMail is null or empty. After a RemoveAt, i is stepped back so
		/// that the element shifted into position i is checked too; for example, in [a, "", b] the
		/// empty entry at 1 is removed and b, now at 1, is checked next.
		/// </summary>
		private void EinträgeOhneEmailEntfernen(ref List<IKontaktObjekt> liste)
		{
			for (int i = 0; i < liste.Count; ++i)
			{
				if (liste.Count == 0)
				{
					return;
				}
				if (i < 0)
				{
					i = 0;
				}
				if (String.IsNullOrEmpty(liste[i].EMail))
				{
					liste.RemoveAt(i);
					--i;
				}
			}
		}

        /// <summary>
        /// Runs the action with the passed values, not the stored fields. At least one of report,
        /// customer or the contact flag must be given, along with a type, and a letter also needs a
        /// template. A contact passed alone, with the flag false, still fails this check.
        /// </summary>
        public void Durchführen(BenutzerReport bericht, object kunde, object ansppartner, AktionsTyp typ, WaWi.Postbuch.Vorlage vorlage, string betreff, string ihrZeichen, string unserZeichen, string anhänge, string nachricht, bool ansprechpartner)
		{
			if ((bericht == null && kunde == null && !ansprechpartner)
				|| typ == null
                || (typ == AktionsTyp.Brief && vorlage == null))
			{
				throw new ApplicationException(Sprachtools.Translate("Die Aktion kann nicht durchgeführt werden da noch nicht alle Angaben gemacht wurden."));
			}

			// Holds a mix of Ansprechpartner and Geschäftspartner objects, the two kinds of
			// recipient that the later steps accept.
			IList tempListe = new ArrayList();
			if (bericht != null)
			{
                List<BoundBenutzerlistenFeld> felder = new List<BoundBenutzerlistenFeld>();
                // The report must contain joins under the aliases "ap" and "k". From them it
                // selects the contact ID and the customer ID as the two output fields of the
                // query.
                BoundBenutzerlistenFeld daten = bericht.TableJoins["ap"].GetBoundBenutzerlistenFeld(new AnsprechpartnerTable("ap").AnspID);
                BoundBenutzerlistenFeld datenKunde = bericht.TableJoins["k"].GetBoundBenutzerlistenFeld(new AnsprechpartnerTable("k").KundenID);
				felder.Add(daten);
                felder.Add(datenKunde);

                // This sets the flag on the bericht argument that the query is built from.
                bericht.EindeutigeDatensätze = true;
                
				// The generated query returns these two ID columns for every row matched by the
				// report.
				Querygenerator query = new Querygenerator(bericht, felder, new List<string>(), 0, System.Windows.Forms.SortOrder.None);
                string abfrage = query.QueryString;
				WindowsControlLibrary.SpecialControls.ProgressDialoge.TimeProgress fortschrittsanzeige = null;
                try
                {
                    using (IDataReaderEx reader = this.dbConn.getResultReaderEx(abfrage))
                    {
                        // A progress dialog is shown only for more than 100 rows, with its range
                        // set to the row count, so that each row advances it by one.
                        if (reader.Rows > 100)
                        {
                            fortschrittsanzeige = new WindowsControlLibrary.SpecialControls.ProgressDialoge.TimeProgress(true, true, false);
                            fortschrittsanzeige.SetDescription("Bitte warten...");
                            fortschrittsanzeige.SetDetailDescription("Analysiere Adressen der Empfänger");
                            fortschrittsanzeige.SetRange(0, reader.Rows);
                            fortschrittsanzeige.Show();
                        }

                        while (reader.Read())
                        {
                            if (fortschrittsanzeige != null)
                            {
                                fortschrittsanzeige.Increment(1);
                            }
                            // A row becomes a contact if its contact ID is non-zero, otherwise a
                            // company if its customer ID is non-zero; rows where both are 0 add
                            // nothing.
                            if (reader.GetNullsafeInt(daten.Alias) != 0)
                            {
                                tempListe.Add(new Ansprechpartner(this.user, reader.GetNullsafeInt(daten.Alias)));
                            }
                            else if (reader.GetNullsafeInt(datenKunde.Alias) != 0)
                            {
                                tempListe.Add(Geschäftspartner.GeschäftspartnerLaden(reader.GetNullsafeInt(datenKunde.Alias)));
                            }
                            // Cancelling in the dialog ends the whole action without sending
                            // anything; the finally block closes the dialog.
                            if (fortschrittsanzeige != null && fortschrittsanzeige.IsAborting)
                            {
                                return;
                            }
                        }
                        if (fortschrittsanzeige != null)
                        {
                            fortschrittsanzeige.Close();
                            fortschrittsanzeige = null;
                        }
                    }
                }
                finally
                {
                    if (fortschrittsanzeige != null)
                    {
                        fortschrittsanzeige.Close();
                        fortschrittsanzeige = null;
                    }
                }
			}

			// A passed customer is added only when no contact is passed, so a contact takes the
			// place of its customer.
			if (kunde != null && ansppartner == null)
			{
				tempListe.Add(kunde);
			}
			if (ansppartner != null)
			{
				tempListe.Add(ansppartner);
			}
			// With the flag set, companies in the list are expanded into their contacts flagged
			// for post (see PostAnsprechpartnerHinzufügen).
			if (ansprechpartner)
			{
				tempListe = this.PostAnsprechpartnerHinzufügen(tempListe);
			}

			if (tempListe.Count == 0)
			{
				throw new ApplicationException(Sprachtools.Translate("Die Aktion kann nicht gestartet werden da die Empfängerliste leer ist."));
			}

			// For e-mail, each recipient is wrapped as a contact object. Entries without an
			// address are dropped, and the user is told and the method returns if none remain.
			// Duplicate addresses are removed before a single SendMail call.
			if (typ == AktionsTyp.EMail)
			{
				List<IKontaktObjekt> liste = new List<IKontaktObjekt>(tempListe.Count);
				for (int i = 0; i < tempListe.Count; ++i)
				{
					liste.Add(new KontaktObjekt(tempListe[i], dokumentTyp.Email));
				}
				this.EinträgeOhneEmailEntfernen(ref liste);
				if (liste.Count < 1)
				{
					System.Windows.Forms.MessageBox.Show("Es sind keine Empfängeradressen vorhanden", "Abbruch",
						System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Question);
					return;

				}
				this.DoppelteEmailEmpfängerEntfernen(ref liste);
				WaWi.Postbuch.Post.SendMail(liste, betreff, nachricht, anhänge, null, null);
			}
			else if (typ == AktionsTyp.Brief)
			{
				List<IKontaktObjekt> liste = new List<IKontaktObjekt>(tempListe.Count);
				for (int i = 0; i < tempListe.Count; ++i)
				{
					liste.Add(new KontaktObjekt(tempListe[i], dokumentTyp.Brief));
				}
                
				// Recipients with the same address are merged first; exactly one remaining
				// recipient gets a single letter, and two or more get a serial letter from the
				// same template.
				tempListe = WaWi.Postbuch.Post.DoppelteAdressenEliminieren(tempListe.Cast<Fenvito.Personen.IPerson>().ToList());
				if (tempListe.Count < 1)
				{
					System.Windows.Forms.MessageBox.Show("Es sind keine Empfängeradressen vorhanden", "Abbruch",
						System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Question);
					return;

				}
				if (tempListe.Count == 1)
				{
					WaWi.Postbuch.Post.ErstelleBriefMitEintrag(null, vorlage, (Fenvito.Personen.IPerson)tempListe[0], betreff,
					 nachricht, ihrZeichen, unserZeichen, true);
				}
				else
				{
					WaWi.Postbuch.Post.ErstelleSerienbriefMitEintrag(null, vorlage, (List<Fenvito.Personen.IPerson>)tempListe, betreff,
						nachricht, ihrZeichen, unserZeichen, true);
				}
			}
			else
			{
				// Only the e-mail and letter types are handled; any other type throws.
				throw new NotSupportedException();
			}
		}

		/// <summary>
		/// For each entry, removes every later entry with the same EMail. The comparison is an
		/// exact, case-sensitive string equality, so two addresses that differ only in letter case
		/// both stay.
		/// </summary>
		private void DoppelteEmailEmpfängerEntfernen(ref List<IKontaktObjekt> liste)
		{
			for (int i = 0; i < liste.Count; ++i)
			{
				if (liste.Count == 0)
				{
					return;
				}
				if (i < 0)
				{
					i = 0;
				}
				string email = liste[i].EMail;
				for (int j = i + 1; j < liste.Count; ++j)
				{
					if (liste[j].EMail == email)
					{
						liste.RemoveAt(j);
						--i;
					}
				}
			}
		}

		/// <summary>
		/// Splits the input into contacts, which are kept and queue their company, and everything
		/// else, which is treated as a company. A company with contacts adds those of them flagged
		/// for post that are not in the input by ID. A company without contacts is added itself.
		/// Example: input [contact 5 of firm A], with A's contacts 5 and 7 both flagged, gives [5,
		/// 7].
		/// </summary>
		private IList PostAnsprechpartnerHinzufügen(IList list)
		{
			IList personenListe = new ArrayList();
			IList firmenListe = new ArrayList();
			IList tempListe = new ArrayList();
			 
			foreach (object entry in list)			
			{
				if (entry.GetType()==typeof(Ansprechpartner))
				{
					Ansprechpartner anspPartner = new Ansprechpartner();
					anspPartner = (Ansprechpartner)entry;
					personenListe.Add(entry);
					firmenListe.Add(anspPartner.Firma);

				}
				else
				{
					firmenListe.Add(entry);
				}
			}

			// A company that has contacts, none of them flagged for post, contributes nothing. A
			// company queued twice (two input contacts of the same firm) adds its flagged contacts
			// twice.
			foreach (Geschäftspartner geschPartner in firmenListe )
			{
				if (geschPartner.Ansprechpartner.Count>0)
				{
					foreach (Ansprechpartner anspPartner in geschPartner.Ansprechpartner)
					{
						if (anspPartner.Post)
						{
							bool anspIstDoppelt = false;
							foreach (Ansprechpartner anspList in personenListe)
							{
								if (anspList.ID == anspPartner.ID)
								{
									anspIstDoppelt=true;
								}
							}
							if (!anspIstDoppelt)
							{
								tempListe.Add(anspPartner);
							}
						}
					}
				}
				else
				{
					tempListe.Add(geschPartner);
				}
			}
			foreach(Object obj in tempListe)
			{
				personenListe.Add(obj);
			}			
			// Input contacts come first, followed by the added contacts and companies in queue
			// order.
			return personenListe;
		} 

		/// <summary>
		/// Keeps contacts as they are and replaces each company with its first contact flagged for
		/// post. The company itself stays when it has no contacts or none of them is flagged.
		/// </summary>
		private IList KundeDurchAnsprechpartnerErsetzen(IList liste)
		{
			IList geschPartnerListe = new ArrayList();
			IList anspListe = new ArrayList();

			foreach (object i in liste)
			{
				if (i.GetType()==typeof(Ansprechpartner))
				{
					anspListe.Add(i);
				}
				else
				{
					geschPartnerListe.Add(i);
				}
			}
			bool anspVorhanden;
			foreach (Geschäftspartner geschPartner in geschPartnerListe)
			{			
				if (geschPartner.Ansprechpartner.Count==0)
				{
					anspListe.Add(geschPartner);
				}
				else
				{
					anspVorhanden = false;
					foreach(Ansprechpartner ansp in geschPartner.Ansprechpartner)
					{
						if (ansp.Post)
						{
							anspListe.Add(ansp);
							anspVorhanden=true;
							break;
						}
					}
					if (!anspVorhanden)
					{
						anspListe.Add(geschPartner);
					}
				}
			}
			return anspListe;
		}

        // Zusätzliche Methoden zur Editier-Synchronisation
        public void LeaveEditmode()
        {
            if (this.rowVersionInfo != null)
            {
                this.rowVersionInfo.LeaveEditmode();
            }
        }

        /// <summary>
        /// Needs a locker, so it applies only to a loaded or saved record. When the lock is
        /// granted, the fields are reloaded so that editing starts from the stored row. If another
        /// user holds the lock, it throws an ApplicationException that names that user.
        /// </summary>
        public Boolean QueryEditmode()
        {
            try
            {
                if (this.rowVersionInfo.QueryEditmode())
                {
                    this.Load();
                    return true;
                }
                else
                    return false;
            }
            catch (EditmodeFailedException e)
            {
                throw new ApplicationException(Sprachtools.Translate("Diese Aktion kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird", e.User.VollName));
            }
        }

        /// <summary>
        /// The lock is keyed on table "aktionen", column aktionsID and the current id, so id must
        /// already be set when this is called.
        /// </summary>
        private DataRowLocker CreateDataRowLocker()
        {
            return new DataRowLocker(user, "aktionen", "aktionsID", id);
        }
    }
}
