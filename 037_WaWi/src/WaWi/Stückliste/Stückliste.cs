/*
 * Models a bill of materials (Stückliste) as one head row plus its ordered position rows and the
 * serial or batch objects attached to those positions, all loaded into in-memory tables. Column
 * ordinals are cached in static fields on first load, and the number-based properties, reorder
 * helpers and price calculations all read and write the tables through those ordinals. Loading,
 * editing and Save go through a row lock and, where needed, a database transaction. Save writes
 * the head row first, then the positions, the objects and any pending sub-list deletions, so new
 * positions can receive the new head ID. Static helpers duplicate, delete or look up lists
 * recursively across nested sub-lists.
 */
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul.Steuerschlüssel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using WaWi.Artikel;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lieferantenkatalog;
using WaWi.Artikel.Serials;
using WaWi.Belege.WaWiEinrichtung;
using StücklistenModul;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Änderungsverfolgung;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.KategorienControls;
using WindowsControlLibrary.Misc;
using static WindowsControlLibrary.SpecialControls.MehrsprachenText;


namespace WaWi.Stückliste
{

	public class Stückliste : IDatensatz, IDatabaseRow, IEnumerable, ILockableDatensatz
	{
		/// <summary>
		/// Shared by every instance: each database constructor overwrites it, so the most recently
		/// constructed list decides which connection Save, Reject and Delete use.
		/// </summary>
		private static DB_Connection dbConn;
		private KategorienListe kategorienListe;
		private User User;
		/// <summary>
		/// Holds the single head row of the stuecklisten table; the SL_ properties read and write
		/// it through the static head ordinals.
		/// </summary>
		private ZephirDataTable zdt1;
		private ZephirDataTable zdtEinheit;
		/// <summary>
		/// Position rows ordered by Position; the extra columns fpErtrag, fpRabatt and fpMarge are
		/// computed in memory by CalcAuxColumns, and Objekte holds a SingleObjects collection per
		/// position.
		/// </summary>
		private ZephirDataTable zdtStkLst;
		private ZephirDataTable zdtStklstObj;
		/// <summary>
		/// Stays null when acquiring the lock failed or the list is still unsaved; Editiermodus,
		/// Edit and QueryEditmode each treat null differently.
		/// </summary>
		private DataRowLocker drlock;
		/// <summary>
		/// IDs of sub-lists queued for deletion; Save and Reject delete them together with their
		/// texts and then clear the list.
		/// </summary>
		internal ArrayList del_table;
		private StücklisteHistory history;
		private static bool bInitIdxHead;
		private static bool bInitIdxPos;
		/// <summary>
		/// While true, CalcAuxColumns returns at once, so a bulk load does not recalculate once per
		/// row.
		/// </summary>
		private bool bUpdate;
		private bool hatChargennummernführung;
		private bool hatSeriennummernführung;
		private bool hatZeichnungsnummernführung;
		/// <summary>
		/// Set after the numbering constructor fills the row and cleared only when Save succeeds;
		/// Load returns early while it is set.
		/// </summary>
		private bool isnew;
		private bool modified;
		public byte[] imageData;
		/// <summary>
		/// Non-zero only for the history-only constructor; SL_ID and ToString then use it in place
		/// of the head row.
		/// </summary>
		private int historyID;


		/// <summary>
		/// Column ordinals shared by all instances and filled once by InitKopfIndices or
		/// InitIndices, so they assume every loaded table has the same column layout.
		/// </summary>
		internal static int aBemerkung;
		internal static int aBezeichnung;
		internal static int aNummer;
		internal static int fpEKpreis;
		internal static int fpNetto;
		internal static int glKostenstelleID;
		internal static int glKostentraegerID;
		internal static int glPreislisteID;
		internal static int glStuecklistenID;
		internal static int iArt;
		internal static int iArtikelID;
		internal static int iArtikelnummer;
		internal static int iBaseStklstID;
		internal static int iBeschreibung;
		internal static int iBeschreibung2;
		internal static int iBezeichnung;
		internal static int iBildTag;
		internal static int iChargenAddon;
		internal static int iChargenVorgabe;
		internal static int iDatum;
		internal static int iDeziLohnminuten;
		internal static int iDeziLohnminutenSumme;
		internal static int iDSZ;
		internal static int ieEinheitModus;
		internal static int iEinheitID;
		internal static int iEinzelpreis;
		internal static int iEK;
		internal static int iEkFaktorID;
		internal static int iEPMenge;
		internal static int iErtrag;
		internal static int iGesamtlohnkosten;
		internal static int iGesamtpreis;
		internal static int iGruppeID;
		internal static int iImportObjekte;
		internal static int iImportOptionen;
		internal static int iKostenstelleID;
		internal static int iKostenträgerID;
		internal static int iLagerplatzID;
		internal static int iLohnkostensatz;
		internal static int iMarge;
		internal static int iMenge;
		internal static int iNeu;
		internal static int iObjekte;
		internal static int iPosition;
		internal static int iRabatt;
		internal static int iRichText;
		internal static int iSerialAddon;
		internal static int iSerialChargenType;
		internal static int iSerialVorgabe;
		internal static int iStklst_PosID;
		internal static int iStSchl_VK;
		internal static int iStuecklistenID;
		internal static int iTexteID;
		internal static int iVersionHash;
		internal static int iVersionsNummer;
		internal static int iZeichnDatum;
		internal static int iZeichnNummer;
		internal static int iZeichnVersion;
		internal static int iZeichnungsDatum;
		internal static int iZeichnungsNummer;
		internal static int iZeichnungsVersion;
		internal static int StSchl_VK;
		private readonly string historyName;

        /// <summary>
        /// Translated once in the static constructor and appended to the notifications that
        /// ArtikelPrüfenUndWandeln sends.
        /// </summary>
        public static string PosDirektartikelGewandelt;

        /// <summary>
        /// Runs once before first use; if the check below fails it throws, and the runtime then
        /// wraps that in a TypeInitializationException on every later use of the class.
        /// </summary>
        static Stückliste()
        {
            dbConn = null;
            bInitIdxHead = false;
            bInitIdxPos = false;
            PosDirektartikelGewandelt = Sprachtools.Translate("Die Position wird in einen Direktartikel umgewandelt.");

            bool bok = false;
            try
            {
                // Takes the executable's file name without extension and without the "-DEMO"
                // marker, finds the first loaded assembly with that name (case-insensitive), and
                // compares the first 11 Base64 characters of its public key token with a fixed
                // value; no match, a missing token or any exception leaves bok false.
                string assyname = System.IO.Path.GetFileNameWithoutExtension(Application.ExecutablePath).Replace("-DEMO", "");
                foreach (System.Reflection.Assembly asy in AppDomain.CurrentDomain.GetAssemblies())
                {
                    System.Reflection.AssemblyName asyname = asy.GetName();
                    if (String.Compare(asyname.Name, assyname, true) == 0)
                    {
                        bok = (Convert.ToBase64String(asyname.GetPublicKeyToken()).Substring(0, 11).CompareTo("xej3iH2Wpj0") == 0);
                        break;
                    }
                }

            }
            catch
            {
                bok = false;
            }
            if (!bok)
            {
                throw new System.BadImageFormatException();
            }

        }

        /// <summary>
        /// Creates a new, unsaved list: reserves the next list number in a transaction, loads empty
        /// tables, adds one head row and fills it with defaults from the configuration objects.
        /// </summary>
        public Stückliste(DB_Connection DbConn)
		{
			dbConn = DbConn;
            String newStücklistenNummer = "";
            String vormerkungsKennung = "";
            String strästerrisken = "";

            User = User.Current;

            // The counter row is read with FOR UPDATE inside this transaction, so two concurrent
            // callers cannot reserve the same number; any failure rolls back and rethrows.
            try
			{
                dbConn.BeginTransaction();

				newStücklistenNummer = dbConn.gettext("SELECT aWert FROM laufendenummern WHERE aBez='aNummer' FOR UPDATE");
				// With an empty or missing counter the first number is "1", and the counter row
				// itself is not written in that case.
				if (newStücklistenNummer == null || newStücklistenNummer.Length == 0)
				{
					newStücklistenNummer = "1";
				}
				else
				{
                    int anzahlZahlenEndung = 0;
                    // Increments the stored counter, e.g. "SL0099" gives "SL0100", and sets
                    // vormerkungsKennung to the non-digit prefix "SL" and anzahlZahlenEndung to 4.
                    string nummerOhneZahlenEndung = GenNeueNummer(newStücklistenNummer, ref vormerkungsKennung, out strästerrisken, out anzahlZahlenEndung);
                    string nummerMitZahlenEndung = "";
					// Uses the incremented number only if no list carries it yet; otherwise it
					// searches for the highest taken number of the same shape.
					if (dbConn.gettext("SELECT StuecklistenID FROM stuecklisten WHERE aNummer=? limit 1", new Parameter("aNummer", nummerOhneZahlenEndung)) == null)
					{
						newStücklistenNummer = nummerOhneZahlenEndung;
					}
					else
					{
						// pad with as many '_' as numbers in aNummer ending
						string aNummerLike = "".PadLeft(anzahlZahlenEndung, '_');

						// prepend aNummer vormerkungsKennung
						if (vormerkungsKennung.Length > 0)
						{
							aNummerLike = vormerkungsKennung + aNummerLike;
						}

						// For prefix "SL" and 4 digits the pattern is "SL____", so with candidate
						// "SL0100" taken and "SL0123" the highest larger match, the next step
						// yields "SL0124"; with no larger match the candidate itself is
						// incremented to "SL0101".
						nummerMitZahlenEndung = dbConn.gettext("SELECT MAX(aNummer) FROM stuecklisten WHERE aNummer LIKE ? AND aNummer>?",
							new Parameter("aNummer", aNummerLike), new Parameter("aNummer", nummerOhneZahlenEndung));
						if (nummerMitZahlenEndung == null)
						{
							nummerMitZahlenEndung = nummerOhneZahlenEndung;
						}

						newStücklistenNummer = GenNeueNummer(nummerMitZahlenEndung, ref vormerkungsKennung, out strästerrisken, out anzahlZahlenEndung);
					}

					// Stores the reserved number back into the counter row before the commit, so
					// the next caller continues after it.
					dbConn.UpdateValues("laufendenummern", "aBez='aNummer'", new Parameter("aWert", newStücklistenNummer));
				}
				
				dbConn.Commit();
			}
			catch
			{
				dbConn.Rollback();
				throw;
			}

			// Must run before isnew is set, because Load returns early for new lists; with ID 0
			// the queries return empty tables with the right columns.
			Load(0);
			isnew = true;
			zdt1.AddRow();
			// Both ordinal sets are needed before the head columns below can be addressed by
			// index.
			InitIndices();
			InitKopfIndices();

			// Nun den DS füllen...
			zdt1[glStuecklistenID] = 0;
			zdt1[aNummer] = newStücklistenNummer;
			zdt1[aBezeichnung] = "";
			zdt1[aBemerkung] = "";
			zdt1[iDatum] = DateTime.Now;
			zdt1[iNeu] = true;
			zdt1[glPreislisteID] = 0;
			// The sales tax key is taken from the accounting parameters of the current user.
			zdt1[StSchl_VK] = FiBuModul.FiBuEinrichtung.FiBuParameter.GetFibuParameter(User.Current).StSchlVerkaufID;
			zdt1[fpNetto] = 0.0;
			zdt1[fpEKpreis] = 0.0;
			zdt1[iBaseStklstID] = 0;
			zdt1[iImportOptionen] = (int)WaWiEinrichtung.GetEinrichtung().DefaultStücklistenImportOptionen;
			zdt1[iImportObjekte] = WaWiEinrichtung.GetEinrichtung().DefaultStücklistenImportObjekte;
			zdt1[iTexteID] = 0;
			zdt1[iChargenVorgabe] = 0;
			zdt1[iSerialVorgabe] = 0;
			zdt1[iChargenAddon] = 1;
			zdt1[iSerialAddon] = 1;
			zdt1[iVersionHash] = 0;
			zdt1[iVersionsNummer] = 0;
			zdt1[iZeichnungsDatum] = null;
			zdt1[iZeichnungsNummer] = "";
			zdt1[iZeichnungsVersion] = "";
			zdt1[iLohnkostensatz] = LagerEinrichtung.GetEinrichtung().Lohnkostensatz;
			zdt1[iGesamtlohnkosten] = 0;
			zdt1[iDeziLohnminutenSumme] = 0;

			// Overrides the price-list ID of 0 set above with the configured default for bills of
			// materials.
			SL_PreislisteID = LagerEinrichtung.GetEinrichtung().DefaultStücklistenPreislistenID;

			del_table = new ArrayList();
		}

		/// <summary>
		/// History-only instance with no tables: only SL_ID and ToString may be used, which is how
		/// the static Delete removes the history of a deleted list.
		/// </summary>
		public Stückliste(string HistoryName, int StücklistenID)
		{
			historyName = HistoryName;
			historyID = StücklistenID;
		}

		/// <summary>
		/// Loads an existing list by ID and tries to obtain a row lock; if creating the lock
		/// throws, the exception is swallowed and drlock stays null.
		/// </summary>
		public Stückliste(DB_Connection DbConn, int StücklistenID)
		{
			dbConn = DbConn;

			User = User.Current;
			
			// BeginUpdate makes the CalcAuxColumns call inside Load a no-op, and EndUpdate then
			// runs the calculation exactly once.
			BeginUpdate();

			Load(StücklistenID);

			EndUpdate();

			try
			{
				drlock = new DataRowLocker(User.Current, "stuecklisten", "StuecklistenID", StücklistenID);
			}
			catch (Exception) { }
            del_table = new ArrayList();
		}

		public DateTime SL_Datum
		{
			get { return this.zdt1.GetDateTime(iDatum); }
			set { zdt1[iDatum] = value; }
		}

		public ExportType SL_ImportOptionen
		{
			get { return (ExportType)zdt1.GetInt32(iImportOptionen); }
			set { zdt1[iImportOptionen] = value; }
		}

		public SerialVorgabe SL_SerialVorgabe
		{
			get { return SerialVorgabe.GetByID(zdt1.GetInt32(iSerialVorgabe)); }
			// This setter and the similar ones below write only when the value differs, so an
			// unchanged assignment does not mark the row as modified.
			set { if (zdt1.GetInt32(iSerialVorgabe) != (int)value) zdt1[iSerialVorgabe] = (int)value; }
		}

		public ChargenVorgabe SL_ChargenVorgabe
		{
			get { return ChargenVorgabe.GetByID(zdt1.GetInt32(iChargenVorgabe)); }
			set { if (zdt1.GetInt32(iChargenVorgabe) != (int)value) zdt1[iChargenVorgabe] = (int)value; }
		}

		public ZephirDate SL_ZeichnungsDatum
		{
			get { return this.zdt1.GetZephirDate(iZeichnungsDatum); }
			set { if (this.zdt1.GetZephirDate(iZeichnungsDatum) != value) zdt1[iZeichnungsDatum] = value; }
		}

		public DataRowLocker SL_Lock
		{
			get { return drlock; }
		}

		public KategorienListe KategorienListe
		{
			get
			{
				// Created on first access for the list ID at that moment, so reading it before a
				// new list has been saved binds it to ID 0.
				if (kategorienListe == null) kategorienListe = new KategorienListe(User, SL_ID, "stuecklistenkategorienzuordnung", "StuecklistenID",
								KategorienTyp.StuecklistenKategorien);

				return kategorienListe;
			}
		}

		public ZephirDataTable DataTable
		{
			get
			{
				return zdtStkLst;
			}
		}

		public ZephirDataTable ObjDataTable
		{
			get
			{
				return zdtStklstObj;
			}
		}

		public ZephirDataTable SL_DataTable
		{
			get
			{
				return zdt1;
			}
		}

		/// <summary>
		/// Wraps the row under the positions table's cursor in a new StücklistenPosition on every
		/// access.
		/// </summary>
		public StücklistenPosition Current
		{
			get
			{
				return new StücklistenPosition(this, zdtStkLst.CurrentDataRow);
			}
		}

		public IEnumerator GetEnumerator()
		{
			return new SLE(this);
		}

		public History History
		{
			get
			{
				// Created on first access; the SL_Bemerkung and SL_Nummer setters use it to record
				// value changes.
				if (history == null) history = new StücklisteHistory(this);

				return history;
			}
		}

		public bool Editiermodus
		{
			get
			{
				// Without a lock the list counts as editable, while QueryEditmode returns false in
				// that case.
				if (drlock == null) return true;
				return drlock.Editiermodus;
			}
		}

		public bool HatChargennummernführung
		{
			get { return hatChargennummernführung; }
			set { hatChargennummernführung = value; }
		}

		public bool HatSeriennummernführung
		{
			get { return hatSeriennummernführung; }
			set { hatSeriennummernführung = value; }
		}

		public bool HatZeichnungsnummernführung
		{
			get { return hatZeichnungsnummernführung; }
			set { hatZeichnungsnummernführung = value; }
		}

		#region IDatabaseRow Mitglieder

		public bool IsNew
		{
			// Reflects the row state of the head table, which turns false after the head row is
			// written, whereas the isnew field stays true until Save has finished.
			get { return zdt1.IsNew(0); }
		}

		#endregion

		#region IDatensatz Mitglieder

		bool IDatensatz.Modified
		{
			get { return modified; }
		}

		public bool Modified
		{
			get
			{
				return modified;
			}
			set
			{
				modified = value;
			}
		}

		public bool SL_Neu
		{
			get { return this.zdt1.GetBoolean(iNeu); }
			set { zdt1[iNeu] = value; }
		}

		public byte[] ImageData
		{
			get
			{
				// Reads the picture from stklstbild on every access through the current user's
				// connection, not through dbConn, and caches the last result in imageData.
				imageData = User.Current.Datenbankverbindung.ReadBlob("stklstbild", "blBild", "StklstBildID", SL_ID);
				return imageData;
			}
		}

		public Decimal SL_EkPreis
		{
			get { return this.zdt1.GetDecimal(fpEKpreis); }
			set { zdt1[fpEKpreis] = value; }
		}

		public Decimal SL_GsLohnkosten
		{
			get { return this.zdt1.GetDecimal(iGesamtlohnkosten); }
			set { if (this.zdt1.GetDecimal(iGesamtlohnkosten) != value) zdt1[iGesamtlohnkosten] = value; }
		}

		/// <summary>
		/// Derived only: net price plus total labour cost, with no column of its own.
		/// </summary>
		public decimal SL_GsNetto
		{
			// Nie zum Überschreiben vorgesehen
			get { return SL_Netto + SL_GsLohnkosten; }
		}

		public Decimal SL_Lohnkostensatz
		{
			get { return this.zdt1.GetDecimal(iLohnkostensatz); }
			set { if (this.zdt1.GetDecimal(iLohnkostensatz) != value) zdt1[iLohnkostensatz] = value; }
		}

		/// <summary>
		/// For example, 12.5 minutes are stored as 125; the setter compares in minutes before
		/// writing.
		/// </summary>
		public decimal SL_LohnminutenSumme
		{
			// Zeit in Minuten wird intern in DeziMinuten gespeichert
			get { return this.zdt1.GetDecimal(iDeziLohnminutenSumme) / 10m; }
			set { if (SL_LohnminutenSumme != value) zdt1[iDeziLohnminutenSumme] = value * 10; }
		}

		public Decimal SL_Netto
		{
			get { return this.zdt1.GetDecimal(fpNetto); }
			set { zdt1[fpNetto] = value; }
		}

		public int ID
		{
			get { return SL_ID; }
		}

		public int SL_BaseStklstID
		{
			get { return this.zdt1.GetInt32(iBaseStklstID); }
			set { zdt1[iBaseStklstID] = value; }
		}

		public int SL_BildTag
		{
			get { return this.zdt1.GetInt32(iBildTag); }
			set { zdt1[iBildTag] = value; }
		}

		public int SL_ChargenAddon
		{
			get { return this.zdt1.GetInt32(iChargenAddon); }
			set { if (zdt1.GetInt32(iChargenAddon) != value) zdt1[iChargenAddon] = value; }
		}

		public int SL_GruppeID
		{
			get { return this.zdt1.GetNullsafeInt(iGruppeID); }
			set { zdt1[iGruppeID] = DatabaseLibrary.DB_Connection.NullsafeInt(value); }
		}

		public int SL_ID
		{
			get
			{
				// A history-only instance has no head row, so its stored ID is returned without
				// touching zdt1.
				if (historyID != 0)
					return historyID;
				else
					return this.zdt1.GetInt32(glStuecklistenID);
			}
		}

		public int SL_ImportObjekte
		{
			get { return this.zdt1.GetInt32(iImportObjekte); }
			set { zdt1[iImportObjekte] = value; }
		}

		public int SL_KostenstelleID
		{
			get { return this.zdt1.GetNullsafeInt(glKostenstelleID); }
			set { zdt1[glKostenstelleID] = DatabaseLibrary.DB_Connection.NullsafeInt(value); }
		}

		public int SL_KostenträgerID
		{
			get { return this.zdt1.GetNullsafeInt(glKostentraegerID); }
			set { zdt1[glKostentraegerID] = DatabaseLibrary.DB_Connection.NullsafeInt(value); }
		}

		public int SL_LangtextID
		{
			get { return this.zdt1.GetNullsafeInt(iTexteID); }
            set
            {
                // Zero is stored as DBNull, so a list without a long text has no text reference in
                // the database.
                if (value == 0)
                    zdt1[iTexteID] = System.DBNull.Value;
                else
                    zdt1[iTexteID] = value;
            }
        }

		public int SL_PreislisteID
		{
			get { return this.zdt1.GetInt32(glPreislisteID); }
			set { zdt1[glPreislisteID] = value; }
		}

		public int SL_SerialAddon
		{
			get { return this.zdt1.GetInt32(iSerialAddon); }
			set { if (zdt1.GetInt32(iSerialAddon) != value) zdt1[iSerialAddon] = value; }
		}

		/// <summary>
		/// Both the getter and the setter replace 0 with the ID of the tax key loaded for
		/// Steuerschlüssel.NullSchlüsselNummer, so callers never see 0.
		/// </summary>
		public int SL_StSchl_VK
		{
			get
			{
				int NullSchlüsselID = zdt1.GetNullsafeInt(StSchl_VK);
				// Wenn Wert = 0, dann entspr. Schlüssel für NULL holen aus DB
				if (NullSchlüsselID == 0)
					NullSchlüsselID = Steuerschlüssel.SteuerschlüsselLaden(User.Current, Steuerschlüssel.NullSchlüsselNummer).ID;

				return NullSchlüsselID;
			}
			set
			{
				int iValue = value;

				// Wenn Wert = 0 (war mit NULL vorher gespeichert), dann entspr. Schlüssel für NULL holen aus DB
				if (iValue == 0)
					iValue = Steuerschlüssel.SteuerschlüsselLaden(User.Current, Steuerschlüssel.NullSchlüsselNummer).ID;

				zdt1[StSchl_VK] = DatabaseLibrary.DB_Connection.NullsafeInt(iValue);
			}
		}

		public int SL_Versionsnummer
		{
			get { return this.zdt1.GetInt32(iVersionsNummer); }
			set { if (zdt1.GetInt32(iVersionsNummer)!=value) zdt1[iVersionsNummer] = value; }
		}

		public string SL_Bemerkung
		{
			get { return this.zdt1.GetString(aBemerkung); }
			set
			{
				// Only an actual change is written and logged to the history, with an empty old
				// value.
				if (zdt1.GetString(aBemerkung) != value)
				{
					zdt1[aBemerkung] = value;
					History.OnUpdateValue(Sprachtools.Translate("Bemerkung"), "", value);
				}
			}
		}

		public string SL_Bezeichnung
		{
			get { return this.zdt1.GetString(aBezeichnung); }
			set { zdt1[aBezeichnung] = value; }
		}

		public string SL_Nummer
		{
			get { return this.zdt1.GetString(aNummer); }
			set
			{
				if (zdt1.GetString(aNummer) != value)
				{
					zdt1[aNummer] = value;
					History.OnUpdateValue(Sprachtools.Translate("Nummer"), "", value);
				}
			}
		}

		public string SL_ZeichnungsNummer
		{
			get { return this.zdt1.GetString(iZeichnungsNummer); }
			set { if (zdt1.GetString(iZeichnungsNummer) != value) zdt1[iZeichnungsNummer] = value; }
		}

		public string SL_ZeichnungsVersion
		{
			get { return this.zdt1.GetString(iZeichnungsVersion); }
			set { if (zdt1.GetString(iZeichnungsVersion) != value) zdt1[iZeichnungsVersion] = value; }
		}

        #endregion

        /// <summary>
        /// Pair with EndUpdate: between the two calls CalcAuxColumns does nothing.
        /// </summary>
        public void BeginUpdate()
        {
			bUpdate = true;
        }

        /// <summary>
        /// Fills the computed discount, gross profit and margin columns, either for every position
        /// (All) or only for the row under the cursor; with All the cursor position is saved and
        /// restored, so callers keep their current row.
        /// </summary>
        internal void CalcAuxColumns(bool All)
		{
            if (bUpdate) return;

            if (All)
			{
                int Curs = zdtStkLst.Cursor;

				zdtStkLst.First();
				while (zdtStkLst.EOF != true)
				{
					// Rows whose Art is 30 keep their computed columns unchanged.
					if (zdtStkLst.GetSByte(iArt) != 30)
					{
						zdtStkLst[iRabatt] = CalcRabatt();
						zdtStkLst[iErtrag] = CalcRohertrag();
						zdtStkLst[iMarge] = CalcMarge();
					}
					zdtStkLst.Next();
				}

                zdtStkLst.MoveTo(Curs);
			}
			else
			{
				if (zdtStkLst.GetSByte(iArt) != 30)
				{
					zdtStkLst[iRabatt] = CalcRabatt();
					zdtStkLst[iErtrag] = CalcRohertrag();
					zdtStkLst[iMarge] = CalcMarge();
				}
			}
		}

		/// <summary>
		/// Margin in percent of the total price; e.g. total 100, quantity 2, purchase price 30 per
		/// price unit 1 gives (100 − 60) / 100 × 100 = 40; a total of 0 yields 0, and a price unit
		/// of 0 is treated as 1.
		/// </summary>
		private decimal CalcMarge()
		{
			decimal gsPreis = zdtStkLst.GetDecimal(iGesamtpreis);
			if (gsPreis == 0m) return 0m;

			decimal epMenge = zdtStkLst.GetDecimal(iEPMenge);
			if (epMenge == 0m) epMenge = 1m;

			return (gsPreis - zdtStkLst.GetDecimal(iMenge) * (zdtStkLst.GetDecimal(iEK) / epMenge)) / gsPreis * 100m;
		}

		private decimal CalcRabatt()
		{
			// Delegates to sCalcRabatt with the current row's single price, price unit, total
			// price and quantity.
			return sCalcRabatt(zdtStkLst.GetDecimal(iEinzelpreis), zdtStkLst.GetDecimal(iEPMenge), zdtStkLst.GetDecimal(iGesamtpreis), zdtStkLst.GetDecimal(iMenge));
		}

		private decimal CalcRohertrag()
		{
			// Gross profit as an amount: with the numbers from CalcMarge, 100 − 2 × 30 / 1 = 40.
			decimal epMenge = zdtStkLst.GetDecimal(iEPMenge);
			if (epMenge == 0m) epMenge = 1m;

			return zdtStkLst.GetDecimal(iGesamtpreis)-zdtStkLst.GetDecimal(iMenge) * zdtStkLst.GetDecimal(iEK)/epMenge;
		}

		private void Chargennummernführung()
		{
			// Sets the flag if at least one non-text position uses batch-number tracking; Load
			// calls this together with the serial and drawing-number checks.
			hatChargennummernführung = false;
			foreach (StücklistenPosition stp in this)
			{
				if (stp.Art != PositionsTyp.Text && stp.ChargenNrVerw != ChargenNrVerw.Keine)
				{
					hatChargennummernführung = true;
					break;
				}
			}
		}

		/// <summary>
		/// Reject runs first so queued sub-list deletions are processed; an unsaved list then has
		/// nothing in the database to remove. The result of QueryEditmode is not checked here.
		/// </summary>
		public void Delete()
		{
			this.Reject();

			if (isnew) return;

			drlock?.QueryEditmode();

			// An original list (BaseStklstID 0) is deleted without its number, so its history is
			// kept; a copy passes its number, which makes the static Delete remove its history as
			// well.
			if (SL_BaseStklstID == 0)
				Delete(dbConn, null, SL_ID, SL_LangtextID);
			else
				Delete(dbConn, SL_Nummer, SL_ID, SL_LangtextID);
		}

        public bool Edit()
        {
            if (drlock != null)
                return drlock.QueryEditmode();
            else
                return true;
        }

        /// <summary>
        /// Ends bulk mode and recalculates the computed columns of all positions.
        /// </summary>
        public void EndUpdate()
        {
			bUpdate = false;
			CalcAuxColumns(true);
        }

		public List<StücklistenPosition> FindKBSinStückliste()
		{
			return FindKBSinStückliste(this);
		}

		/// <summary>
		/// Collects customer-supplied positions, descending into each sub-list position by loading
		/// that sub-list through the current user's connection.
		/// </summary>
		public List<StücklistenPosition> FindKBSinStückliste(Stückliste Liste)
		{
			List<StücklistenPosition> list = new List<StücklistenPosition>();
			foreach (StücklistenPosition stp in Liste)
			{
				if (stp.Art == PositionsTyp.Kundenbeistellung)
				{
					list.Add(stp);
				}
				else if (stp.Art == PositionsTyp.Stückliste)
				{
					List<StücklistenPosition> list2 = FindKBSinStückliste(new Stückliste(User.Current.Datenbankverbindung, stp.ArtikelID));
					if (list2 != null)
					{
						list.AddRange(list2);
					}
				}
			}
			return list;
		}

		public List<StücklistenPosition> FindLBSinStückliste()
		{
			return FindLBSinStückliste(this);
		}

		/// <summary>
		/// Same traversal as FindKBSinStückliste, but collects supplier-supplied positions.
		/// </summary>
		public List<StücklistenPosition> FindLBSinStückliste(Stückliste Liste)
		{
			List<StücklistenPosition> list = new List<StücklistenPosition>();
			foreach (StücklistenPosition stp in Liste)
			{
				if (stp.Art == PositionsTyp.Lieferantenbeistellung)
				{
					list.Add(stp);
				}
				else if (stp.Art == PositionsTyp.Stückliste)
				{
					List<StücklistenPosition> list2 = FindLBSinStückliste(new Stückliste(User.Current.Datenbankverbindung, stp.ArtikelID));
					if (list2 != null)
					{
						list.AddRange(list2);
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Splits Nummer into its non-digit prefix (An) and trailing digits and returns the prefix
		/// with the digits incremented and zero-padded to their old width; J receives the digit
		/// count and Nm the new digit part.
		/// </summary>
		private string GenNeueNummer(string Nummer, ref string An, out string Nm, out int J)
		{
			J = 0;
			int num = Nummer.Length - 1;
			while (num >= 0)
			{
				if (Nummer[num] < '0' || Nummer[num] > '9')
				{
					break;
				}
				J++;
				num--;
			}
			// For "SL0099" the scan stops at 'L', so J = 4, An = "SL", Nm = "0099" → "0100",
			// result "SL0100"; for "9999" PadLeft does not shorten, giving "10000".
			if (J > 0)
			{
				num++;
				An = Nummer.Remove(num, J);
				Nm = Nummer.Remove(0, num);
				num = Convert.ToInt32(Nm) + 1;
				Nm = num.ToString().PadLeft(Nm.Length, '0');
				return An + Nm;
			}
			// Without trailing digits An receives the whole number, J is 0, and an empty string is
			// returned.
			An = Nummer;
			Nm = "";
			return "";
		}

		/// <summary>
		/// Returns the catalogue-article IDs used by the list and its sub-lists and fills
		/// ArtikelIDs with master article IDs; text positions and positions with quantity 0 are
		/// skipped.
		/// </summary>
		public ZList<int> GetStücklistenArtikelIDs(ref ZList<int> ArtikelIDs)
		{
			ArtikelIDs = new ZList<int>();
			int StammartikelID;
			ZList<int> KatalogartikelIDs = new ZList<int>();
			// artikelnummern und bezeichnungen sind im DS
            foreach (StücklistenPosition position in this)
            {
                if (position.Art != PositionsTyp.Text && position.Menge != 0)
                {
                    if (position.Art == PositionsTyp.Katalogartikel)
                    {
                        Lieferantenkatalog katalogartikel = new Lieferantenkatalog(position.ArtikelID);
                        KatalogartikelIDs.TryAdd(katalogartikel.ID);
                        StammartikelID = katalogartikel.StammartikelID;
                        if (StammartikelID.IsValidID())
                        {
                            ArtikelIDs.TryAdd(StammartikelID);
                        }
                    }
                    else if (position.Art == PositionsTyp.Artikel)
                    {
                        StammartikelID = position.ArtikelID;
                        if (StammartikelID.IsValidID())
                        {
                            ArtikelIDs.TryAdd(position.ArtikelID);
                        }
                    }
                    else if (position.Art == PositionsTyp.Stückliste)
                    {
                        // Sub-lists are loaded with dbConn and searched recursively; their
                        // catalogue IDs are appended to the result.
                        Stückliste stückliste = new Stückliste(dbConn, position.ArtikelID);
                        KatalogartikelIDs.AddRange(stückliste.GetStücklistenArtikelIDs(ref ArtikelIDs));
                    }
                    else
                    {
                        Trace.WriteLine("-> " + position.Art + " GetStücklistenArtikelIDs() einbauen!!!");
                    }
                }
            }
			return KatalogartikelIDs;
		}

		/// <summary>
		/// Flattens the list into stock movements for Menge units of the whole list, with sub-list
		/// quantities multiplied in.
		/// </summary>
		public List<ArtikelObjekt> GetStücklistenArtikelPositionen(User User, decimal Menge, bool KeineSerials)
		{
			List<ArtikelObjekt> list = new List<ArtikelObjekt>();
			GetStücklistenArtikelPositionenIDsMitKumulierterMenge(User, list, Menge, KeineSerials);
			return list;
		}

		/// <summary>
		/// Recursive worker: each sub-list is called with Menge × position quantity, so a position
		/// of 2 in a sub-list used 3 times in a list built 4 times gives 24.
		/// </summary>
		private void GetStücklistenArtikelPositionenIDsMitKumulierterMenge(User User, List<ArtikelObjekt> List, decimal Menge, bool KeineSerials)
		{
			foreach (StücklistenPosition position in this)
			{
				if (position.Art != PositionsTyp.Text && position.Menge != 0)
				{
					Lieferantenkatalog katalogartikel = null;
					// If the catalogue article cannot be loaded, the user is warned and the
					// position is turned into a direct article in memory and immediately in
					// stklst_positionen, with ArtikelID −1 and an empty article number.
					if (position.Art == PositionsTyp.Katalogartikel)
					{
						try
						{
							katalogartikel = new Lieferantenkatalog(position.ArtikelID);
						}
						catch
						{
							MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Stückliste") + ": " + SL_Nummer + "\r\n" +
								Sprachtools.Translate("Der Katalogartikel {0} {1} konnte nicht gefunden werden.\r\n" +
									"(Die Position wird in einen Direktartikel umgewandelt.)", position.Artikelnummer, position.Bezeichnung),
									Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							position.Art = PositionsTyp.Artikel;
							position.Artikelnummer = "";
							position.ArtikelID = -1;
							dbConn.UpdateValues("stklst_positionen", "Stklst_PosID=" + position.ID, new Parameter("aArtikelnummer", ""), new Parameter("ArtikelID", -1), new Parameter("Art", position.Art));
						}
					}
					// Positions that are neither catalogue articles nor articles are handled here:
					// sub-lists recurse, other types only produce a trace line and no entry.
					if (katalogartikel == null && position.Art != PositionsTyp.Artikel)
					{
						if (position.Art == PositionsTyp.Stückliste)
						{
							Stückliste stückliste = new Stückliste(dbConn, position.ArtikelID);
							stückliste.GetStücklistenArtikelPositionenIDsMitKumulierterMenge(User, List, Menge * position.Menge, KeineSerials);
						}
						else
						{
							Trace.WriteLine("-> " + position.Art + " noch in GetStücklistenArtikelPositionenIDsMitKumulierterMenge() einbauen!!!");
						}
						continue;
					}
					try
					{
						// Any exception while building a position's entries is swallowed by the
						// catch at the end, and the loop moves on to the next position.
						if (katalogartikel != null || position.ArtikelID.IsValidID())
						{
							WaWi.Artikel.Artikelstamm.Artikel artikel = (katalogartikel == null) ? WaWi.Artikel.Artikelstamm.Artikel.Load(position.ArtikelID) : katalogartikel.Artikel;
							BasisArtikel basis = artikel.BasisArtikel;
							decimal pMenge;
							// Positions with serial or batch objects produce entries per object
							// and set pMenge to 0, so no extra quantity entry is added for them
							// below.
							if (position.Objekte != null && position.Objekte.Count > 0)
							{
								if (KeineSerials)
								{
									// With KeineSerials the objects are merged per storage place
									// into one entry each, and their quantities are summed.
									Dictionary<WaWi.Artikel.Lagerverwaltung.LagerPlatz, ArtikelObjekt> litober = new Dictionary<WaWi.Artikel.Lagerverwaltung.LagerPlatz, ArtikelObjekt>();
									foreach (SingleObject vo in position.Objekte)
									{
										WaWi.Artikel.Lagerverwaltung.LagerPlatz lp = vo.LagerplatzID.IsValidID() ? LagerManager.GetLagerPlatz(vo.LagerplatzID) :
												(position.LagerplatzID.IsValidID() ? LagerManager.GetLagerPlatz(position.LagerplatzID) : null);
										ArtikelObjekt ao;
										if (litober.ContainsKey(lp))
											ao = litober[lp];
										else
										{
											ao = new ArtikelObjekt();
											litober.Add(lp, ao);
										}
										// The object quantity takes the sign of Menge and is then
										// scaled by the position's sign and |Menge|; e.g. object
										// 2, Menge −3, position quantity 1 gives −2 × 1 × 3 = −6.
										decimal Vr = vo.Menge * Math.Sign(Menge);

										ao.Artikel = artikel;
										ao.Menge += Vr * Math.Sign(position.Menge) * Math.Abs(Menge);
										ao.EKP = Math.Abs(vo.EKP);
										ao.LagerPlatz = lp;
										ao.LagerplanungsObjekt = position;
										ao.UrsprungsLagerPlatz = lp;
									}
									List.AddRange(litober.Values);
									pMenge = 0;
								}
								else
								{
									// Without KeineSerials each object gets its own entry
									// referencing the object, and the object itself is updated
									// with the signed quantity, the article and its version and
									// drawing number.
									foreach (SingleObject vo2 in position.Objekte)
									{
										// Objektmenge mit Gesamtmenge neu berechnen
										ArtikelObjekt arOb = new ArtikelObjekt();
										decimal Vr2 = vo2.Menge * Math.Sign(Menge);
										arOb.Artikel = artikel;
										arOb.Menge = Vr2 * Math.Sign(position.Menge) * Math.Abs(Menge);
										arOb.EKP = Math.Abs(vo2.EKP);
										arOb.LagerObjekt = vo2;
										arOb.LagerPlatz = vo2.LagerplatzID.IsValidID() ? LagerManager.GetLagerPlatz(vo2.LagerplatzID) :
												(position.LagerplatzID.IsValidID() ? LagerManager.GetLagerPlatz(position.LagerplatzID) : null);
										arOb.UrsprungsLagerPlatz = arOb.LagerPlatz;
										arOb.LagerplanungsObjekt = position;
										vo2.Menge = Vr2;

										vo2.artikel = artikel;
										vo2.Version = basis.Version;
										vo2.Zeichnungsnummer = basis.Zeichnungsnummer;

										List.Add(arOb);
									}
									pMenge = 0;
								}
							}
							else
							{
								// Plain positions move position quantity × Menge, e.g. 2 × 5 = 10.
								pMenge = position.Menge * Menge;
							}
							if (pMenge != 0)
							{
							    ArtikelObjekt arOb = new ArtikelObjekt();
							    arOb.Artikel = artikel;
							    arOb.Menge = pMenge;
							    arOb.LagerplanungsObjekt = position;
							    arOb.EKP = position.EkPreis;
							    arOb.LagerPlatz = position.LagerplatzID.IsValidID() ? LagerManager.GetLagerPlatz(position.LagerplatzID) : null;
							    // Without a storage place, stock-managed articles fall back to the
							    // configured standard store.
							    if (arOb.LagerPlatz == null && basis.Bestandführung)
								    arOb.LagerPlatz = LagerEinrichtung.GetEinrichtung().Standardlager;
							    arOb.UrsprungsLagerPlatz = arOb.LagerPlatz;
							    List.Add(arOb);
							}
						}
					}
					catch { }
				}
			}
		}

		/// <summary>
		/// Runs only once per process because the ordinals are static; later loads assume the same
		/// column order.
		/// </summary>
		private void InitIndices()
		{
			if (bInitIdxPos)
				return;

			iArtikelnummer = this.zdtStkLst.GetOrdinal("aArtikelnummer");
			iBezeichnung = this.zdtStkLst.GetOrdinal("aBezeichnung");
			iBeschreibung = this.zdtStkLst.GetOrdinal("aBeschreibung");
			iBeschreibung2 = this.zdtStkLst.GetOrdinal("aBeschreibung2");
			iDSZ = this.zdtStkLst.GetOrdinal("DSZ");
			iArt = this.zdtStkLst.GetOrdinal("Art");
			iEinzelpreis = this.zdtStkLst.GetOrdinal("fpEinzelpreis");
			iGesamtpreis = this.zdtStkLst.GetOrdinal("fpGesamtpreis");
			iEK = this.zdtStkLst.GetOrdinal("fpEK");
			iMenge = this.zdtStkLst.GetOrdinal("fpMenge");
			iDeziLohnminuten = this.zdtStkLst.GetOrdinal("deziLohnminuten");
			iEPMenge = this.zdtStkLst.GetOrdinal("fpEPMenge");
			iArtikelID = this.zdtStkLst.GetOrdinal("ArtikelID");
			iEkFaktorID = this.zdtStkLst.GetOrdinal("EkFaktorID");
			ieEinheitModus = this.zdtStkLst.GetOrdinal("eEinheitModus");
			iEinheitID = this.zdtStkLst.GetOrdinal("EinheitID");
			iStklst_PosID = this.zdtStkLst.GetOrdinal("Stklst_PosID");
			iStuecklistenID = this.zdtStkLst.GetOrdinal("StuecklistenID");
			iPosition = this.zdtStkLst.GetOrdinal("Position");
			iRichText = this.zdtStkLst.GetOrdinal("tRichText");
			iKostenträgerID = this.zdtStkLst.GetOrdinal("KostentraegerID");
			iKostenstelleID = this.zdtStkLst.GetOrdinal("KostenstelleID");
			iStSchl_VK = this.zdtStkLst.GetOrdinal("StSchl_VK");
			iLagerplatzID = this.zdtStkLst.GetOrdinal("LagerplatzID");
			iSerialChargenType = this.zdtStkLst.GetOrdinal("SerialChargenType");
			iZeichnVersion = this.zdtStkLst.GetOrdinal("aZeichnungsVersion");
			iZeichnNummer = this.zdtStkLst.GetOrdinal("aZeichnungsNummer");
			iZeichnDatum = this.zdtStkLst.GetOrdinal("dateZeichnungsDatum");
			iErtrag = this.zdtStkLst.GetOrdinal("fpErtrag");
			iRabatt = this.zdtStkLst.GetOrdinal("fpRabatt");
			iMarge = this.zdtStkLst.GetOrdinal("fpMarge");
			iObjekte = this.zdtStkLst.GetOrdinal("Objekte");

			bInitIdxPos = true;
		}

		private void InitKopfIndices()
		{
			// Same one-time caching as InitIndices, for the head table's columns.
			if (bInitIdxHead)
				return;

			aBezeichnung = this.zdt1.GetOrdinal("aBezeichnung");
			aBemerkung = this.zdt1.GetOrdinal("aBemerkung");
			aNummer = this.zdt1.GetOrdinal("aNummer");
			iDatum = this.zdt1.GetOrdinal("dateDatum");
			iNeu = this.zdt1.GetOrdinal("bNeu");
			glStuecklistenID = this.zdt1.GetOrdinal("StuecklistenID");
			glKostenstelleID = this.zdt1.GetOrdinal("KostenstelleID");
			glKostentraegerID = this.zdt1.GetOrdinal("KostentraegerID");
			glPreislisteID = this.zdt1.GetOrdinal("PreislisteID");
			iImportOptionen = this.zdt1.GetOrdinal("ImportOptionen");
			iImportObjekte = this.zdt1.GetOrdinal("ImportObjekte");
			fpNetto = this.zdt1.GetOrdinal("fpNetto");
			fpEKpreis = this.zdt1.GetOrdinal("fpEKpreis");
			StSchl_VK = this.zdt1.GetOrdinal("StSchl_VK");
			iBildTag = this.zdt1.GetOrdinal("BildTag");
			iTexteID = this.zdt1.GetOrdinal("TexteID");
			iGruppeID = this.zdt1.GetOrdinal("GruppeID");
			iBaseStklstID = this.zdt1.GetOrdinal("BaseStklstID");
			iChargenVorgabe = this.zdt1.GetOrdinal("eChargenVorgabe");
			iSerialVorgabe = this.zdt1.GetOrdinal("eSerialVorgabe");
			iChargenAddon = this.zdt1.GetOrdinal("ChargenAddon");
			iSerialAddon = this.zdt1.GetOrdinal("SerialAddon");
			iVersionHash = this.zdt1.GetOrdinal("VersionHash");
			iVersionsNummer = this.zdt1.GetOrdinal("VersionsNummer");
			iZeichnungsDatum = this.zdt1.GetOrdinal("dateZeichnungsDatum");
			iZeichnungsNummer = this.zdt1.GetOrdinal("aZeichnungsNummer");
			iZeichnungsVersion = this.zdt1.GetOrdinal("aZeichnungsVersion");
			iLohnkostensatz = this.zdt1.GetOrdinal("fpLohnkostensatz");
			iGesamtlohnkosten = this.zdt1.GetOrdinal("fpGesamtlohnkosten");
			iDeziLohnminutenSumme = this.zdt1.GetOrdinal("deziLohnminutenSumme");
			
			bInitIdxHead = true;
		}

		/// <summary>
		/// Opens a gap at position Ins: every row at or after Ins moves up by one, and a row marked
		/// −1 (a freshly added row) takes Ins; e.g. positions 0, 1, 2 plus −1 with Ins = 1 become
		/// 0, 2, 3 and 1. Values outside 0 … RowCount are ignored.
		/// </summary>
		public void Ins_n_Reorder(int Ins)
		{
			if (Ins < 0 || Ins > this.zdtStkLst.RowCount) return;	// bei Begin von Selektionbegin = -1

			this.zdtStkLst.Last();
			while (this.zdtStkLst.BOF != true)
			{
				int p = this.zdtStkLst.GetInt32(iPosition);
				if (p >= Ins)
				{
					this.zdtStkLst[iPosition] = (p + 1);
				}
				else if (p == -1)
				{
					this.zdtStkLst[iPosition] = Ins;
				}
				this.zdtStkLst.Prior();
			}
		}

		public void LeaveEditmode()
		{
			if (drlock != null)
				drlock.LeaveEditmode();
		}

		public void Load()
		{
			Load(SL_ID);
		}

		/// <summary>
		/// Rebuilds positions, position objects, head and unit tables for the given ID; it returns
		/// without reloading while the list is new or modified, so unsaved edits are never
		/// overwritten.
		/// </summary>
		private void Load(int ID)
		{
			if (isnew || modified)
				return;

			// The listed descriptors add columns that are computed or filled in memory rather than
			// read from stklst_positionen.
			zdtStkLst = new ZephirDataTable(dbConn, "stklst_positionen",
				"SELECT * FROM stklst_positionen WHERE StuecklistenID=" + ID + " ORDER BY Position",
				new ColumnDescriptor[] {
					new ColumnDescriptor("fpErtrag", "decimal"),
					new ColumnDescriptor("fpRabatt", "decimal"),
					new ColumnDescriptor("fpMarge", "decimal"),
					new ColumnDescriptor("bEintragVorhanden", "int"),
					new ColumnDescriptor("Objekte") },
				new string[] { "Stklst_PosID" });

			InitIndices();

			// Loads the objects of all positions in one query, ordered by position so the objects
			// of each position arrive together.
			zdtStklstObj = new ZephirDataTable(dbConn, "stklst_posobj",
				"SELECT o.* FROM stklst_posobj o "+
					"JOIN stklst_positionen p ON o.StklstPosID=p.Stklst_PosID "+
					"WHERE p.StuecklistenID="+ID+" "+
					"ORDER BY o.StklstPosID,o.aCharge,o.aSerial",
				new ColumnDescriptor[] { new ColumnDescriptor("SObject") },
				new string[] { "ObjID" });

			int StklstPosID;
			// Each object row is attached to its position: the first one creates the SingleObjects
			// collection with the position's quantity, and later ones are added to it.
			foreach(ZephirDataRow cv in this.zdtStklstObj)
			{
				StklstPosID= cv.GetInt32("StklstPosID");
				if(this.zdtStkLst.Locate("Stklst_PosID",StklstPosID.ToString()))
				{
					SingleObjects lObjekte=(this.zdtStkLst[iObjekte] as SingleObjects);
					// SetDataRow lö0st Neuberechnung im Konstruktor aus:
					if(lObjekte==null)
					{
						lObjekte=new SingleObjects(ID, StklstPosID, cv,zdtStklstObj,this.zdtStkLst.GetDecimal("fpMenge"));
						this.zdtStkLst[iObjekte]=lObjekte;
					}
					else
					{
						lObjekte.Add(cv);
						lObjekte.Artikel = null;
					}
				}
			}
				
			zdt1 = new ZephirDataTable(dbConn, "stuecklisten",
				"SELECT * FROM stuecklisten WHERE StuecklistenID=" + ID,
				new ColumnDescriptor[] { new ColumnDescriptor("BildTag", "tinyint") },
				new string[] { "StuecklistenID" });

			zdtEinheit = new ZephirDataTable(dbConn, "SELECT * FROM einheit");

			InitKopfIndices();

			// set links to 0 because they aren't loaded and the Konstruktor doesn't see the right State
			for (int i = 0; i < this.zdt1.RowCount; i++)
			{
				zdt1[iBildTag] = 0;
			}

			this.zdt1.First();

			// Computed columns and the three tracking flags depend on the freshly loaded
			// positions, so they are refreshed last.
			CalcAuxColumns(true);
			Seriennummernführung();
			Chargennummernführung();
			Zeichnungsnummernführung();
		}

		/// <summary>
		/// Moves the row with position Src to Dst and closes the gap; e.g. positions 0, 1, 2, 3
		/// with Src 1 and Dst 3 become 0, 3, 1, 2. Dst is capped at RowCount.
		/// </summary>
		public void Move_n_Reorder(int Src, int Dst)
		{
			if (Dst > zdtStkLst.RowCount) Dst = zdtStkLst.RowCount;

			if (Src == Dst) return;

			int p;

			if (Src < Dst)
			{
				zdtStkLst.First();
				while (zdtStkLst.EOF != true)
				{
					p = zdtStkLst.GetInt32(iPosition);
					if (p > Src && p <= Dst)
					{
						zdtStkLst[iPosition] = (p - 1);
					}
					else if (p == Src)
					{
						zdtStkLst[iPosition] = Dst;
					}
					zdtStkLst.Next();
				}
			}
			else
			{
				// Moving upward shifts the rows from Dst up to before Src by one; e.g. Src 3, Dst
				// 1 turns 0, 1, 2, 3 into 0, 2, 3, 1.
				zdtStkLst.Last();
				while (zdtStkLst.BOF != true)
				{
					p = zdtStkLst.GetInt32(iPosition);
					if (p < Src && p >= Dst)
					{
						zdtStkLst[iPosition] = (p + 1);
					}
					else if (p == Src)
					{
						zdtStkLst[iPosition] = Dst;
					}
					zdtStkLst.Prior();
				}
			}
		}

		/// <summary>
		/// Unlike Editiermodus, a missing lock counts as not editable here.
		/// </summary>
		public bool QueryEditmode()
		{
			if (drlock == null)
			{
				return false;
			}

			return drlock.QueryEditmode();
		}

		/// <summary>
		/// Discards pending sub-list deletions: sub-lists still referenced by saved positions in
		/// the database are kept, and only those referenced solely in memory are deleted, in one
		/// transaction together with their texts.
		/// </summary>
		public void Reject()
		{
			if (isnew) 
			{
				modified = false;
				return;
			}

			// Queues every sub-list referenced by the positions in memory.
			foreach (StücklistenPosition Stp in this)
			{
				if (Stp.Art == PositionsTyp.Stückliste)
					del_table.Add(Stp.ArtikelID);
			}

			// Removes from the queue each sub-list that the saved positions in the database still
			// reference.
			IList l = dbConn.getSingleColumn_Raw("SELECT ArtikelID FROM stklst_positionen WHERE StuecklistenID=" + SL_ID + " AND Art=" + (int)PositionsTyp.Stückliste);
			if (l != null && l.Count > 0)
			{
				foreach (int i in l)
				{
					for (int j = del_table.Count - 1; j > -1; j--)
					{
						if (i == (int)del_table[j])
							del_table.RemoveAt(j);
					}
				}
			}

			if (del_table.Count == 0)
			{
				modified = false;
				return;
			}

			// The queue is cleared only after all deletions succeeded; on failure the transaction
			// is rolled back and the exception rethrown.
			try
			{
                dbConn.BeginTransaction();

				foreach (int i in del_table)
				{
					object o = dbConn.getScalar("SELECT TexteID FROM stuecklisten WHERE StuecklistenID=" + i);
					if (o == null)
					{
						Delete(dbConn, null, i, 0);
					}
					else
					{
						Delete(dbConn, null, i, Convert.ToInt32(o));
					}
				}
				del_table.Clear();

				dbConn.Commit();
				modified = false;
			}
			catch (Exception e)
			{
				dbConn.Rollback();
				throw e;
			}
		}

		/// <summary>
		/// Writes head, positions, position objects and queued sub-list deletions; a new list then
		/// gets its row lock.
		/// </summary>
		public void Save()
		{
			// An existing list must be in edit mode. If another session holds the lock but the
			// record version is unchanged, edit mode is requested again and saving continues;
			// otherwise an exception is thrown, with a suffix for a changed version or a failed
			// re-request.
			if (isnew == false && drlock != null && drlock.Editiermodus == false)
			{
				string zusatz = "";
				bool throwException = true;
				if (drlock.CheckEditmode() == DataRowLockerState.LockedElsewhere)
				{
					try
					{
						if (drlock.VersionChanged == false)
						{
							drlock.QueryEditmode();
							throwException = false;
						}
						else
							zusatz = Sprachtools.Translate(" (Datensatzversion abweichend)");
					}
					catch
					{
						zusatz = Sprachtools.Translate(" (Reaktivierung fehlgeschlagen)");
					}

				}
				if (throwException)
				    throw new Exception(Sprachtools.Translate("Die Stückliste ist nicht im Editiermodus.") + zusatz);
			}

			try
			{
				// Get the current state of transaction. Only commit if I started it.
				int InTransaction = dbConn.TransactionLevel;

				// A new head row is written first so it has an ID, which is then stamped into
				// every position before the positions are saved.
				if (zdt1.IsNew(0))
				{
					// update the Table and let do this the Locker
					zdt1.Update();

					// ggf. auch die Positionen aktualisieren
					zdtStkLst.First();
					while (zdtStkLst.EOF != true)
					{
						zdtStkLst[iStuecklistenID] = this.ID;
						zdtStkLst.Next();
					}
				}
				else
				{
					// For an existing list the lock is informed before the changed head row is
					// written.
					if (zdt1.IsTableModified())
					{
						// we save now
						drlock?.Modify();
						zdt1.Update();
					}
				}
				// Rows are written only if something in the positions table changed.
				if (zdtStkLst.IsTableModified())
				{
					zdtStkLst.Update();
				}

				// Objekte zu den Positionen schreiben
				zdtStkLst.First();
				while (!zdtStkLst.EOF)
				{
					// Objects are saved after the positions, so new positions already have an ID
					// to fill in for PosID.
					SingleObjects objekte = zdtStkLst[iObjekte] as SingleObjects;
					if (objekte != null)
					{
						// ggf. die IDs nachtragen
						if (objekte.PosID == 0)
						{
							objekte.PosID = zdtStkLst.GetInt32(iStklst_PosID);
						}

						if (objekte.StücklistenID == 0)
						{
							objekte.StücklistenID = this.SL_ID;
						}

						objekte.Save();
					}
					zdtStkLst.Next();
				}

				// Queued sub-lists are deleted inside the same save, each with its text ID read
				// from the database.
				if (del_table.Count != 0)
				{
					foreach (int i in del_table)
					{
						object o = dbConn.getScalar("SELECT TexteID FROM stuecklisten WHERE StuecklistenID=" + i);
						if (o == null)
						{
							Delete(dbConn, null, i, 0);
						}
						else
						{
							Delete(dbConn, null, i, Convert.ToInt32(o));
						}
					}
					del_table.Clear();
				}

				//We are here, so I save the transaction.
				if (InTransaction == 0 && dbConn.TransactionLevel > 0)
				{
					// Commits only when no transaction was open on entry and one is open now, so a
					// caller's transaction stays under the caller's control.
					dbConn.Commit();
					drlock?.Modify();
				}

				//The table was originally new; I create the drlock and try to aquire the lock. Then I resave.
				if (isnew)
				{
					// A new list gets its lock only after the first successful save, because only
					// then does it have an ID.
					drlock = new DataRowLocker(User.Current, "stuecklisten", "StuecklistenID", this.ID);
					drlock.QueryEditmode();
					drlock.Modify();
				}
				//Not as good as perhaps: the drlock may not be held. But I'm in Editmode, so it should be fine.
				modified = false;
				isnew = false;
			}
			catch (Exception)
			{
				// If Transaction was in progress - I have to end it without storing data.
				if (dbConn.TransactionLevel > 0)
				{
					// Any open transaction is rolled back on failure, including one the caller
					// started, and the exception is rethrown.
					dbConn.Rollback();
				}

				// Retour spielen
				throw;
			}

		}

		private void Seriennummernführung()
		{
			// Sets the flag if at least one non-text position uses serial-number tracking.
			hatSeriennummernführung = false;
			foreach (StücklistenPosition stp in this)
			{
				if (stp.Art != PositionsTyp.Text && stp.SerienNrVerw != SerienNrVerw.Keine)
				{
					hatSeriennummernführung = true;
					break;
				}
			}
		}

		public void SetModified()
		{
			modified = true;
		}

		/// <summary>
		/// Renumbers after an insert (InsPos ≥ 0 with DelPos 0: rows after InsPos move up by one)
		/// or after a delete (DelPos &gt; 0: rows after DelPos move down by one) and returns the
		/// highest position found; with InsPos &lt; 0 and DelPos 0 it changes nothing and returns
		/// 0.
		/// </summary>
		public int Sort_n_Reorder(int InsPos, int DelPos)
		{
			int RartePos = 0;
			int P;
			if (InsPos >= 0 && DelPos == 0)
			{
				this.zdtStkLst.First();
				while (this.zdtStkLst.EOF != true)
				{
					if (this.zdtStkLst.GetInt32(iPosition) > InsPos)
					{
						this.zdtStkLst[iPosition] = (this.zdtStkLst.GetInt32(iPosition) + 1);
					}
					if (this.zdtStkLst.GetInt32(iPosition) > RartePos)
					{
						RartePos = this.zdtStkLst.GetInt32(iPosition);
					}
					this.zdtStkLst.Next();
				}
			}
			else if (DelPos > 0)
			{
				// Rows at or below DelPos keep their numbers; e.g. positions 1, 2, 3 with DelPos 2
				// become 1, 2, 2 and 2 is returned.
				this.zdtStkLst.First();
				while (this.zdtStkLst.EOF != true)
				{
					P = this.zdtStkLst.GetInt32(iPosition);
					if (P > DelPos)
					{
						--P;
						this.zdtStkLst[iPosition] = P;
					}
					if (P > RartePos)
					{
						RartePos = P;
					}
					this.zdtStkLst.Next();
				}
			}

			return RartePos;
		}

		public override string ToString()
		{
			// A history-only instance has no head row, so it shows the name it was created with.
			if (historyID != 0)
				return historyName;
			else
				return SL_Nummer;
		}

		private void Zeichnungsnummernführung()
		{
			// Sets the flag if at least one non-text position uses drawing-number tracking.
			hatZeichnungsnummernführung = false;
			foreach (StücklistenPosition stp in this)
			{
				if (stp.Art != PositionsTyp.Text && stp.ZeichnungsNrVerw != ZeichnungsNrVerw.Keine)
				{
					hatZeichnungsnummernführung = true;
					break;
				}
			}
		}

		/// <summary>
		/// Lists the articles of the list with their variable and fixed quantities; the root list's
		/// ID is seeded with an empty path prefix.
		/// </summary>
		public List<ArtikelMenge> ZuStammartikelliste(decimal MengeVar, decimal MengeFix, bool LieferantenBeistellungenEinbeziehen, bool Rekursiv)
		{
			Hashtable ht = new Hashtable();
			ht.Add(ID, "");
			return ZuStammartikelliste(MengeVar, MengeFix, LieferantenBeistellungenEinbeziehen, ht, Rekursiv);
		}

		/// <summary>
		/// ForbiddenIDs maps each list on the current path to its path prefix, so a sub-list
		/// already on the path is skipped instead of recursing endlessly.
		/// </summary>
		private List<ArtikelMenge> ZuStammartikelliste(decimal MengeVar, decimal MengeFix, bool LieferantenBeistellungenEinbeziehen, Hashtable ForbiddenIDs, bool Rekursiv)
		{
			List<ArtikelMenge> List = new List<ArtikelMenge>();
			foreach (StücklistenPosition position in this)
			{
				if (position.Art == PositionsTyp.Stückliste && Rekursiv)
				{
					// Sub-lists are entered only when Rekursiv is set; otherwise their positions
					// produce no entries at all.
					if (!ForbiddenIDs.ContainsKey(position.ArtikelID))
					{
						Stückliste stückliste = new Stückliste(User.Current.Datenbankverbindung, position.ArtikelID);
						// The entry is removed again after the recursion, so the same sub-list may
						// appear in sibling branches; e.g. root position 3 pointing to a list
						// whose position 2 is an article yields the path "3 / 2".
						ForbiddenIDs.Add(stückliste.ID, (ForbiddenIDs[ID]?.ToString()) + position.Position + " / ");
						List.AddRange(stückliste.ZuStammartikelliste(
							position.Menge * MengeVar, position.Menge * MengeFix, LieferantenBeistellungenEinbeziehen, ForbiddenIDs, Rekursiv));
						ForbiddenIDs.Remove(stückliste.ID);
					}
				}
				else if (position.Art == PositionsTyp.Artikel || position.Art == PositionsTyp.Freitext
						|| position.Art == PositionsTyp.Kundenbeistellung
						|| (position.Art == PositionsTyp.Lieferantenbeistellung && LieferantenBeistellungenEinbeziehen))
				{
					// artikelnummern und bezeichnungen sind im DS
					try
					{
						// If loading the article fails, the fallback below builds the entry from
						// the position's own texts instead.
						List.Add(new ArtikelMenge((ForbiddenIDs[ID]?.ToString()) + position.Position, WaWi.Artikel.Artikelstamm.Artikel.Load(position.ArtikelID),
							position.Beschreibung2, position.Menge * MengeVar, position.Menge * MengeFix, position.Art == PositionsTyp.Kundenbeistellung,
							position.Art == PositionsTyp.Lieferantenbeistellung, position.Einheit));
						continue;
					}
					catch
					{
						List.Add(new ArtikelMenge((ForbiddenIDs[ID]?.ToString()) + position.Position, position.Bezeichnung,
							position.Beschreibung, position.Beschreibung2, position.Menge * MengeVar, position.Menge * MengeFix, position.Art == PositionsTyp.Kundenbeistellung,
							position.Art == PositionsTyp.Lieferantenbeistellung, position.Einheit));

					}
					continue;
				}
				else if (position.Art == PositionsTyp.Katalogartikel)
				{
					try
					{
						// Catalogue articles are never flagged as customer or supplier supplied; a
						// load failure falls back to the position texts.
						List.Add(new ArtikelMenge((ForbiddenIDs[ID]?.ToString()) + position.Position, new Lieferantenkatalog(position.ArtikelID),
							position.Beschreibung2, position.Menge * MengeVar, position.Menge * MengeFix, false, false, position.Einheit));
						continue;
					}
					catch
					{
						List.Add(new ArtikelMenge((ForbiddenIDs[ID]?.ToString()) + position.Position, position.Bezeichnung,
							position.Beschreibung, position.Beschreibung2, position.Menge * MengeVar, position.Menge * MengeFix, false, false, position.Einheit));

					}
					continue;
				}
			}
			return List;
		}

        /// <summary>
        /// Turns positions whose article or catalogue article no longer exists into direct articles
        /// and saves the positions table; returns how many positions were found.
        /// </summary>
        private static int ArtikelPrüfenUndWandeln(User User, Stückliste stückliste)
        {
			string SQL = @"SELECT sp.Art,sp.Stklst_PosID FROM stklst_positionen sp";
			string SQLwhere = $" WHERE sp.StuecklistenID={stückliste.ID} AND sp.ArtikelID>-1 AND sp.Art=";

			// The two queries find Artikel positions with no matching varianten row and
			// Katalogartikel positions with no matching lieferantenartikelstamm row; positions
			// with ArtikelID −1 are already direct articles and are excluded.
			ZephirDataTable zdt = new ZephirDataTable(User.Datenbankverbindung,
				SQL+@"
					LEFT JOIN varianten v ON sp.ArtikelID=v.VariantenID" +
				$"{SQLwhere}{(int)PositionsTyp.Artikel} AND v.VariantenID IS NULL" + @"
UNION
" +
				SQL + @"
					LEFT JOIN lieferantenartikelstamm la ON sp.ArtikelID=la.LieferantenArtikelstammID" +
				$"{SQLwhere}{(int)PositionsTyp.Katalogartikel} AND la.LieferantenArtikelstammID IS NULL");
			if (zdt.RowCount > 0)
			{
				ZephirDataTable zdt1 = stückliste.DataTable;
				zdt.First();
				while (!zdt.EOF)
				{
					if (zdt1.Locate("Stklst_PosID", zdt.GetString(1)))
					{
						int Art = zdt.GetInt32(0);
						StücklistenPosition sPi = new StücklistenPosition(stückliste, zdt1.CurrentDataRow);
						// The old article number is kept in Beschreibung2 before it is cleared
						// below.
						sPi.Beschreibung2 = $"Art.Nr: {sPi.Artikelnummer}";
						if (ZephirEvents.IsCacheEventsActive)
						{
							string b = "'" + sPi.Bezeichnung + " (" + sPi.Beschreibung2 + ")'";
							string txt;
							switch (Art)
							{
							case (int)PositionsTyp.Artikel:
								txt = Sprachtools.Translate("Der Artikel {0} konnte nicht gefunden werden.", b);
								break;
							case (int)PositionsTyp.Katalogartikel:
								txt = Sprachtools.Translate("Der Lieferantenartikel {0} konnte nicht gefunden werden.", b);
								break;
							default:
								txt = Sprachtools.Translate("Der Datensatz {0} konnte nicht gefunden werden.", b);
								break;
							}
							ZephirEvents.Notification(txt + " "+PosDirektartikelGewandelt+"\r\n");
						}
						// Wandlung des gelöschten Artikels, Katalogartikels etc. in Direktartikel
						sPi.ArtikelID = -1;
						// A direct article has no ID, no number and the plain Artikel type.
						sPi.Artikelnummer = "";
						sPi.Art = PositionsTyp.Artikel;
					}
					zdt.Next();
				}
				// Writes the converted positions back through the positions table of the passed
				// list.
				zdt1.Update();
			}
			return zdt.RowCount;
		}

        /// <summary>
        /// Copies one list's head, positions and picture under a new number without recursing into
        /// sub-lists; returns the new list ID.
        /// </summary>
        private static int _Duplizieren(User User, int StklstID, int TexteID, string NeueNummer, bool BHardCopy, bool EkFaktorAktualisieren)
        {
            DB_Connection DBConn = User.Datenbankverbindung;
            Trace.WriteLine(TexteID, "## TexteID1");
            try
            {
                // This block only writes trace output about TexteID and does not affect the copy.
                if (DbTools.CheckDBNull0(TexteID) == DBNull.Value)
                {
                    Trace.WriteLine("- DbNull -", "## TexteID2");
                }
                if (DbTools.CheckDBNull0(TexteID) == (object)0)
                {
                    Trace.WriteLine("- 0 -", "## TexteID2");
                }

            }
            catch { Trace.WriteLine("## TexteID3"); }
            int newID;
            // A long text is copied only when TexteID is non-zero; otherwise the copy references
            // none.
            int newSprcTxt = TexteID == 0 ? TexteID : Duplicate(DBConn, TexteID);

            int NeueBaseID = 0;
            // For a hard copy, the chain of BaseStklstID links is followed to its end, so a copy
            // of a copy points to the first list; e.g. C → B → A with A's base 0 gives base A.
            // Otherwise the base stays 0 and the copy is an original.
            if (BHardCopy)
			{
				int aktBasisstkl = StklstID;
				while(true)
				{
					// Gibt es eine vorherige Änderung?
					IList l = DBConn.getSingleColumn_Raw("SELECT BaseStklstID FROM stuecklisten WHERE StuecklistenID=" + aktBasisstkl + " AND BaseStklstID <> 0");
					if (l == null || l.Count <= 0)
						break;

					aktBasisstkl = Convert.ToInt32(l[0]);
				}

				NeueBaseID = aktBasisstkl;
			}

			// Copies the source head row; the new number, bNeu, the base ID and the text ID
			// receive the values passed here.
			newID = DBConn.InsertSelect_ID("stuecklisten", "stuecklisten",
				"StuecklistenID=" + StklstID,
				new Parameter("aNummer", NeueNummer),
				new Parameter("aBezeichnung", null),
				new Parameter("aBemerkung", null),
				new Parameter("dateDatum", null),
				new Parameter("bNeu", 1),
				new Parameter("KostentraegerID", null),
				new Parameter("PreislisteID", null),
				new Parameter("fpEKpreis", null),
				new Parameter("fpNetto", null),
				new Parameter("StSchl_VK", null),
				new Parameter("BaseStklstID", NeueBaseID, OdbcType.Int),
				new Parameter("ImportOptionen", null),
				new Parameter("ImportObjekte", null),
				new Parameter("TexteID", DbTools.CheckDBNull0(newSprcTxt), OdbcType.Int, true),
				new Parameter("eChargenVorgabe", null),
				new Parameter("eSerialVorgabe", null),
				new Parameter("ChargenAddon", null),
				new Parameter("SerialAddon", null),
				new Parameter("GruppeID", null),
				new Parameter("VersionsNummer", null),
				new Parameter("dateZeichnungsDatum", null),
				new Parameter("aZeichnungsNummer", null),
				new Parameter("aZeichnungsVersion", null),
				new Parameter("fpLohnkostensatz", null),
				new Parameter("fpGesamtlohnkosten", null),
				new Parameter("deziLohnminutenSumme", null));

			// Copies all positions of the source list and points them at the new head ID.
			DBConn.InsertSelect("stklst_positionen", "stklst_positionen",
				"StuecklistenID=" + StklstID,
				new Parameter("StuecklistenID", newID, OdbcType.Int),
				new Parameter("Position", null),
				new Parameter("ArtikelID", null),
				new Parameter("aArtikelnummer", null),
				new Parameter("LagerplatzID", null),
				new Parameter("Art", null),
				new Parameter("aBezeichnung", null),
				new Parameter("aBeschreibung", null),
				new Parameter("aBeschreibung2", null),
				new Parameter("aZeichnungsNummer", null),
				new Parameter("aZeichnungsVersion", null),
				new Parameter("dateZeichnungsDatum", null),
				new Parameter("fpMenge", null),
				new Parameter("EkFaktorID", null),
				new Parameter("eEinheitModus", null),
				new Parameter("EinheitID", null),
				new Parameter("fpEK", null),
				new Parameter("fpEinzelpreis", null),
				new Parameter("fpEPMenge", null),
				new Parameter("fpGesamtpreis", null),
				new Parameter("deziLohnminuten", null),
				new Parameter("tRichText", null),
				new Parameter("KostentraegerID", null),
				new Parameter("KostenstelleID", null),
				new Parameter("StSchl_VK", null),
				new Parameter("DSZ", null),
				new Parameter("SerialChargenType", null));
			// Optionally takes the current purchase factor of each position's master article.
			if (EkFaktorAktualisieren)
			{
				DBConn.nonquery("UPDATE stklst_positionen sp,basisartikel b SET sp.EkFaktorID=b.EkFaktorID WHERE sp.ArtikelID=b.BasisartikelID AND sp.StuecklistenID=" + newID);
			}
			DBConn.InsertSelect("StklstBild", "StklstBild",
				"StklstBildID=" + StklstID,
				new Parameter("StklstBildID", newID, OdbcType.Int),
				new Parameter("blBild", null));

			return newID;
		}

		/// <summary>
		/// Deletes a list, its sub-lists, text, storage planning, picture and positions; a
		/// transaction is started and committed only when none is already open.
		/// </summary>
		public static void Delete(DB_Connection DBConn, string Nummer, int StklstID, int TexteID)
        {
            bool aktStatusTransaction = !DBConn.InTransaction;
            try
            {
                if (aktStatusTransaction)
                {
                    DBConn.BeginTransaction();
                }

                // Only sub-list positions whose target list still exists are found, and each is
                // deleted recursively without a number, so their histories are kept.
                IList AL = DBConn.getmore(
                    @"SELECT p.ArtikelID,s.TexteID FROM stklst_positionen p
JOIN stuecklisten s ON p.ArtikelID=s.StuecklistenID WHERE p.StuecklistenID=" + StklstID +
                    @" AND p.Art=" + (int)PositionsTyp.Stückliste);
                if (AL != null && AL.Count > 0)
                {
                    foreach (ArrayList A in AL)
                    {
                        Delete(DBConn, null, (int)(A[0] ?? 0), (int)(A[1] == null ? 0 : A[1]));
                    }
                }

                if (TexteID != 0)
                    DBConn.nonquery("DELETE FROM sprachtext WHERE TexteID=" + TexteID);

                // Storage planning rows are removed first because they refer to the positions
                // deleted after them.
                DBConn.nonquery(@"DELETE FROM lagerplanung USING lagerplanung,stuecklisten s,stklst_positionen p WHERE lagerplanung.StklstPosID=p.Stklst_PosID AND p.StuecklistenID=s.StuecklistenID AND s.StuecklistenID=" + StklstID);
                DBConn.nonquery("DELETE FROM stklstbild WHERE StklstBildID=" + StklstID);
                DBConn.nonquery("DELETE FROM stklst_positionen WHERE StuecklistenID=" + StklstID);
                DBConn.nonquery("DELETE FROM stuecklisten WHERE StuecklistenID=" + StklstID);

                if (aktStatusTransaction)
                {
                    DBConn.Commit();
                }

            }
            catch (Exception)
            {
                DBConn.Rollback();
                throw;
            }

            // The history is removed only after the commit, through a history-only instance that
            // needs no table data.
            if(Nummer!=null)
                new StücklisteHistory(new Stückliste(Nummer, StklstID)).Delete();
		}

		/// <summary>
		/// Duplicates a list and, recursively, every sub-list it uses, all inside one transaction,
		/// then converts positions with missing articles in the copy; returns the new ID.
		/// </summary>
		public static int Duplizieren(User User, int StklstID, int TexteID, string NeueNummer, bool BHardCopy, bool EkFaktorAktualisieren)
		{
			DB_Connection DBConn = User.Datenbankverbindung;
            int NeueID;
            try
            {
                DBConn.BeginTransaction();

                // Neue Stückliste und Positionen anlegen
                NeueID = _Duplizieren(User, StklstID, TexteID, NeueNummer, BHardCopy, EkFaktorAktualisieren);

                // Nun rekursiv die Stücklisten der neuen SL-Positionen anlegen lassen
                IList AL = DBConn.getmore(@"SELECT p.Stklst_PosID,p.ArtikelID,p.aArtikelnummer,s.TexteID FROM stklst_positionen p
JOIN stuecklisten s ON p.ArtikelID=s.StuecklistenID
     AND p.Art=" + (int)PositionsTyp.Stückliste +
                    @" WHERE p.StuecklistenID=" + NeueID);
                // Each sub-list of the copy is hard-copied under its own article number, and the
                // copied position is repointed to that new sub-list.
                if (AL != null && AL.Count > 0)
                {
                    foreach (ArrayList Al in AL)
                    {
                        int ID2 = Duplizieren(User, (int)Al[1], Al[3] == null ? 0 : (int)Al[3], (string)Al[2], true, EkFaktorAktualisieren);
                        DBConn.UpdateValues("stklst_positionen", "Stklst_PosID=" + Al[0], new Parameter("ArtikelID", ID2));
                    }
                }

                // Loading the copy provides the positions table that ArtikelPrüfenUndWandeln
                // converts and saves.
                var newStückliste = new Stückliste(DBConn, NeueID);
                ArtikelPrüfenUndWandeln(User, newStückliste);

                DBConn.Commit();
            }
            catch (Exception)
            {
                DBConn.Rollback();
                throw;
            }
            return NeueID;
		}
		/// <summary>
		/// Returns the original list with this number (BaseStklstID 0); without one it returns the
		/// entry whose masked version value is highest, and throws if the number is unknown.
		/// </summary>
		public static Stückliste Find_Org_Stüli(User User, int ID, string ANummer)
		{
			DB_Connection DBConn = User.Datenbankverbindung;
			int i;
			IList IDL = DBConn.getSingleRow_Raw("SELECT StuecklistenID FROM Stuecklisten" +
				@" WHERE aNummer=? AND BaseStklstID=0", new Parameter("aNummer", ANummer));

			if (IDL != null && IDL[0] != null)
				i = (int)IDL[0];
			else
			{
				// The version is the VersionHash column masked with DataRowLocker.VersionMask, so
				// the copy with the highest version comes first.
				IDL = DBConn.getmore(@"SELECT StuecklistenID,VersionHash & " + DataRowLocker.VersionMask +
					@" as Version FROM Stuecklisten" +
					@" WHERE aNummer=? ORDER BY Version DESC LIMIT 1", new Parameter("aNummer", ANummer));

				if (IDL.Count == 0)
					throw new ZephirRecordNotFoundException(Sprachtools.Translate("Die referenzierte Stücklistenkopie wurde nicht gefunden."));
				else
					i = (int)((ArrayList)IDL[0])[0];
			}

			return new Stückliste(DBConn, i);
		}

		/// <summary>
		/// Types not listed here, such as Katalogartikel and Freitext, yield the translated
		/// "Unbekannt".
		/// </summary>
		public static string GetArtString(PositionsTyp Art)
		{
			switch (Art)
			{
			case PositionsTyp.Artikel:
				return Sprachtools.Translate("Artikel");
			case PositionsTyp.Stückliste:
				return Sprachtools.Translate("Stückliste");
			case PositionsTyp.Text:
				return Sprachtools.Translate("Text");
			case PositionsTyp.Kundenbeistellung:
				return Sprachtools.Translate("Kundenbeistellung");
			case PositionsTyp.Lieferantenbeistellung:
				return Sprachtools.Translate("Lieferantenbeistellung");
			}
			return Sprachtools.Translate("Unbekannt");
		}

		/// <summary>
		/// Each set bit i of Wert selects the two-character entry at offset 2i of the table;
		/// entries that trim to empty are skipped, and the rest are joined with dots in bit order,
		/// e.g. Wert 5 gives entry 0, a dot, entry 2.
		/// </summary>
		public static string GetDruckSteuerzeichen(int Wert)
		{
			const string Steuerzeichen = " 1 2 3 4 5 6S1S2S3S4S5S6R1R2R3R4R5R6    SLSZRZFFUBUF            ";
			string ret = "";
			System.Collections.Specialized.BitVector32 bits = new System.Collections.Specialized.BitVector32(Wert);
			for (int i = 0; i < 32; i++)
			{
				if (bits[1 << i])
				{
					string d = Steuerzeichen.Substring(i + i, 2).Trim();
					if (d != "")
					{
						ret += d + ".";
					}
				}
			}
			return ret.TrimEnd('.');
		}

		/// <summary>
		/// Total price = quantity × single price / price unit, minus Rabatt percent, then passed
		/// through FMath.Round_1c; e.g. 3 × 20 / 1 = 60, with 10 % discount 54. A price unit of 0
		/// counts as 1.
		/// </summary>
		public static decimal sCalcGsPreis(decimal EzPreis, decimal EPproMenge, decimal Menge, decimal Rabatt)
		{
			if (EPproMenge == 0)
				EPproMenge = 1;

			decimal Ret = Menge * EzPreis / EPproMenge;
			if (Rabatt != 0)
				Ret = Ret - (Ret / 100m) * Rabatt;
            return FMath.Round_1c(Ret);
		}

		/// <summary>
		/// Discount implied by a total price, in percent; e.g. single price 50, quantity 2, total
		/// 90 gives (1 − 90 / 100) × 100 = 10. A quantity or single price of 0 gives 0, and a
		/// negative result means the total is above list price.
		/// </summary>
		public static decimal sCalcRabatt(decimal EzPreis, decimal EPproMenge, decimal GsPreis, decimal Menge)
		{
			if (Menge == 0 || EzPreis == 0)
				return 0m;

			if (EPproMenge == 0)
				EPproMenge = 1;

			return (1m - GsPreis / (Menge * EzPreis / EPproMenge)) * 100m;
		}

		/// <summary>
		/// Recomputes the discount from a given total and, if that would be negative or the single
		/// price is 0 for a non-zero total, raises the single price until the discount is no longer
		/// negative; a quantity of 0 resets the discount to 0.
		/// </summary>
		public static decimal sRecalcEzPr_Rabatt(decimal EzPreis, decimal EPproMenge, decimal GsPreis, decimal Menge, ref decimal Rabatt)
		{
			if (Menge == 0)
			{
				Rabatt = 0m;
				return EzPreis;
			}

			if (EPproMenge == 0)
				EPproMenge = 1;

			Rabatt = sCalcRabatt(EzPreis, EPproMenge, GsPreis, Menge);

			// E.g. single price 10, quantity 2, total 25 gives a discount of −25 %, so the price
			// becomes 25 / 2 × 1 = 12.5 and the discount 0. The second condition is needed because
			// sCalcRabatt returns 0 whenever the single price is 0.
			if (Rabatt < 0 || (Rabatt == 0 && EzPreis == 0 && GsPreis != 0 && Menge != 0))
			{
				EzPreis = FMath.Round_1c(GsPreis / Menge * EPproMenge);
				Rabatt = (1m - GsPreis / (Menge * EzPreis / EPproMenge)) * 100m;
				while (Rabatt < 0)
				{
					// Adds 0.01 (1 with scale 2) per step until rounding no longer leaves a
					// negative discount.
					EzPreis += new decimal(1, 0, 0, false, 2);
					Rabatt = (1m - GsPreis / (Menge * EzPreis / EPproMenge)) * 100m;
				}
			}
			return EzPreis;
		}

		/// <summary>
		/// Loads only an original list with this number (BaseStkLstID 0) and throws
		/// ZephirRecordNotFoundException if none exists.
		/// </summary>
		public static Stückliste StücklisteLaden(DB_Connection DBConn, string Nummer)
		{
			object o = DBConn.getScalar("SELECT StuecklistenID FROM stuecklisten WHERE aNummer=? and BaseStkLstID=0", new Parameter("aNummer", Nummer));
			if (o == null) throw new ZephirRecordNotFoundException(Sprachtools.Translate("Die Stückliste wurde nicht gefunden"));

			return new Stückliste(DBConn, Convert.ToInt32(o));
		}
    }
}
