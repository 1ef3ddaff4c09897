/*
 * Holds one test-equipment record from the Pruefmittel table and handles creating, loading,
 * saving, deleting and checking where it is used. A new object draws its running number and
 * timestamps at once, while the id constructor fills the fields from the row. Save works only in
 * edit mode: it inserts or updates the row in one transaction, then KurztextSpeichern writes the
 * short-text link and saves the multilingual text in a second one. Row locks come from a
 * DataRowLocker keyed on the table and id. IsInVerwendung gathers the test orders and test plans
 * that point at this item.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections.Generic;
using System.Collections;

using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.LaufendeNummern;
using WindowsControlLibrary.Misc;

using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using System.Data;
using DatabaseLibrary.Base;
using WaWi.Artikel.Artikelstamm;

namespace QMModul.OBRAVO
{

	public class Prüfmittel : PrüfBase, ILockablePrüfling
	{
		/// <summary>
		/// For the Artikel type this is the article ID that GetMengeInLager uses for its stock
		/// lookup.
		/// </summary>
		private int aktRessourcenID;
		private PrüfmittelTyp typ;
		private int prüfplanID;
		/// <summary>
		/// Zero means no short text is linked, and KurztextSpeichern then writes nothing.
		/// </summary>
		private int kurzTextID;
		/// <summary>
		/// Set to an empty text for new objects and left null by Load until the KurzText getter
		/// builds it from kurzTextID.
		/// </summary>
		private MehrsprachenText kurztext;

		/// <summary>
		/// Both timestamps take the database's time, so angelegtAm and geändertAm start out equal.
		/// </summary>
		public Prüfmittel()
		{
			dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
			angelegtAm = dbConn.GetDateTime();
			geändertAm = angelegtAm;
			isNew = true;
			modified = true;

			kurztext = new MehrsprachenText();

			// The number is drawn and saved here, before Save has ever run.
			GetLaufendeNummer();
		}

		/// <summary>
		/// Load throws ZephirRecordNotFoundException if no row has this id.
		/// </summary>
		public Prüfmittel(int id)
		{

			dbConn = User.Current.Datenbankverbindung;
			this.id = id;

			Load();
		}

		private void GetLaufendeNummer()
		{
			LaufnummerAlpha nummer = new LaufnummerAlpha(NummerTyp.Pruefmittel, "pruefmittel", "aNummer");
			nummer.SetAllowAlpha("Pruefmittel", false);
			this.nummer = nummer.Nummer;
			nummer.Save(this.nummer);
		}

		/// <summary>
		/// Only the Artikel type looks up stock for its resource ID; any other type returns 1 for
		/// any location.
		/// </summary>
		public decimal GetMengeInLager(int lagerOrtID)
		{
			if (this.typ == PrüfmittelTyp.Artikel)
			{
				return Artikel.GetMengeInLagerAusDB(aktRessourcenID, lagerOrtID);
			}
			return 1;
		}

		protected override void Load()
		{
			using (IDataReaderEx rst = dbConn.getResultReaderEx("SELECT * from Pruefmittel WHERE pruefmittelID=" + id.ToString()))
			{
				if (!rst.Read())
				{
					throw new ZephirRecordNotFoundException(Sprachtools.Translate("Das Prüfmittel wurde nicht gefunden!"));
				}

				nummer = rst.GetString("aNummer");
				bezeichnung = rst.GetString("aBez");
				angelegtAm = rst.GetDateTime("dateAngelegtAm");
				geändertAm = rst.GetDateTime("dateGeaendertAm");
				zeichnungsNummer = rst.GetString("aZeichnNummer");
				// The stored typID is cast straight to the enum without a range check.
				typ = (PrüfmittelTyp) rst.GetInt32("typID");
				aktRessourcenID = rst.GetNullsafeInt("ressID");
				kurzTextID = rst.GetNullsafeInt("kurzBeschrID");

				// A NULL plan ID leaves prüfplanID at 0, which Save writes back as NULL.
				if (!rst.IsDBNull("pruefplanID"))
				{
					prüfplanID = rst.GetInt32("pruefplanID");
				}
			}
			modified = false;
		}

		/// <summary>
		/// Lädt ein Prüfmittel aus der Datenbank anhand der Nummer.
		/// </summary>
		public static Prüfmittel Load(string nummer)
		{
			int result;
			// A null number becomes empty, and backslashes and single quotes are doubled so the
			// value fits inside the quoted SQL literal.
			string sqlNummer = (nummer ?? "").Replace("\\", "\\\\").Replace("'", "''");
			// If no row matches, the result does not parse as an int, and the else branch throws.
			if (int.TryParse(Benutzerverwaltung.User.Current.Datenbankverbindung.gettext("SELECT pruefmittelID FROM pruefmittel WHERE aNummer='" + sqlNummer + "'"), out result))
			{
				return new Prüfmittel(result);
			}
			else
			{
				throw (new ZephirRecordNotFoundException());
			}
		}

		public override void Save()
		{
			if (IsDeleted)
			{
				throw (new ApplicationException(Sprachtools.Translate("Diese Aktion ist nicht möglich, da das Prüfmittel bereits gelöscht wurde.")));
			}
			if (!Editiermodus)
			{
				throw new System.InvalidOperationException(Sprachtools.Translate("Sie können das Prüfmittel nicht speichern, da Sie sich nicht im Bearbeitungsmodus befinden."));
			}
			Parameter prp;
			// A plan ID of 0 means no plan and is stored as NULL.
			if (prüfplanID != 0)
			{
				prp = new Parameter("pruefplanID", prüfplanID);
			}
			else
			{
				prp = new Parameter("pruefplanID", null);
			}

			try
			{
				Parameter[] parameters = {
					new Parameter("aNummer", nummer),
					new Parameter("aBez", bezeichnung),
					new Parameter("dateAngelegtAm", angelegtAm),
					new Parameter("dateGeaendertAm", geändertAm),
					new Parameter("ressID", aktRessourcenID),
					new Parameter("aZeichnNummer", zeichnungsNummer),
					new Parameter("typID", (int) typ),
					// Parameter writes a MehrsprachenText as its ID, which the text gets when the mask saves
					// it; kurzTextID is still 0 for a new item.
					new Parameter("kurzBeschrID", kurztext),
					prp
				};
				dbConn.BeginTransaction();
				if (isNew)
				{
					// The locker needs the new id, so it is created only after the insert returns
					// it, and the lock is then requested for the new row.
					id = dbConn.InsertValues_ID("Pruefmittel", parameters);
					rowLocker = CreateDataRowLocker();
					QueryEditmode();
				}
				else
				{
					dbConn.UpdateValues("Pruefmittel", "pruefmittelID=" + id.ToString(), parameters);
					RowLocker.Modify();
				}
				// The record commits before the short text is handled, so a failure in
				// KurztextSpeichern leaves the record saved.
				dbConn.Commit();

				KurztextSpeichern();

				// These flags reset only after both steps succeed, so after an exception isNew
				// stays true.
				isNew = false;
				modified = false;
			}
			catch (ZephirDuplicateEntryException)
			{
				User.Current.Datenbankverbindung.Rollback();
				throw (new ApplicationException(Sprachtools.Translate("Es existiert bereits ein Prüfmittel mit der Nummer '{0}'.", Nummer)));
			}
			catch (Exception ex)
			{
				User.Current.Datenbankverbindung.Rollback();
				throw (new ApplicationException(Sprachtools.Translate("Datensatz konnte nicht gespeichert werden ({0})", ex.Message)));
			}
		}

		/// <summary>
		/// Skips when there is no text object or its ID is 0; otherwise it writes the ID to the
		/// record, commits, and only then saves the text.
		/// </summary>
		private void KurztextSpeichern()
		{
			if (kurztext == null)
			{
				return;
			}
			if (kurzTextID == 0)
			{
				return;
			}

			Parameter[] parameters = {
					new Parameter("kurzBeschrID", kurzTextID)
				};
			try
			{
				dbConn.BeginTransaction();
				dbConn.UpdateValues("Pruefmittel", "pruefmittelID=" + id.ToString(), parameters);
				RowLocker.Modify();
				dbConn.Commit();
				kurztext.Save();
			}
			catch (Exception ex)
			{
				User.Current.Datenbankverbindung.Rollback();
				throw (new ApplicationException(Sprachtools.Translate("Kurztext konnte nicht gespeichert werden ({0})", ex.Message)));
			}
		}

		public override void Delete()
		{
			try
			{
				// The text ID is read fresh from the row rather than taken from the field, so the
				// right sprachtext rows are removed.
				using (DataReaderEx rst = dbConn.getResultReaderEx("select kurzBeschrID from Pruefmittel where pruefmittelID=" + id.ToString()))
				{
					if (rst.Read())
					{
						kurzTextID = rst.GetNullsafeInt("kurzBeschrID");
					}
					else
					{
						// This exception is caught by the outer handler and wrapped again.
						throw new ApplicationException(Sprachtools.Translate("Das Prüfmittel existiert nicht."));
					}
				}

				dbConn.BeginTransaction();
				try
				{
					// The text rows and the record are deleted in one transaction and rolled back
					// together on failure.
					dbConn.DeleteMultipleRows("sprachtext", "texteID=" + kurzTextID.ToString());
					dbConn.DeleteRow("Pruefmittel", "pruefmittelID=" + id.ToString());
					dbConn.Commit();
				}
				catch
				{
					dbConn.Rollback();
					throw;
				}
			}
			catch (Exception ex)
			{
				// ex.ToString() carries the stack trace and inner exceptions into the message.
				throw (new ApplicationException(ex.ToString()));
			}
		}

		public override void Reject()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public override DataRowLocker CreateDataRowLocker()
		{
			// The lock is keyed on table, key column and id, so id must already be set.
			return new DataRowLocker(Benutzerverwaltung.User.Current, "pruefmittel", "pruefmittelID", id);
		}

		public override bool QueryEditmode()
		{
			return RowLocker.QueryEditmode();
		}
		public void LeaveEditMode()
		{
			base.LeaveEditmode();
		}


		/// <summary>
		/// Fügt alle Prüfposten, die das Prüfmittel verwenden zur Liste hinzu. 
		/// Gibt true zurück, wenn das Prüfmittel überhaupt verwenderd wird, ansonsten false
		/// </summary>
		public bool IsInVerwendung(ref IList trefferListe)
		{
			Dictionary<string, object> aNummerN = new Dictionary<string, object>();
			int anzahlVorher = trefferListe.Count;

			DataReaderEx rst;
			// First pass: test orders whose prüfling is this item with eTyp 3.
			rst = dbConn.getResultReaderEx("SELECT aPruefAuftragNummer AS aNummer, aBezeichnung FROM pruefauftrag WHERE prueflingID=" + id.ToString()
				+ " AND eTyp=" + 3.ToString());
			while (rst.Read())
			{
				string nummer = rst.GetString("aNummer");
				if (!aNummerN.ContainsKey(nummer))
				{
					trefferListe.Add(new string[3] { "Prüfauftrag", nummer, rst.GetString("aBezeichnung") });
					// aNummerN collects order numbers so an order found by both queries is listed
					// once.
					aNummerN.Add(nummer, null);
				}
			}
			rst.Dispose();

			// Second pass: plans whose instructions use this item, each left-joined to its orders.
			rst = dbConn.getResultReaderEx("SELECT IF(pp.aBezeichnung IS NULL,'Prüfauftrag','Prüfplan') AS typ"
				+ ", pp.aBezeichnung AS PPBez, pp.aPruefplanNummer, pa.aPruefauftragnummer, pa.aBezeichnung AS PABez"
				+ " FROM pruefplan pp LEFT JOIN pruefauftrag pa ON pa.pruefplanid = pp.pruefplanID "
				+ " WHERE pp.pruefplanID IN (SELECT DISTINCT pruefplanID FROM pruefanweisung WHERE pruefmittelID=" + id.ToString() + ")");

			string typ = "";
			string nummer2 = "";
			string bez = "";
			while (rst.Read())
			{
				typ = rst.GetString("typ");
				// A row counts as a plan when the plan's description is not NULL, otherwise as an
				// order; only order rows are checked against aNummerN.
				if (typ == "Prüfplan")
				{
					nummer2 = rst.GetString("aPruefplanNummer");
					bez = rst.GetString("PPBez");
					trefferListe.Add(new string[3] { typ, nummer2, bez });
				}
				else
				{
					nummer2 = rst.GetString("aPruefauftragNummer");
					bez = rst.GetString("PABez");
					if (!aNummerN.ContainsKey(nummer2))
					{
						trefferListe.Add(new string[3] { typ, nummer2, bez });
						aNummerN.Add(nummer2, null);
					}
				}
			}
			rst.Dispose();
			// Returns true only if entries were added for this item.
			return trefferListe.Count > anzahlVorher;
		}


		#region Properties

		/// <summary>
		/// Prüfmitteltyp
		/// </summary>
		public PrüfmittelTyp Typ
		{
			get { return typ; }
			set { typ = value; }
		}


		/// <summary>
		/// Ist immer 2!!!
		/// </summary>
		public int PrüflingTypID
		{
			get { return 2; }
		}

		/// <summary>
		/// ID des Prüfplans in dem das Prüfmittel festgelegt wurde
		/// </summary>
		public int PrüfplanID
		{
			get { return prüfplanID; }
			set { prüfplanID = value; }
		}
		/// <summary>
		/// RessID, bei Artikeln die Artikelstamm-ID
		/// </summary>
		public int RessourcenID
		{
			get { return aktRessourcenID; }
			set { aktRessourcenID = value; }
		}

		public MehrsprachenText KurzText
		{
			get
			{
				// After Load the field is null, so the first access builds the text from
				// kurzTextID.
				if (kurztext == null)
				{
					kurztext = new MehrsprachenText(kurzTextID);
				}
				return kurztext;
			}
		}

		public int KurzTextID
		{
			get { return kurzTextID; }
			set { kurzTextID = value; }
		}

		#endregion
	}
}
