/*
 * Models a follow-up article rule attached to a parent article, and links such rules to positions
 * on documents. A Folgeartikel is either built empty for a parent or filled from one reader row,
 * then written to the folgeartikel table by insert, update or delete on the current user's
 * connection. In the eVorschlagen column, the application mode is the remainder modulo 4, and the
 * values 4, 8 and 16 are flags for KBS, LBS and an inclusive threshold. The sign of fpSchwelle
 * gives the threshold direction. FolgeartikelBelegzuordnung reads the assignment table joined with
 * folgeartikel for one position and matches each row to a position of the same document by ID.
 */
using System;
using System.Collections.Generic;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using FiBuModul.Base;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using BelegeModul;
using System.Windows.Forms;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace ArtikelModul.Folgeverarbeitung
{
	/// <summary>
	/// Direction of the threshold comparison; it is stored as the sign of fpSchwelle (negative
	/// means Größer or GrößerGleich) plus flag 16 for the inclusive variants.
	/// </summary>
	public enum SchwellenTyp
	{
		Kleiner,
		KleinerGleich,
		Größer,
		GrößerGleich
	}

    public class Folgeartikel : FolgeverarbeitungsObjekt
    {
        private bool mengeFixiert = false;
        private bool lbs = false, kbs = false;
        private decimal schwellenwert = 0;
        private SchwellenTyp schwellentyp = SchwellenTyp.Kleiner;
        private bool skontierbar = false;
        private bool listenpreis = true;
        private decimal einzelpreis = 0;
        private WaWiBereich gültigkeitsBereich = WaWiBereich.EinkaufUndVerkauf;
        private decimal menge = 1;

        public override string Beschreibung
        {
            get
            {
                // Reading this property goes through FolgeArtikel, so it may load the article from
                // the database on first use.
                return Menge + " mal " + FolgeArtikel.Bezeichnung;
            }
        }

        public bool MengeFixiert
        {
            get { return mengeFixiert; }
            set { mengeFixiert = value; }
        }

        public bool Listenpreis
        {
            get { return listenpreis; }
            set { listenpreis = value; }
        }

        public bool KBS
        {
            get { return kbs; }
            set { kbs = value; }
        }

        public bool LBS
        {
            get { return lbs; }
            set { lbs = value; }
        }

        public WaWiBereich GültigkeitsBereich
        {
            get { return gültigkeitsBereich; }
            set { gültigkeitsBereich = value; }
        }

        public decimal Menge
        {
            get { return menge; }
            set { menge = value; }
        }

        public decimal Schwellenwert
        {
            get { return schwellenwert; }
            // Only the magnitude is kept and direction lives in Schwellentyp, so setting -5 stores
            // 5.
            set { schwellenwert = Math.Abs(value); }
        }

        public SchwellenTyp Schwellentyp
        {
            get { return schwellentyp; }
            set { schwellentyp = value; }
        }

        public bool Skontierbar
        {
            get { return skontierbar; }
            set { skontierbar = value; }
        }

        public decimal Einzelpreis
        {
            get { return einzelpreis; }
            set { einzelpreis = value; }
        }

		/// <summary>
		/// Loading takes eVorschlagen modulo 4 for this value and Save adds it unchanged to the
		/// flag values, so only modes 0 to 3 read back as written.
		/// </summary>
		private FolgeartikelAnwendung fbaa;

		public FolgeartikelAnwendung FolgeartikelAnwendung
		{
			get { return fbaa; }
			set { fbaa = value; }
		}

        private int folgeArtikelID;
        private Artikel folgeArtikel;
        public Artikel FolgeArtikel
        {
            get
            {
                // Lazy load: a valid stored ID with no cached object triggers Artikel.Load once;
                // otherwise the cached object, possibly null, is returned.
                if (DatensatzToolkit.IsValidID(folgeArtikelID) && folgeArtikel == null)
                {
                    folgeArtikel = Artikel.Load(folgeArtikelID);
                }
                return folgeArtikel;
            }
            set
            {
                // Object and ID are set together so the getter never reloads a different article
                // than the one assigned.
                folgeArtikel = value;
                folgeArtikelID = DatensatzToolkit.GetNullSafeID(value);
            }
        }

        public Folgeartikel(Artikel artikel)
            : base(artikel, FolgeverarbeitungsTyp.FolgeArtikel)
        {
        }

        public Folgeartikel(Artikel artikel,IDataReaderEx rd)
            : base(artikel, FolgeverarbeitungsTyp.FolgeArtikel, rd.GetInt32("folgeartikel"))
        {
            int ewa = rd.GetInt16("eVorschlagen");
            Listenpreis = rd.GetBoolean("bListenpreis");
            Skontierbar = rd.GetBoolean("bSkontierbar");
            MengeFixiert = rd.GetBoolean("bMengeFixiert");

            GültigkeitsBereich = WaWiBereich.GetByID(rd.GetInt32("eWaWiBereich"));
            try
            {
                fbaa = (FolgeartikelAnwendung)(ewa % 4);
            }
            catch
            {
            }
            // Decodes the flag values; for example eVorschlagen 22 (16+4+2) gives mode 2, kbs
            // true, lbs false and an inclusive threshold.
            kbs = ((ewa & 4) == 4);
            lbs = ((ewa & 8) == 8);
            schwellenwert = rd.GetDecimal("fpschwelle");

            // A negative stored threshold means a greater-than rule. For example, -10 with flag 16
            // becomes 10 with GrößerGleich, while 10 without flag 16 stays 10 with Kleiner.
            if (schwellenwert < 0)
            {
                schwellenwert = 0 - schwellenwert;
                schwellentyp = ((ewa & 16) == 16 ? SchwellenTyp.GrößerGleich : SchwellenTyp.Größer);
            }
            else
            {
                schwellentyp = ((ewa & 16) == 16 ? SchwellenTyp.KleinerGleich : SchwellenTyp.Kleiner);
            }

            Menge = rd.GetDecimal("fpMenge");
            Einzelpreis = rd.GetDecimal("fpEinzelpreis");

            // Only the ID is kept here; the article object is loaded the first time FolgeArtikel
            // is read.
            folgeArtikelID = rd.GetInt32("FolgeArtikelID");
        }

        public override void Save()
        {
            // A rule cannot be stored without its parent, because the ArtikelID column is taken
            // from it.
            if (ParentArtikel == null)
                throw new ZephirIllegalOperationException();

            // Inverse of the reader constructor. For example, Größer with threshold 10 gives fs
            // false and fsb -10, and KleinerGleich with 10 gives fs true and fsb 10.
            bool fs = (Schwellentyp == SchwellenTyp.GrößerGleich || Schwellentyp == SchwellenTyp.KleinerGleich);
            decimal fsb = ((Schwellentyp == SchwellenTyp.GrößerGleich || Schwellentyp == SchwellenTyp.Größer ? 0 - Math.Abs(Schwellenwert) : Math.Abs(Schwellenwert)));

            Parameter[] param = new Parameter[] {
                new Parameter("eTyp", FolgeverarbeitungsTyp.FolgeArtikel.ID),
                new Parameter("bListenpreis", Listenpreis),
                new Parameter("bMengeFixiert", MengeFixiert),
                new Parameter("bSkontierbar", Skontierbar),
                new Parameter("eWaWiBereich", GültigkeitsBereich),
                new Parameter("fpEinzelpreis", Einzelpreis),
                new Parameter("eVorschlagen", (short)FolgeartikelAnwendung + (short)(KBS ? 4 : 0) + (short)(LBS ? 8 : 0) + (short)(fs ? 16 : 0)),
                new Parameter("fpMenge", Menge),
                new Parameter("FolgeArtikelID", FolgeArtikel),
                new Parameter("ArtikelID", ParentArtikel),
                new Parameter("fpSchwelle", fsb)
            };

            // A new record takes the ID returned by the insert, so a second Save on the same
            // object updates that row instead of inserting again.
            if (IsNew)
            {
                this.id = User.Current.Datenbankverbindung.InsertValues_ID("folgeartikel", param);
            }
            else
            {
                User.Current.Datenbankverbindung.UpdateValues("folgeartikel", "FolgeArtikel=" + id, param);
            }
        }

        public override void Delete()
        {
            // Removes the row by the primary key held in id.
            User.Current.Datenbankverbindung.DeleteRow("folgeartikel", "FolgeArtikel=" + id);
        }
    }

    /// <summary>
    /// Read-only snapshot of one follow-up article position on a document; the private constructor
    /// means instances come only from GetFolgeartikelPositionen.
    /// </summary>
    public class FolgeartikelBelegzuordnung
    {
        int artikelID;
        int belegpositionID;
        BasisArtikelPosition belegposition;
        bool fix;
        bool listenpreis;
        decimal menge;

        public BasisArtikelPosition Belegposition
        {
            get { return belegposition; }
        }

        public int ArtikelID
        {
            get { return artikelID; }
        }


        public decimal Menge
        {
            get { return menge; }
        }

        public bool Fix
        {
            get { return fix; }
        }

        public bool Listenpreis
        {
            get { return listenpreis; }
        }

        private FolgeartikelBelegzuordnung()
        {
        }

        /// <summary>
        /// First collects the assignment rows for this position, keyed by FolgeartikelPosID and
        /// optionally limited to eParam=1. It then walks the document's positions in their own
        /// order and keeps the article positions whose ID matches. The result follows the
        /// document's position order, not the query's ORDER BY, and rows whose position is not on
        /// the document are dropped.
        /// </summary>
        public static List<FolgeartikelBelegzuordnung> GetFolgeartikelPositionen(BasisArtikelPosition basisartikelposition,bool nurAktive)
        {
            SortedList<int, FolgeartikelBelegzuordnung> temp = new SortedList<int, FolgeartikelBelegzuordnung>();
            List<FolgeartikelBelegzuordnung> result = new List<FolgeartikelBelegzuordnung>();

            FolgeartikelBelegzuordnung fbz;
            using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx("SELECT DISTINCT z.FolgeartikelPosID,f.Folgeartikel,f.FolgeartikelID,f.fpMenge,f.bMengeFixiert,f.bListenpreis FROM folgeartikelbelegzuordnung z JOIN folgeartikel f ON f.Folgeartikel=z.FolgeartikelID WHERE z.BestellposID=" + basisartikelposition.ID + (nurAktive ? " AND z.eParam=1" : "") + " ORDER BY f.folgeartikel"))
            {
                while (rd.Read())
                {
                    fbz = new FolgeartikelBelegzuordnung();

                    fbz.belegpositionID = rd.GetInt32("FolgeartikelposID");
                    fbz.artikelID = rd.GetInt32("FolgeartikelID");
                    fbz.menge = rd.GetDecimal("fpMenge");
                    // Fix is true only when the column value is exactly 1.
                    fbz.fix = rd.GetInt16("bMengeFixiert") == 1;
                    fbz.listenpreis = rd.GetBoolean("bListenpreis");

                    // A second row with the same FolgeartikelPosID makes SortedList.Add throw
                    // ArgumentException; DISTINCT only removes rows identical in every selected
                    // column.
                    temp.Add(rd.GetInt32("FolgeartikelPosID"), fbz);
                }
            }

            foreach (IPosition ip in basisartikelposition.Beleg.Positionen)
            {
                if ((ip is BasisArtikelPosition) && temp.TryGetValue(ip.ID, out fbz))
                {
                    fbz.belegposition = ip as BasisArtikelPosition;
                    result.Add(fbz);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the FolgeartikelID from the first row read for this position, or 0 when there is
        /// none. The query has no ORDER BY, so with several rows the chosen one is not fixed.
        /// </summary>
        public static int LoadVariantenIDinFolgeArtikel(BasisArtikelPosition pos)
        {
            using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx("SELECT DISTINCT f.FolgeartikelID FROM folgeartikelbelegzuordnung z JOIN folgeartikel f ON f.Folgeartikel=z.FolgeartikelID WHERE z.BestellposID=" + pos.ID))
            {
                if (rd.Read())
                {
                    return rd.GetInt32("FolgeartikelID");
                }
            }

            return 0;
        }
    }
}
