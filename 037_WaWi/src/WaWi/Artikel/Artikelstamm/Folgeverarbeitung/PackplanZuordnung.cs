/*
 * Links an article variant to a packing plan with a fill quantity and keeps that link as a row of
 * vdapackplanzuordnung. Every Load overload goes through one query that joins varianten for
 * article number and description; Save deletes the row for the same variant and plan and inserts
 * it anew. The Packplan property caches the plan object and reloads it whenever PackplanID no
 * longer matches, and Gesamtmenge multiplies the fill quantity through the plan's positions.
 */
using DatabaseLibrary;
using WaWi.Pakete;
using System.Collections.Generic;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WaWi.Artikel.Artikelstamm.Folgeverarbeitung
{
    public class PackplanZuordnung : FolgeverarbeitungsObjekt
    {
        public int VariantenID;
        public int PackplanID;
        public string ArtikelBezeichnung = "";
        public string ArtikelNummer = "";
        private decimal menge = 1;
        private WaWi.Pakete.Packplan packplan = null;

        /// <summary>
        /// Used only by Load, which fills the fields from the reader; the base gets null as
        /// article.
        /// </summary>
        private PackplanZuordnung() : base(null, FolgeverarbeitungsTyp.Packplan) { }

        public PackplanZuordnung(Artikel artikel) : base(artikel, FolgeverarbeitungsTyp.Packplan)
        {
            VariantenID     = artikel.ID;
            ArtikelNummer   = artikel.Artikelnummer;
            ArtikelBezeichnung = artikel.Bezeichnung;
        }

        public decimal Menge
        {
            get => menge;
            // Zero or negative values become 1, e.g. 0 or -2 give 1.
            set => menge = (value <= 0) ? 1.0m : value;
        }

        /// <summary>
        /// Starts from menge and multiplies by the quantity of each position that isn't a packing
        /// aid, e.g. menge 2 with positions 10 and 4 plus one aid gives 80; Packplan must resolve
        /// to a plan.
        /// </summary>
        public decimal Gesamtmenge
        {
            get
            {
                decimal tmp = this.menge;
                foreach (PackplanPosition ppp in this.Packplan.Positionen)
                {
                    if (ppp.IstPackhilfsmittel) continue;
                    tmp *= ppp.Menge;
                }
                return tmp;
            }
        }

        /// <summary>
        /// Within this class parentArtikel is set only by Load(Artikel).
        /// </summary>
        public Artikel Artikel { get => this.parentArtikel; }

        #region Datenbankmethoden

        /// <summary>
        /// Delete plus insert keyed by VariantenID and PackplanID, so saving twice still leaves one
        /// row; menge is formatted with the invariant culture, so the decimal separator is a dot,
        /// e.g. 1.5.
        /// </summary>
        public override void Save()
        {
            Delete();
            User.Current.Datenbankverbindung.nonquery("INSERT INTO vdapackplanzuordnung " +
                    "(VariantenID,VdaPackplanID,fpMenge) VALUES (" + VariantenID + "," + PackplanID
                    + "," + DbTools.ValueToDBValue(menge.ToString(System.Globalization.CultureInfo.InvariantCulture)) + ")");
        }

        public override void Delete()
        {
            User.Current.Datenbankverbindung.nonquery("DELETE FROM vdapackplanzuordnung WHERE VariantenID=" + VariantenID + " AND VdaPackplanID=" + PackplanID);
        }

        public static PackplanZuordnung Load(int variantenID, int packplanID)
        {
            List<PackplanZuordnung> ret = Load("p.VdaPackplanID=" + packplanID + " AND p.VariantenID=" + variantenID);
            // First match, or null when no row exists.
            return (ret.Count > 0) ? ret[0] : null;
        }

        public static List<PackplanZuordnung> Load(Artikel artikel)
        {
            List<PackplanZuordnung> ret = Load("p.VariantenID=" + artikel.ID);
            foreach (PackplanZuordnung ppz in ret)
            {
                ppz.parentArtikel = artikel;
            }
            return ret;
        }

        public static List<PackplanZuordnung> Load(WaWi.Pakete.Packplan packplan)
        {
            return Load("p.VdaPackplanID=" + packplan.ID.ToString());
        }

        /// <summary>
        /// where is placed into the SQL text as is, so callers write conditions on the alias p.
        /// </summary>
        private static List<PackplanZuordnung> Load(string where)
        {
            var PPZs = new List<PackplanZuordnung>();
            using (IDataReaderEx RD = User.Current.Datenbankverbindung.getResultReaderEx(
                                    "SELECT p.*,v.aArtikelNummer,v.aBez" +
                                         " FROM vdapackplanzuordnung p" +
                                         " JOIN varianten v ON v.VariantenID=p.VariantenID" +
                                         " WHERE " + where))
            {
                while (RD.Read())
                {
                    PackplanZuordnung ppz = new PackplanZuordnung();
                    ppz.ArtikelBezeichnung = RD.GetString("aBez");
                    ppz.ArtikelNummer      = RD.GetString("aArtikelNummer");
                    // Goes through the Menge setter, so a stored value of 0 or less loads as 1.
                    ppz.Menge              = RD.GetDecimal("fpMenge");
                    ppz.VariantenID        = RD.GetInt32("VariantenID");
                    ppz.PackplanID         = RD.GetInt32("VdaPackplanID");

                    PPZs.Add(ppz);
                }
            }
            return PPZs;
        }

        #endregion

        #region Properties

        public WaWi.Pakete.Packplan Packplan
        {
            get
            {
                // Reloads when nothing is cached but an ID is set, or when the cached plan's ID
                // differs, e.g. after PackplanID was changed directly from 5 to 7.
                if (packplan == null && PackplanID > 0 || packplan != null && packplan.ID != PackplanID)
                    packplan = new WaWi.Pakete.Packplan(PackplanID);
                return packplan;
            }
            set
            {
                packplan = value;
                // Keeps PackplanID in step with the object; null gives 0.
                PackplanID = (packplan == null) ? 0 : packplan.ID;
            }
        }

        /// <summary>
        /// Calls the getter first so the cached field is current, then reads Nummer and Bezeichnung
        /// from that field.
        /// </summary>
        public override string Beschreibung => (Packplan != null)
                                        ? packplan.Nummer + " - " + packplan.Bezeichnung
                                        : "";

        #endregion
    }
}
