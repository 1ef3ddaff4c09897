/*
 * Holds the per-unit cost figures of one article variant for one fpMengeAb quantity value,
 * together with the costing link and transfer date, and moves them to and from the
 * fertigungskosten table. Load reads all rows of a variant through the private reader constructor,
 * Save writes a list back either by replacing or by adding, and CheckVorhanden only tests whether
 * any row exists. Every query runs on User.Current.Datenbankverbindung, so a user connection must
 * be open before any static member is called. Selbstkostenpreis is the only derived value and also
 * depends on the current LagerEinrichtung.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections.Generic;
using System.Text;
using DatabaseLibrary;
using System.Data;
using ArtikelModul;
using WindowsControlLibrary.Benutzerverwaltung;
using System.Globalization;
using LagerModul;
using WindowsControlLibrary;

namespace ArtikelModul
{
    public class Fertigungskosten
    {
        decimal mengeAb;
        decimal kostenHerstellungStück;
        decimal kostenMaterialStück;
        decimal kostenLohnStück;
        decimal kostenMaschineStück;
        decimal kostenFremdLeistungStück;
        /// <summary>
        /// Zero means no costing is linked; Save then leaves kalkulationsid out of the insert.
        /// </summary>
        int kalkulationID=0;
        int variantenID = 0;
        /// <summary>
        /// Stays DateTime.MinValue unless a loaded row carries a date; nothing in this class sets
        /// it otherwise, so objects from the public constructor are saved with MinValue.
        /// </summary>
        DateTime überführt = DateTime.MinValue;
        string kalkBezeichnung = "";
        /// <summary>
        /// Used by Load for each row. The cost columns and VariantenID are read without a null
        /// check, while the date, label and costing id keep their defaults when NULL.
        /// </summary>
        Fertigungskosten(IDataReaderEx rd)
        {
            MengeAb = rd.GetDecimal("fpMengeAb");
            KostenHerstellungStück=rd.GetDecimal("fpKostenHerstellungSt");
            KostenMaterialStück=rd.GetDecimal("fpKostenMaterialSt");
            KostenLohnStück = rd.GetDecimal("fpKostenLohnSt");
            KostenMaschineStück = rd.GetDecimal("fpKostenMaschineSt");
            KostenFremdLeistungStück = rd.GetDecimal("fpKostenFLSt");
            variantenID = rd.GetInt32("VariantenID");
            if (!rd.IsDBNull("dateUeberfuehrt"))
            {
                überführt = rd.GetDateTime("dateUeberfuehrt");
            }
            if (!rd.IsDBNull("aBezeichnung"))
            {
                kalkBezeichnung = rd.GetString("aBezeichnung");
            }
            if (!rd.IsDBNull("kalkulationsid"))
            {
                kalkulationID = rd.GetInt32("kalkulationsid");
            }
        }
        /// <summary>
        /// Because of LIMIT 1, the reader returns at most one row, so a single successful Read is
        /// enough to answer true.
        /// </summary>
        public static bool CheckVorhanden(int variantenID)
        {
            string sql = "SELECT fpMengeAb FROM fertigungskosten WHERE VariantenID= " + variantenID + " LIMIT 1";
            using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(sql))
            {
                if (rd.Read())
                {
                    return true;
                }
            }
            return false;

        }
        /// <summary>
        /// Builds an unsaved entry. KalkBezeichnung stays empty and Überführt stays MinValue,
        /// because only the reader constructor fills them.
        /// </summary>
        public Fertigungskosten(decimal mengeab,decimal hersteller,decimal material,decimal lohn,decimal maschine,decimal fremd,int variantenID,int kalkID)
        {
            this.MengeAb = mengeab;
            this.KostenHerstellungStück = hersteller;
            this.KostenMaterialStück = material;
            this.KostenLohnStück = lohn;
            this.KostenMaschineStück = maschine;
            this.KostenFremdLeistungStück = fremd;
            this.variantenID = variantenID;
            this.kalkulationID = kalkID;
        }
        public static Fertigungskosten[] Load(int variantenid)
        {
            List<Fertigungskosten> liste = new List<Fertigungskosten>();
            // The LEFT JOIN keeps cost rows that have no matching kalkulation, and their label
            // becomes empty. Rows come newest transfer date first, then by rising quantity, so
            // rows with quantities 10 and 1 sharing a date are returned as 1, 10.
            string sql = "SELECT f.*,k.abezeichnung FROM fertigungskosten f LEFT JOIN kalkulation k ON k.kalkulationsid=f.kalkulationsid WHERE VariantenID= " + variantenid + " ORDER BY f.dateUeberfuehrt DESC,f.fpMengeAb ASC";
            using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(sql))

            {
                while (rd.Read())
                {
                    Fertigungskosten fertigungskosten = new Fertigungskosten(rd);
                    liste.Add(fertigungskosten);
                }
            }
            return liste.ToArray();
        }
        /// <summary>
        /// The variantenID argument only controls the deletes. Each inserted row takes its
        /// VariantenID from the entry itself, so entries of another variant are written under their
        /// own id.
        /// </summary>
        public static void Save(List<Fertigungskosten> liste,int variantenID,EnumSpeichertyp speichertyp)
        {
            //Altdaten löschen
            if (speichertyp == EnumSpeichertyp.Überschreiben)
            {
                // In overwrite mode, every stored row of the variant is removed before any entry
                // is inserted, so the list becomes the complete new set.
                User.Current.Datenbankverbindung.nonquery("DELETE FROM fertigungskosten WHERE VariantenID=" + variantenID);
            }
            foreach (Fertigungskosten kosten in liste)
            {
                List<Parameter> pl = new List<Parameter>();
                pl.Add(new Parameter("fpMengeAb", kosten.mengeAb));
                pl.Add(new Parameter("VariantenID", kosten.variantenID));
                pl.Add(new Parameter("fpKostenHerstellungSt", kosten.kostenHerstellungStück));
                pl.Add(new Parameter("fpKostenMaterialSt", kosten.kostenMaterialStück));
                pl.Add(new Parameter("fpKostenLohnSt", kosten.kostenLohnStück));
                pl.Add(new Parameter("fpKostenMaschineSt", kosten.kostenMaschineStück));
                pl.Add(new Parameter("fpKostenFLSt", kosten.kostenFremdLeistungStück));
                pl.Add(new Parameter("dateUeberfuehrt", kosten.überführt));
                // Leaves the column out of the insert for entries without a costing, rather than
                // storing 0.
                if (kosten.kalkulationID > 0)
                {
                    pl.Add(new Parameter("kalkulationsid", kosten.kalkulationID));
                }
                if (speichertyp == EnumSpeichertyp.Überschreiben)
                {
                    // Also removes any stored row with the same variant and quantity. The quantity
                    // is formatted with the invariant culture, so 2.5 is written as '2.5' even
                    // where the local culture would use a decimal comma.
                    Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("DELETE FROM fertigungskosten WHERE VariantenID=" + variantenID + " AND fpMengeAb='" + kosten.mengeAb.ToString(CultureInfo.InvariantCulture) + "'");
                }
                Benutzerverwaltung.User.Current.Datenbankverbindung.InsertValues_ID("fertigungskosten", pl.ToArray());
            }
        }
        public decimal MengeAb
        {
            get
            {
                return mengeAb;
            }
            set
            {
                mengeAb = value;
            }
        }
        /// <summary>
        /// Computed on every read from the manufacturing cost per piece and the current
        /// GemeinkostenZuschlag, so a changed LagerEinrichtung alters the result without reloading
        /// this object.
        /// </summary>
        public decimal Selbstkostenpreis
        {
            get
            {
                return FMath.ProzentAufschlagen(KostenHerstellungStück, LagerEinrichtung.GetEinrichtung().GemeinkostenZuschlag);
            }
        }
        public decimal KostenHerstellungStück
        {
            get
            {
                return kostenHerstellungStück;
            }
            set
            {
                kostenHerstellungStück = value;
            }
        }
        public decimal KostenMaterialStück
        {
            get
            {
                return kostenMaterialStück;
            }
            set
            {
                kostenMaterialStück = value;
            }
        }
        public decimal KostenLohnStück
        {
            get
            {
                return kostenLohnStück;
            }
            set
            {
                kostenLohnStück = value;
            }
        }
        public decimal KostenMaschineStück
        {
            get
            {
                return kostenMaschineStück;
            }
            set
            {
                kostenMaschineStück = value;
            }
        }
        public decimal KostenFremdLeistungStück
        {
            get
            {
                return kostenFremdLeistungStück;
            }
            set
            {
                kostenFremdLeistungStück = value;
            }
        }
        /// <summary>
        /// Read-only. The value comes only from the joined kalkulation row during Load.
        /// </summary>
        public string KalkBezeichnung
        {
            get
            {
                return kalkBezeichnung;
            }
        }
        public DateTime Überführt
        {
            get
            {
                return überführt;
            }
        }
    }
}
