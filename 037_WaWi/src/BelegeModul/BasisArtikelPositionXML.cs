/*
 * Moves article position data between BasisArtikelPosition objects and rows of a DataTable held in
 * a DataSet, in a flat form made of ints, decimals and strings. AddBestellungArtikelPosition is
 * the writing side: it finds or creates the table named TableName, builds its columns the first
 * time, and appends one row per call. The constructor is the reading side: it takes a table and a
 * row index and copies each column back into a public field, turning 1/0 ints into bools, date
 * strings into DateTime and int IDs into enum or lookup values. Both sides share the static
 * ColName_ constants, so a column renamed or retyped in one place must be changed in the other as
 * well. A row can only be read back after the writer has run, or from a table laid out the same
 * way.
 */
using System;
using System.Data;
using System.Collections.Generic;
using DatabaseLibrary;
using LagerModul;
using ArtikelModul;
using WindowsControlLibrary.Belege;
using WaWi.Artikel.Artikelstamm;
using WaWi.Belege.Base;
using WaWi.Belege.ImportExport;

namespace BelegeModul
{
	/// <summary>
	/// Each instance holds one table row as public fields, set once by the row constructor. The
	/// static writer never creates instances; it goes straight from a BasisArtikelPosition to a
	/// DataRow.
	/// </summary>
	public class BasisArtikelPositionXML : IPositionXML
	{
		#region private Members

		//BestellungArtikelPositionen
		public int		BestellungArtikelPositionenID;
		/// <summary>
		/// Written from pos.Beleg.ID, so it is the ID of the document the position belongs to.
		/// </summary>
		public int		BestellungID;

		/// <summary>
		/// Written from pos.Lieferanschrift.ID with no null check, so every position passed to the
		/// writer needs a Lieferanschrift.
		/// </summary>
		public int		LieferanschriftID;
		/// <summary>
		/// Holds the Steuersatz of the position's Steuerschlüssel, or the literal 19 when the
		/// position has none. It lives in the extra column "_STSCHL" rather than in a schema
		/// column.
		/// </summary>
		public decimal	StSchl;
		/// <summary>
		/// This and the next two IDs come from optional references on the position; the writer
		/// stores 0 when the reference is null, so 0 here means "none" rather than a real record.
		/// </summary>
		public int		KostenkontoID;
		public int		KostenstelleID;
		public int		KostentraegerID;
		/// <summary>
		/// Filled from pos.ZielLager, with 0 when that is null.
		/// </summary>
		public int		LagerplatzID;
		public int		ArtikelID;
		public int		StuecklisteID;
		/// <summary>
		/// Copied straight from pos.LieferantenartikelID with no null handling.
		/// </summary>
		public int		LieferantenArtikelstammID;
		
		/// <summary>
		/// The fp amounts below are decimals copied one to one in both directions, with no rounding
		/// or recomputation. GesamtPreis and Rohertrag are taken as stored, not derived from
		/// EinzelPreis and Menge.
		/// </summary>
		public decimal	fpEinzelPreis;
		public decimal	fpGesamtPreis;
		public decimal	fpRohertrag;
		public decimal	fpRabatt;
		public decimal	fpMenge;
		public decimal	fpAbgerufeneMenge;
		public decimal	fpInRechnung;
		public decimal	fpRetoureMenge;
		public decimal	fpAbschlagMenge;
        
		/// <summary>
		/// Backing field for the read-only BelegPosition property; only the row constructor assigns
		/// it.
		/// </summary>
		private int		__BelegPosition;
		
		public decimal	fpEKP;
		/// <summary>
		/// Written from pos.TeilsummenZugehörigkeit as a plain int.
		/// </summary>
		public int		xTeilsumme;
		/// <summary>
		/// The bool fields here are stored as int columns holding 1 or 0. On reading, only exactly
		/// 1 gives true, so any other int such as 2 or -1 reads as false.
		/// </summary>
		public bool		bLagerbebucht;
		/// <summary>
		/// Stays as the combined int from the row: the writer adds Belege.Einlagerung and
		/// Belege.Rüstschein for whichever of the two flags is set, and 0 when neither is set.
		/// </summary>
		public int		LagerbelegeErzeugen;
		public bool		bBestandsfuehrung;
		public bool		bPositionReservieren;
		public bool		bSkonto;
		public bool		bProvision;
		public bool		bDirektlieferung;
		/// <summary>
		/// ID of pos.VorgängerPosition, or 0 when the position has no predecessor.
		/// </summary>
		public int		VorgaengerArtikelPositionenID;
		/// <summary>
		/// ID of pos.ZugeordneterGeschäftspartner, or 0 when none is set.
		/// </summary>
		public int		ZugeordneterGeschaeftspartnerID;
		/// <summary>
		/// Raw int taken from pos.AlternativPosition.ID; unlike the SerienNrVerw and ChargenNrVerw
		/// fields it is not turned back into an object on reading.
		/// </summary>
		public int		eAlternativPosition;
		public decimal	EKFaktor;
		/// <summary>
		/// Filled from pos.MengeProPreis and stored in the extra column "_PREISPROMENGE".
		/// </summary>
		public decimal	PreisProMenge;
        /// <summary>
        /// ID of pos.Ausgangslager, or 0 when no outgoing store is set.
        /// </summary>
        public int      AusgangslagerplatzID;

		/// <summary>
		/// Read-only view of the position number taken from the row, so callers cannot change it
		/// after construction.
		/// </summary>
		public int BelegPosition
		{
			get { return __BelegPosition; }
		}

		/// <summary>
		/// These "" initializers are replaced when the constructor runs, since it assigns each of
		/// these string fields from the row.
		/// </summary>
		public string aArtikelNummer = "";
		public string aArtikelNummer2 = "";
		public string aBez1 = "";
		public string aBez2 = "";
		public string aNotizen = "";
		public string aZeichnungsnummer = "";
		public string aVersion = "";

		/// <summary>
		/// Initial MinValue is replaced by the constructor, which parses the value from a string
		/// column.
		/// </summary>
		public DateTime dateLieferfrist = DateTime.MinValue;
		public DateTime dateFaellig2 = DateTime.MinValue;
            
		/// <summary>
		/// Assigned by casting the stored int. C# allows any int here, so a value with no matching
		/// member becomes an unnamed PositionsTyp value and does not throw.
		/// </summary>
		public PositionsTyp ePositionsTyp = PositionsTyp.Artikelposition;
		/// <summary>
		/// Resolved on reading through SerienNrVerw.GetByID from the stored ID.
		/// </summary>
		public SerienNrVerw eSerienNrVerw = SerienNrVerw.Keine;
		public ChargenNrVerw eChargenNrVerw = ChargenNrVerw.Keine;

		public string aKurzText = "";
		public string aLangText = "";

		/// <summary>
		/// Together with the next field, copied from pos.BelegPositionsNummer and
		/// pos.BelegPositionsNummerAlternativ.
		/// </summary>
		public string aBelegPositionsNummer = "";
		public string aBelegPositionsNummerAlternativ = "";
		/// <summary>
		/// Written from pos.KundenPositionsNummer.
		/// </summary>
		public string aKundenpositionsnummer = "";
		/// <summary>
		/// Written from pos.Bestellnummer, not from a property of the same name.
		/// </summary>
		public string aLieferantennummer = "";

		/// <summary>
		/// Written from pos.bestFälligkeitsDatum as a date string, as with the other dates.
		/// </summary>
		public DateTime dateBestLieferfrist = DateTime.MinValue;

		/// <summary>
		/// Filled from pos.EinheitBezeichnung and stored in the extra column "_EINHEIT".
		/// </summary>
		public string Einheit = "";
        #endregion

		/// <summary>
		/// Starts as an empty list for each instance; neither the row constructor nor the writer
		/// reads or fills it, so the table round trip does not carry it.
		/// </summary>
		public List<PositionsEinzelObjektXML> EinzelObjekte = new List<PositionsEinzelObjektXML>();

		/// <summary>
		/// Reads row index of dt into the fields. dt must have every ColName_ column; a missing
		/// column, a row index out of range or a DBNull value makes a lookup or cast throw, so no
		/// partial object is returned.
		/// </summary>
		public BasisArtikelPositionXML(DataTable dt, int index)
		{
			// Each cast unboxes the cell, and unboxing needs the exact type: int for IDs and
			// flags, decimal for amounts, string for texts and dates, which is how
			// AddBestellungArtikelPosition creates the columns. A table built with, say, long IDs
			// would throw here.
			this.BestellungArtikelPositionenID = (int)dt.Rows[index][dt.Columns[ColName_BestellungArtikelPositionenID]];
			this.BestellungID = (int)dt.Rows[index][dt.Columns[ColName_BestellungID]];
			this.LieferanschriftID = (int)dt.Rows[index][dt.Columns[ColName_LieferanschriftID]];
			// Reads the Steuersatz or the default 19 that the writer stored in "_STSCHL".
			this.StSchl = (decimal)dt.Rows[index][dt.Columns[ColName_StSchl]];
			this.KostenkontoID = (int)dt.Rows[index][dt.Columns[ColName_KostenkontoID]];
			this.KostenstelleID = (int)dt.Rows[index][dt.Columns[ColName_KostenstelleID]];
			this.KostentraegerID = (int)dt.Rows[index][dt.Columns[ColName_KostentraegerID]];
			this.LagerplatzID = (int)dt.Rows[index][dt.Columns[ColName_LagerplatzID]];
			this.ArtikelID = (int)dt.Rows[index][dt.Columns[ColName_ArtikelID]];
			this.StuecklisteID = (int)dt.Rows[index][dt.Columns[ColName_StuecklisteID]];
			this.LieferantenArtikelstammID = (int)dt.Rows[index][dt.Columns[ColName_LieferantenArtikelstammID]];
			// Text columns must hold a string; a DBNull cell makes the string cast throw instead
			// of giving null or "".
			this.aArtikelNummer = (string)dt.Rows[index][dt.Columns[ColName_aArtikelNummer]];
			this.aArtikelNummer2 = (string)dt.Rows[index][dt.Columns[ColName_aArtikelNummer2]];
			this.aBez1 = (string)dt.Rows[index][dt.Columns[ColName_aBez1]];
			this.aBez2 = (string)dt.Rows[index][dt.Columns[ColName_aBez2]];
			this.aNotizen = (string)dt.Rows[index][dt.Columns[ColName_aNotizen]];
			this.aZeichnungsnummer = (string)dt.Rows[index][dt.Columns[ColName_aZeichnungsnummer]];
			this.aVersion = (string)dt.Rows[index][dt.Columns[ColName_aVersion]];
			// The decimal columns come back exactly as written, so prices and quantities keep
			// their full precision.
			this.fpEinzelPreis = (decimal)dt.Rows[index][dt.Columns[ColName_fpEinzelPreis]];
			this.fpGesamtPreis = (decimal)dt.Rows[index][dt.Columns[ColName_fpGesamtPreis]];
			this.fpRohertrag = (decimal)dt.Rows[index][dt.Columns[ColName_fpRohertrag]];
			this.fpRabatt = (decimal)dt.Rows[index][dt.Columns[ColName_fpRabatt]];
			this.fpMenge = (decimal)dt.Rows[index][dt.Columns[ColName_fpMenge]];
			this.fpAbgerufeneMenge = (decimal)dt.Rows[index][dt.Columns[ColName_fpAbgerufeneMenge]];
			this.fpInRechnung = (decimal)dt.Rows[index][dt.Columns[ColName_fpInRechnung]];
			this.fpRetoureMenge = (decimal)dt.Rows[index][dt.Columns[ColName_fpRetoureMenge]];
			this.fpAbschlagMenge = (decimal)dt.Rows[index][dt.Columns[ColName_fpAbschlagMenge]];
			// The only place __BelegPosition is set.
			this.__BelegPosition = (int)dt.Rows[index][dt.Columns[ColName_BelegPosition]];

			// The date columns hold strings made by DbTools.DateTimeToDBValue, and
			// Convert.ToDateTime must be able to parse that text under the current culture. A
			// position written with no date comes back as whatever
			// DateTimeToDBValue(DateTime.MinValue) parses to.
			this.dateLieferfrist =Convert.ToDateTime((string)dt.Rows[index][dt.Columns[ColName_dateLieferfrist]]);
			this.dateFaellig2 = Convert.ToDateTime((string)dt.Rows[index][dt.Columns[ColName_dateFaellig2]]);
			this.fpEKP = (decimal)dt.Rows[index][dt.Columns[ColName_fpEKP]];

			// Cast through int first because the cell holds a boxed int, which cannot be unboxed
			// directly to the enum type.
			this.ePositionsTyp =  (PositionsTyp)(int)dt.Rows[index][dt.Columns[ColName_ePositionsTyp]];
            // The stored value is the ID written from pos.SerienNrVerw.ID; GetByID maps it back to
            // an SerienNrVerw value. ChargenNrVerw is restored the same way on the next line.
            this.eSerienNrVerw = SerienNrVerw.GetByID((int)dt.Rows[index][dt.Columns[ColName_eSerienNrVerw]]);
            this.eChargenNrVerw = ChargenNrVerw.GetByID((int)dt.Rows[index][dt.Columns[ColName_eChargenNrVerw]]);

			this.aKurzText = (string)dt.Rows[index][dt.Columns[ColName_aKurzText]];
			this.aLangText = (string)dt.Rows[index][dt.Columns[ColName_aLangText]];

			this.xTeilsumme = (int)dt.Rows[index][dt.Columns[ColName_xTeilsumme]];
			// A stored 1 becomes true, and 0 or any other value becomes false; the following flags
			// use the same rule.
			this.bLagerbebucht =1 == (int)dt.Rows[index][dt.Columns[ColName_bLagerbebucht]];
			// Kept as the combined int written by the writer, with no split back into separate
			// flags.
			this.LagerbelegeErzeugen = (int)dt.Rows[index][dt.Columns[ColName_LagerbelegeErzeugen]];
			this.bBestandsfuehrung =(1 == (int)dt.Rows[index][dt.Columns[ColName_bBestandsfuehrung]]);
			this.bPositionReservieren = (1 == (int)dt.Rows[index][dt.Columns[ColName_bPositionReservieren]]);
			this.bSkonto = (1 == (int)dt.Rows[index][dt.Columns[ColName_bSkonto]]);
			this.bProvision =  (1 == (int)dt.Rows[index][dt.Columns[ColName_bProvision]]);
			this.bDirektlieferung = (1 == (int)dt.Rows[index][dt.Columns[ColName_bDirektlieferung]]);
			// 0 here means the position had no predecessor when it was written.
			this.VorgaengerArtikelPositionenID = (int)dt.Rows[index][dt.Columns[ColName_VorgaengerArtikelPositionenID]];
			this.ZugeordneterGeschaeftspartnerID = (int)dt.Rows[index][dt.Columns[ColName_ZugeordneterGeschaeftspartnerID]];

			this.aBelegPositionsNummer = (string)dt.Rows[index][dt.Columns[ColName_aBelegPositionsNummer]];
			this.aBelegPositionsNummerAlternativ = (string)dt.Rows[index][dt.Columns[ColName_aBelegPositionsNummerAlternativ]];
			this.aKundenpositionsnummer = (string)dt.Rows[index][dt.Columns[ColName_aKundenpositionsnummer]];
			this.aLieferantennummer = (string)dt.Rows[index][dt.Columns[ColName_aLieferantennummer]];

			// Stays as the raw ID of the alternative position setting.
			this.eAlternativPosition = (int)dt.Rows[index][dt.Columns[ColName_eAlternativPosition]];

			// Parsed from a string like the other dates, so it depends on the same culture and
			// format.
			this.dateBestLieferfrist = Convert.ToDateTime((string)dt.Rows[index][dt.Columns[ColName_dateBestLieferfrist]]);
			this.EKFaktor = (decimal)dt.Rows[index][dt.Columns[ColName_EKFaktor]];
			this.PreisProMenge = (decimal)dt.Rows[index][dt.Columns[ColName_PreisProMenge]];
			this.Einheit = (string)dt.Rows[index][dt.Columns[ColName_Einheit]];
            this.AusgangslagerplatzID = (int)dt.Rows[index][dt.Columns[ColName_AusgangslagerplatzID]];
		}

        // wird wohl zum erstellen der Tabellendaten verwendet
        public static void AddBestellungArtikelPosition(DataSet ds, BasisArtikelPosition pos, bool kurztext, bool langtext)
        {
            // All column handles are declared up front because the two branches below fill them
            // differently: one looks them up in an existing table, the other creates them. The row
            // code after the branch uses them the same way in both cases.
            DataTable DT;
            DataColumn ColBestellungArtikelPositionenID;
            DataColumn ColBestellungID;
            DataColumn ColLieferanschriftID;
            DataColumn ColStSchl;
            DataColumn ColKostenkontoID;
            DataColumn ColKostenstelleID;
            DataColumn ColKostentraegerID;
            DataColumn ColLagerplatzID;
            DataColumn ColArtikelID;
            DataColumn ColStuecklisteID;
            DataColumn ColLieferantenArtikelstammID;
            DataColumn ColaArtikelNummer;
            DataColumn ColaArtikelNummer2;
            DataColumn ColaBez1;
            DataColumn ColaBez2;
            DataColumn ColaNotizen;
            DataColumn ColaZeichnungsnummer;
            DataColumn ColaVersion;
            DataColumn ColfpEinzelPreis;
            DataColumn ColfpGesamtPreis;
            DataColumn ColfpRohertrag;
            DataColumn ColfpRabatt;
            DataColumn ColfpMenge;
            DataColumn ColfpAbgerufeneMenge;
            DataColumn ColfpInRechnung;
            DataColumn ColfpRetoureMenge;
            DataColumn ColfpAbschlagMenge;
            DataColumn ColBelegPosition;
            DataColumn ColdateLieferfrist;
            DataColumn ColdateFaellig2;
            DataColumn ColfpEKP;
            DataColumn ColePositionsTyp;
            DataColumn ColeSerienNrVerw;
            DataColumn ColeChargenNrVerw;
            DataColumn ColaKurzText;
            DataColumn ColaLangText;
            DataColumn ColxTeilsumme;
            DataColumn ColbLagerbebucht;
            DataColumn ColLagerbelegeErzeugen;
            DataColumn ColbBestandsfuehrung;
            DataColumn ColbPositionReservieren;
            DataColumn ColbSkonto;
            DataColumn ColbProvision;
            DataColumn ColbDirektlieferung;
            DataColumn ColVorgaengerArtikelPositionenID;
            DataColumn ColZugeordneterGeschaeftspartnerID;
            DataColumn ColaBelegPositionsNummer;
            DataColumn ColaBelegPositionsNummerAlternativ;
            DataColumn ColaKundenpositionsnummer;
            DataColumn ColaLieferantennummer;
            DataColumn ColeAlternativPosition;
            DataColumn ColdateBestLieferfrist;
            DataColumn ColEKFaktor;
            DataColumn ColPreisProMenge;
            DataColumn ColEinheit;
            DataColumn ColAusgangslagerplatzID;


            // The single row this call appends.
            DataRow DR;

            // The first call on a DataSet creates the table and later calls only append rows, so
            // one table collects every position written into the same DataSet.
            if (ds.Tables.Contains(BasisArtikelPositionXML.TableName))
            {
                // Lookup by name returns null for a column that does not exist, and the matching
                // DR assignment below would then throw. A table found here must have every column
                // the else branch would create.
                DT = ds.Tables[BasisArtikelPositionXML.TableName];
                ColBestellungArtikelPositionenID = DT.Columns[ColName_BestellungArtikelPositionenID];
                ColBestellungID = DT.Columns[ColName_BestellungID];
                ColLieferanschriftID = DT.Columns[ColName_LieferanschriftID];
                ColStSchl = DT.Columns[ColName_StSchl];
                ColKostenkontoID = DT.Columns[ColName_KostenkontoID];
                ColKostenstelleID = DT.Columns[ColName_KostenstelleID];
                ColKostentraegerID = DT.Columns[ColName_KostentraegerID];
                ColLagerplatzID = DT.Columns[ColName_LagerplatzID];
                ColArtikelID = DT.Columns[ColName_ArtikelID];
                ColStuecklisteID = DT.Columns[ColName_StuecklisteID];
                ColLieferantenArtikelstammID = DT.Columns[ColName_LieferantenArtikelstammID];
                ColaArtikelNummer = DT.Columns[ColName_aArtikelNummer];
                ColaArtikelNummer2 = DT.Columns[ColName_aArtikelNummer2];
                ColaBez1 = DT.Columns[ColName_aBez1];
                ColaBez2 = DT.Columns[ColName_aBez2];
                ColaNotizen = DT.Columns[ColName_aNotizen];
                ColaZeichnungsnummer = DT.Columns[ColName_aZeichnungsnummer];
                ColaVersion = DT.Columns[ColName_aVersion];
                ColfpEinzelPreis = DT.Columns[ColName_fpEinzelPreis];
                ColfpGesamtPreis = DT.Columns[ColName_fpGesamtPreis];
                ColfpRohertrag = DT.Columns[ColName_fpRohertrag];
                ColfpRabatt = DT.Columns[ColName_fpRabatt];
                ColfpMenge = DT.Columns[ColName_fpMenge];
                ColfpAbgerufeneMenge = DT.Columns[ColName_fpAbgerufeneMenge];
                ColfpInRechnung = DT.Columns[ColName_fpInRechnung];
                ColfpRetoureMenge = DT.Columns[ColName_fpRetoureMenge];
                ColfpAbschlagMenge = DT.Columns[ColName_fpAbschlagMenge];
                ColBelegPosition = DT.Columns[ColName_BelegPosition];
                ColdateLieferfrist = DT.Columns[ColName_dateLieferfrist];
                ColdateFaellig2 = DT.Columns[ColName_dateFaellig2];
                ColfpEKP = DT.Columns[ColName_fpEKP];
                ColePositionsTyp = DT.Columns[ColName_ePositionsTyp];
                ColeSerienNrVerw = DT.Columns[ColName_eSerienNrVerw];
                ColeChargenNrVerw = DT.Columns[ColName_eChargenNrVerw];
                ColaKurzText = DT.Columns[ColName_aKurzText];
                ColaLangText = DT.Columns[ColName_aLangText];
                ColxTeilsumme = DT.Columns[ColName_xTeilsumme];
                ColbLagerbebucht = DT.Columns[ColName_bLagerbebucht];
                ColLagerbelegeErzeugen = DT.Columns[ColName_LagerbelegeErzeugen];
                ColbBestandsfuehrung = DT.Columns[ColName_bBestandsfuehrung];
                ColbPositionReservieren = DT.Columns[ColName_bPositionReservieren];
                ColbSkonto = DT.Columns[ColName_bSkonto];
                ColbProvision = DT.Columns[ColName_bProvision];
                ColbDirektlieferung = DT.Columns[ColName_bDirektlieferung];
                ColVorgaengerArtikelPositionenID = DT.Columns[ColName_VorgaengerArtikelPositionenID];
                ColZugeordneterGeschaeftspartnerID = DT.Columns[ColName_ZugeordneterGeschaeftspartnerID];
                ColaBelegPositionsNummer = DT.Columns[ColName_aBelegPositionsNummer];
                ColaBelegPositionsNummerAlternativ = DT.Columns[ColName_aBelegPositionsNummerAlternativ];
                ColaKundenpositionsnummer = DT.Columns[ColName_aKundenpositionsnummer];
                ColaLieferantennummer = DT.Columns[ColName_aLieferantennummer];
                ColeAlternativPosition = DT.Columns[ColName_eAlternativPosition];
                ColdateBestLieferfrist = DT.Columns[ColName_dateBestLieferfrist];
                ColEKFaktor = DT.Columns[ColName_EKFaktor];
                ColPreisProMenge = DT.Columns[ColName_PreisProMenge];
                ColEinheit = DT.Columns[ColName_Einheit];
                ColAusgangslagerplatzID = DT.Columns[ColName_AusgangslagerplatzID];
            }
            else
            {
                // Builds the column layout the constructor expects. The column types chosen here
                // are the exact types the constructor's casts unbox.
                DT = new DataTable(BasisArtikelPositionXML.TableName);

                // ID and reference columns are int; the writer uses 0 for a missing reference
                // instead of DBNull.
                ColBestellungArtikelPositionenID = DT.Columns.Add(ColName_BestellungArtikelPositionenID, typeof(int));
                ColBestellungID = DT.Columns.Add(ColName_BestellungID, typeof(int));
                ColLieferanschriftID = DT.Columns.Add(ColName_LieferanschriftID, typeof(int));
                // Tax rate column for the Steuersatz, or the default 19 when there is no
                // Steuerschlüssel.
                ColStSchl = DT.Columns.Add(ColName_StSchl, typeof(decimal));
                ColKostenkontoID = DT.Columns.Add(ColName_KostenkontoID, typeof(int));
                ColKostenstelleID = DT.Columns.Add(ColName_KostenstelleID, typeof(int));
                ColKostentraegerID = DT.Columns.Add(ColName_KostentraegerID, typeof(int));
                ColLagerplatzID = DT.Columns.Add(ColName_LagerplatzID, typeof(int));
                ColArtikelID = DT.Columns.Add(ColName_ArtikelID, typeof(int));
                ColStuecklisteID = DT.Columns.Add(ColName_StuecklisteID, typeof(int));
                ColLieferantenArtikelstammID = DT.Columns.Add(ColName_LieferantenArtikelstammID, typeof(int));
                ColaArtikelNummer = DT.Columns.Add(ColName_aArtikelNummer, typeof(string));
                ColaArtikelNummer2 = DT.Columns.Add(ColName_aArtikelNummer2, typeof(string));
                ColaBez1 = DT.Columns.Add(ColName_aBez1, typeof(string));
                ColaBez2 = DT.Columns.Add(ColName_aBez2, typeof(string));
                ColaNotizen = DT.Columns.Add(ColName_aNotizen, typeof(string));
                ColaZeichnungsnummer = DT.Columns.Add(ColName_aZeichnungsnummer, typeof(string));
                ColaVersion = DT.Columns.Add(ColName_aVersion, typeof(string));
                ColfpEinzelPreis = DT.Columns.Add(ColName_fpEinzelPreis, typeof(decimal));
                ColfpGesamtPreis = DT.Columns.Add(ColName_fpGesamtPreis, typeof(decimal));
                ColfpRohertrag = DT.Columns.Add(ColName_fpRohertrag, typeof(decimal));
                ColfpRabatt = DT.Columns.Add(ColName_fpRabatt, typeof(decimal));
                ColfpMenge = DT.Columns.Add(ColName_fpMenge, typeof(decimal));
                ColfpAbgerufeneMenge = DT.Columns.Add(ColName_fpAbgerufeneMenge, typeof(decimal));
                ColfpInRechnung = DT.Columns.Add(ColName_fpInRechnung, typeof(decimal));
                ColfpRetoureMenge = DT.Columns.Add(ColName_fpRetoureMenge, typeof(decimal));
                ColfpAbschlagMenge = DT.Columns.Add(ColName_fpAbschlagMenge, typeof(decimal));
                ColBelegPosition = DT.Columns.Add(ColName_BelegPosition, typeof(int));
                // Dates are stored as strings made by DbTools.DateTimeToDBValue, not as DateTime
                // columns, and the constructor parses them back with Convert.ToDateTime.
                ColdateLieferfrist = DT.Columns.Add(ColName_dateLieferfrist, typeof(string));
                ColdateFaellig2 = DT.Columns.Add(ColName_dateFaellig2, typeof(string));
                ColfpEKP = DT.Columns.Add(ColName_fpEKP, typeof(decimal));
                // Enum-like values are stored as int IDs; the constructor turns them back by
                // casting or by GetByID.
                ColePositionsTyp = DT.Columns.Add(ColName_ePositionsTyp, typeof(int));
                ColeSerienNrVerw = DT.Columns.Add(ColName_eSerienNrVerw, typeof(int));
                ColeChargenNrVerw = DT.Columns.Add(ColName_eChargenNrVerw, typeof(int));
                ColaKurzText = DT.Columns.Add(ColName_aKurzText, typeof(string));
                ColaLangText = DT.Columns.Add(ColName_aLangText, typeof(string));
                ColxTeilsumme = DT.Columns.Add(ColName_xTeilsumme, typeof(int));
                // Flag columns are int and hold 1 or 0, matching the constructor's 1 == value
                // test.
                ColbLagerbebucht = DT.Columns.Add(ColName_bLagerbebucht, typeof(int));
                ColLagerbelegeErzeugen = DT.Columns.Add(ColName_LagerbelegeErzeugen, typeof(int));
                ColbBestandsfuehrung = DT.Columns.Add(ColName_bBestandsfuehrung, typeof(int));
                ColbPositionReservieren = DT.Columns.Add(ColName_bPositionReservieren, typeof(int));
                ColbSkonto = DT.Columns.Add(ColName_bSkonto, typeof(int));
                ColbProvision = DT.Columns.Add(ColName_bProvision, typeof(int));
                ColbDirektlieferung = DT.Columns.Add(ColName_bDirektlieferung, typeof(int));
                ColVorgaengerArtikelPositionenID = DT.Columns.Add(ColName_VorgaengerArtikelPositionenID, typeof(int));
                ColZugeordneterGeschaeftspartnerID = DT.Columns.Add(ColName_ZugeordneterGeschaeftspartnerID, typeof(int));
                ColaBelegPositionsNummer = DT.Columns.Add(ColName_aBelegPositionsNummer, typeof(string));
                ColaBelegPositionsNummerAlternativ = DT.Columns.Add(ColName_aBelegPositionsNummerAlternativ, typeof(string));
                ColaKundenpositionsnummer = DT.Columns.Add(ColName_aKundenpositionsnummer, typeof(string));
                ColaLieferantennummer = DT.Columns.Add(ColName_aLieferantennummer, typeof(string));
                ColeAlternativPosition = DT.Columns.Add(ColName_eAlternativPosition, typeof(int));
                ColdateBestLieferfrist = DT.Columns.Add(ColName_dateBestLieferfrist, typeof(string));
                ColEKFaktor = DT.Columns.Add(ColName_EKFaktor, typeof(decimal));
                ColPreisProMenge = DT.Columns.Add(ColName_PreisProMenge, typeof(decimal));
                ColEinheit = DT.Columns.Add(ColName_Einheit, typeof(string));
                ColAusgangslagerplatzID = DT.Columns.Add(ColName_AusgangslagerplatzID, typeof(int));

                // Added to the DataSet only after all columns exist, so the Contains check on
                // later calls finds a complete table.
                ds.Tables.Add(DT);
            }

            // NewRow gives a row with the table's columns but does not attach it; it becomes part
            // of the table only at DT.Rows.Add.
            DR = DT.NewRow();
            DR[ColBestellungArtikelPositionenID] = pos.ID;
            // pos.Beleg and, on the next line, pos.Lieferanschrift are used without a null check,
            // so a position missing either throws here before any row is added.
            DR[ColBestellungID] = pos.Beleg.ID;
            DR[ColLieferanschriftID] = pos.Lieferanschrift.ID;
            // Example: a position without a Steuerschlüssel writes 19; one whose Steuerschlüssel
            // has a Steuersatz of 7 writes 7.
            DR[ColStSchl] = pos.Steuerschlüssel == null ? 19 : pos.Steuerschlüssel.Steuersatz;
            // Optional references become 0 when null; the same pattern follows for Kostenstelle,
            // Kostenträger, ZielLager and Stückliste.
            DR[ColKostenkontoID] = pos.FiBuKonto == null ? 0 : pos.FiBuKonto.ID;
            DR[ColKostenstelleID] = pos.Kostenstelle == null ? 0 : pos.Kostenstelle.ID;
            DR[ColKostentraegerID] = pos.Kostenträger == null ? 0 : pos.Kostenträger.ID;
            DR[ColLagerplatzID] = pos.ZielLager == null ? 0 : pos.ZielLager.ID;
            DR[ColArtikelID] = pos.ArtikelID;
            DR[ColStuecklisteID] = pos.Stückliste == null ? 0 : pos.Stückliste.ID;
            // Copied as is, with no null-to-0 mapping like the optional references.
            DR[ColLieferantenArtikelstammID] = pos.LieferantenartikelID;
            // Text properties are assigned directly; a null string property leaves the cell
            // DBNull, which the constructor's string cast cannot read back.
            DR[ColaArtikelNummer] = pos.ArtikelNummer;
            DR[ColaArtikelNummer2] = pos.ArtikelNummer2;
            DR[ColaBez1] = pos.Bezeichnung1;
            DR[ColaBez2] = pos.Bezeichnung2;
            DR[ColaNotizen] = pos.Notizen;
            DR[ColaZeichnungsnummer] = pos.Zeichnungsnummer;
            DR[ColaVersion] = pos.Version;
            // Amounts are copied unchanged; nothing is recomputed from price and quantity here.
            DR[ColfpEinzelPreis] = pos.EinzelPreis;
            DR[ColfpGesamtPreis] = pos.GesamtPreis;
            DR[ColfpRohertrag] = pos.Rohertrag;
            DR[ColfpRabatt] = pos.Rabatt;
            DR[ColfpMenge] = pos.Menge;
            DR[ColfpAbgerufeneMenge] = pos.AbgerufeneMenge;
            DR[ColfpInRechnung] = pos.InRechnung;
            DR[ColfpRetoureMenge] = pos.RetoureMenge;
            DR[ColfpAbschlagMenge] = pos.AbschlagsMenge;
            // Stored so the constructor can restore the read-only BelegPosition.
            DR[ColBelegPosition] = pos.BelegPosition;
            // The null branch writes DateTime.MinValue through DateTimeToDBValue; otherwise only
            // the Date part is kept, so the time of day is dropped before conversion.
            // FälligkeitsDatum2 on the next line is handled the same way.
            DR[ColdateLieferfrist] = pos.FälligkeitsDatum == null ? DbTools.DateTimeToDBValue(DateTime.MinValue) : DbTools.DateTimeToDBValue(pos.FälligkeitsDatum.Date);
            DR[ColdateFaellig2] = pos.FälligkeitsDatum2 == null ? DbTools.DateTimeToDBValue(DateTime.MinValue) : DbTools.DateTimeToDBValue(pos.FälligkeitsDatum2.Date);
            DR[ColfpEKP] = pos.EKP;
            // Stored as the enum's int value, which the constructor casts back.
            DR[ColePositionsTyp] = (int)pos.PositionsTyp;
            // pos.SerienNrVerw and pos.ChargenNrVerw are read without a null check, so both must
            // be set.
            DR[ColeSerienNrVerw] = pos.SerienNrVerw.ID;
            DR[ColeChargenNrVerw] = pos.ChargenNrVerw.ID;
            DR[ColaKurzText] = pos.KurzText;
            DR[ColaLangText] = pos.LangText;
            // Written from TeilsummenZugehörigkeit.
            DR[ColxTeilsumme] = pos.TeilsummenZugehörigkeit;
            // Flags become 1 for true and 0 for false; the next flags follow the same rule.
            DR[ColbLagerbebucht] = pos.Lagerbebucht ? 1 : 0;
            // The two flags are folded into one int by adding constants: only EinlagerungErzeugen
            // set gives Belege.Einlagerung, only RüstscheinErzeugen set gives Belege.Rüstschein,
            // both give their sum, and neither gives 0.
            DR[ColLagerbelegeErzeugen] = (pos.EinlagerungErzeugen ? Belege.Einlagerung : 0) + (pos.RüstscheinErzeugen ? Belege.Rüstschein : 0);
            DR[ColbBestandsfuehrung] = pos.Bestandsführung ? 1 : 0;
            DR[ColbPositionReservieren] = pos.PositionReservieren ? 1 : 0;
            DR[ColbSkonto] = pos.Skontierbar ? 1 : 0;
            DR[ColbProvision] = pos.Provisionierbar ? 1 : 0;
            DR[ColbDirektlieferung] = pos.Direktlieferung ? 1 : 0;
            // 0 when the position has no predecessor, otherwise that position's ID.
            DR[ColVorgaengerArtikelPositionenID] = pos.VorgängerPosition == null ? 0 : pos.VorgängerPosition.ID;
            DR[ColZugeordneterGeschaeftspartnerID] = pos.ZugeordneterGeschäftspartner == null ? 0 : pos.ZugeordneterGeschäftspartner.ID;
            DR[ColaBelegPositionsNummer] = pos.BelegPositionsNummer;
            DR[ColaBelegPositionsNummerAlternativ] = pos.BelegPositionsNummerAlternativ;
            DR[ColaKundenpositionsnummer] = pos.KundenPositionsNummer;
            // The Lieferantennummer column receives pos.Bestellnummer.
            DR[ColaLieferantennummer] = pos.Bestellnummer;
            // Only the ID of AlternativPosition is stored, and AlternativPosition is read without
            // a null check.
            DR[ColeAlternativPosition] = pos.AlternativPosition.ID;
            // Same date handling as above: MinValue for null, else the Date part only.
            DR[ColdateBestLieferfrist] = pos.bestFälligkeitsDatum == null ? DbTools.DateTimeToDBValue(DateTime.MinValue) : DbTools.DateTimeToDBValue(pos.bestFälligkeitsDatum.Date);
            // EinheitUmrechnungsFaktorZurAnzeige goes into the EKFaktor column, and the constructor reads
            // it back into the EKFaktor field.
            DR[ColEKFaktor] = pos.EinheitUmrechnungsFaktorZurAnzeige;
            // MengeProPreis goes into the column named PreisProMenge and is read back into the
            // PreisProMenge field.
            DR[ColPreisProMenge] = pos.MengeProPreis;
            // The unit's display name is stored as a plain string.
            DR[ColEinheit] = pos.EinheitBezeichnung;
            // 0 when no Ausgangslager is set.
            DR[ColAusgangslagerplatzID] = pos.Ausgangslager == null ? 0 : pos.Ausgangslager.ID;

            // The table created above has no primary key or constraints, so writing the same
            // position twice gives two rows.
            DT.Rows.Add(DR);
        }


		/// <summary>
		/// The table name comes from the schema class and is upper-cased with the current culture;
		/// the writer uses it to find or create the table and Contains uses it to detect a table
		/// that is already there.
		/// </summary>
		public static readonly string TableName = Fenvito.Dal.Schema.Tables.Bestellungartikelpositionen.TableName.ToUpper();

		/// <summary>
		/// Most column names are the schema's column names upper-cased the same way, so a name
		/// change in the schema class changes both the written and the read column.
		/// </summary>
		public static readonly string ColName_BestellungArtikelPositionenID = Fenvito.Dal.Schema.Tables.Bestellungartikelpositionen.BestellungArtikelPositionenID.ColumnName.ToUpper();
		public static readonly string ColName_BestellungID = Fenvito.Dal.Schema.Tables.Bestellungartikelpositionen.BestellungID.ColumnName.ToUpper();
		public static readonly string ColName_LieferanschriftID = Fenvito.Dal.Schema.Tables.Bestellungartikelpositionen.LieferanschriftID.ColumnName.ToUpper();
		/// <summary>
		/// A literal name not taken from the schema class, for the tax rate that the writer adds
		/// beside the schema columns.
		/// </summary>
		public static readonly string ColName_StSchl = "_STSCHL";
		public static readonly string ColName_KostenkontoID = Fenvito.Dal.Schema.Tables.Bestellungartikelpositionen.KostenkontoID.ColumnName.ToUpper();
		public static readonly string ColName_KostenstelleID = Fenvito.Dal.Schema.Tables.Bestellungartikelpositionen.KostenstelleID.ColumnName.ToUpper();
		public static readonly string ColName_KostentraegerID = Fenvito.Dal.Schema.Tables.Bestellungartikelpositionen.KostentraegerID.ColumnName.ToUpper();
		public static readonly string ColName_LagerplatzID = Fenvito.Dal.Schema.Tables.Bestellungartikelpositionen.LagerplatzID.ColumnName.ToUpper();
		public static readonly string ColName_ArtikelID = Fenvito.Dal.Schema.Tables.Bestellungartikelpositionen.ArtikelID.ColumnName.ToUpper();
		public static readonly string ColName_StuecklisteID = Fenvito.Dal.Schema.Tables.Bestellungartikelpositionen.StuecklisteID.ColumnName.ToUpper();
		public static readonly string ColName_LieferantenArtikelstammID = Fenvito.Dal.Schema.Tables.Bestellungartikelpositionen.LieferantenArtikelstammID.ColumnName.ToUpper();
		
		public static readonly string ColName_aArtikelNummer = Fenvito.Dal.Schema.Tables.Bestellungartikelpositionen.aArtikelNummer.ColumnName.ToUpper();
		public static readonly string ColName_aArtikelNummer2 = Fenvito.Dal.Schema.Tables.Bestellungartikelpositionen.aArtikelNummer2.ColumnName.ToUpper();
		public static readonly string ColName_aBez1 = Fenvito.Dal.Schema.Tables.Bestellungartikelpositionen.aBez1.ColumnName.ToUpper();
		public static readonly string ColName_aBez2 = Fenvito.Dal.Schema.Tables.Bestellungartikelpositionen.aBez2.ColumnName.ToUpper();
		public static readonly string ColName_aNotizen = Fenvito.Dal.Schema.Tables.Bestellungartikelpositionen.aNotizen.ColumnName.ToUpper();
		public static readonly string ColName_aZeichnungsnummer = Fenvito.Dal.Schema.Tables.Bestellungartikelpositionen.aZeichnungsnummer.ColumnName.ToUpper();
		public static readonly string ColName_aVersion = Fenvito.Dal.Schema.Tables.Bestellungartikelpositionen.aVersion.ColumnName.ToUpper();
		
		public static readonly string ColName_fpEinzelPreis = Fenvito.Dal.Schema.Tables.Bestellungartikelpositionen.fpEinzelPreis.ColumnName.ToUpper();
		public static readonly string ColName_fpGesamtPreis = Fenvito.Dal.Schema.Tables.Bestellungartikelpositionen.fpGesamtPreis.ColumnName.ToUpper();
		public static readonly string ColName_fpRohertrag = Fenvito.Dal.Schema.Tables.Bestellungartikelpositionen.fpRohertrag.ColumnName.ToUpper();
		public static readonly string ColName_fpRabatt = Fenvito.Dal.Schema.Tables.Bestellungartikelpositionen.fpRabatt.ColumnName.ToUpper();
		public static readonly string ColName_fpMenge = Fenvito.Dal.Schema.Tables.Bestellungartikelpositionen.fpMenge.ColumnName.ToUpper();
		public static readonly string ColName_fpAbgerufeneMenge = Fenvito.Dal.Schema.Tables.Bestellungartikelpositionen.fpAbgerufeneMenge.ColumnName.ToUpper();
		public static readonly string ColName_fpInRechnung = Fenvito.Dal.Schema.Tables.Bestellungartikelpositionen.fpInRechnung.ColumnName.ToUpper();
		public static readonly string ColName_fpRetoureMenge = Fenvito.Dal.Schema.Tables.Bestellungartikelpositionen.fpRetoureMenge.ColumnName.ToUpper();
		public static readonly string ColName_fpAbschlagMenge = Fenvito.Dal.Schema.Tables.Bestellungartikelpositionen.fpAbschlagMenge.ColumnName.ToUpper();
		public static readonly string ColName_BelegPosition = Fenvito.Dal.Schema.Tables.Bestellungartikelpositionen.BelegPosition.ColumnName.ToUpper();
		/// <summary>
		/// Used for the column that holds pos.FälligkeitsDatum as a string.
		/// </summary>
		public static readonly string ColName_dateLieferfrist = Fenvito.Dal.Schema.Tables.Bestellungartikelpositionen.dateLieferfrist.ColumnName.ToUpper();
		public static readonly string ColName_dateFaellig2 = Fenvito.Dal.Schema.Tables.Bestellungartikelpositionen.dateFaellig2.ColumnName.ToUpper();
		public static readonly string ColName_fpEKP = Fenvito.Dal.Schema.Tables.Bestellungartikelpositionen.fpEKP.ColumnName.ToUpper();
		
		public static readonly string ColName_ePositionsTyp = Fenvito.Dal.Schema.Tables.Bestellungartikelpositionen.ePositionsTyp.ColumnName.ToUpper();
		public static readonly string ColName_eSerienNrVerw = Fenvito.Dal.Schema.Tables.Bestellungartikelpositionen.eSerienNrVerw.ColumnName.ToUpper();
		public static readonly string ColName_eChargenNrVerw = Fenvito.Dal.Schema.Tables.Bestellungartikelpositionen.eChargenNrVerw.ColumnName.ToUpper();
		public static readonly string ColName_aKurzText = Fenvito.Dal.Schema.Tables.Bestellungartikelpositionen.aKurzText.ColumnName.ToUpper();
		public static readonly string ColName_aLangText = Fenvito.Dal.Schema.Tables.Bestellungartikelpositionen.aLangText.ColumnName.ToUpper();
		public static readonly string ColName_xTeilsumme = Fenvito.Dal.Schema.Tables.Bestellungartikelpositionen.xTeilsumme.ColumnName.ToUpper();
		public static readonly string ColName_bLagerbebucht = Fenvito.Dal.Schema.Tables.Bestellungartikelpositionen.bLagerbebucht.ColumnName.ToUpper();
		public static readonly string ColName_LagerbelegeErzeugen = Fenvito.Dal.Schema.Tables.Bestellungartikelpositionen.LagerbelegeErzeugen.ColumnName.ToUpper();
		public static readonly string ColName_bBestandsfuehrung = Fenvito.Dal.Schema.Tables.Bestellungartikelpositionen.bBestandsfuehrung.ColumnName.ToUpper();
		public static readonly string ColName_bPositionReservieren = Fenvito.Dal.Schema.Tables.Bestellungartikelpositionen.bPositionReservieren.ColumnName.ToUpper();
		public static readonly string ColName_bSkonto = Fenvito.Dal.Schema.Tables.Bestellungartikelpositionen.bSkonto.ColumnName.ToUpper();
		public static readonly string ColName_bProvision = Fenvito.Dal.Schema.Tables.Bestellungartikelpositionen.bProvision.ColumnName.ToUpper();
		public static readonly string ColName_bDirektlieferung = Fenvito.Dal.Schema.Tables.Bestellungartikelpositionen.bDirektlieferung.ColumnName.ToUpper();
		public static readonly string ColName_VorgaengerArtikelPositionenID = Fenvito.Dal.Schema.Tables.Bestellungartikelpositionen.VorgaengerArtikelPositionenID.ColumnName.ToUpper();
		public static readonly string ColName_ZugeordneterGeschaeftspartnerID = Fenvito.Dal.Schema.Tables.Bestellungartikelpositionen.ZugeordneterGeschaeftspartnerID.ColumnName.ToUpper();

		public static readonly string ColName_aBelegPositionsNummer = Fenvito.Dal.Schema.Tables.Bestellungartikelpositionen.aBelegPositionsNummer.ColumnName.ToUpper();
		public static readonly string ColName_aBelegPositionsNummerAlternativ = Fenvito.Dal.Schema.Tables.Bestellungartikelpositionen.aBelegPositionsNummerAlternativ.ColumnName.ToUpper();
		public static readonly string ColName_aKundenpositionsnummer = Fenvito.Dal.Schema.Tables.Bestellungartikelpositionen.aKundenpositionsnummer.ColumnName.ToUpper();
		/// <summary>
		/// Used for the column that holds pos.Bestellnummer.
		/// </summary>
		public static readonly string ColName_aLieferantennummer = Fenvito.Dal.Schema.Tables.Bestellungartikelpositionen.aLieferantennummer.ColumnName.ToUpper();
		
		public static readonly string ColName_eAlternativPosition = Fenvito.Dal.Schema.Tables.Bestellungartikelpositionen.eAlternativPosition.ColumnName.ToUpper();

		public static readonly string ColName_dateBestLieferfrist = Fenvito.Dal.Schema.Tables.Bestellungartikelpositionen.dateBestLieferfrist.ColumnName.ToUpper();
		/// <summary>
		/// A literal name not taken from the schema class, like "_STSCHL"; the next two also carry
		/// values that have no schema column here.
		/// </summary>
		public static readonly string ColName_EKFaktor = "_EKFAKTOR";
		public static readonly string ColName_PreisProMenge = "_PREISPROMENGE";
		public static readonly string ColName_Einheit = "_EINHEIT";
        /// <summary>
        /// Upper-cased schema name of the column for the Ausgangslager ID.
        /// </summary>
        public static readonly string ColName_AusgangslagerplatzID = Fenvito.Dal.Schema.Tables.Bestellungartikelpositionen.AusgangslagerplatzID.ColumnName.ToUpper();
	}
}
