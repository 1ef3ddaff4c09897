/*
 * Holds the per-piece manufacturing costs of one variant from a given quantity on, read from and
 * written to the fertigungskosten table. Load builds one object per row through the private reader
 * constructor, joined with kalkulation for its name; the public constructor serves objects built
 * in code. Save writes a list back, either clearing the variant first or replacing rows with a
 * matching quantity, depending on the save type. CheckVorhanden only tests whether any row exists.
 * Selbstkostenpreis is derived on each read from the factored production cost and the overhead
 * surcharge of the storage setup.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Mandanten;
using System.Timers;
using WaWi.Artikel.Lagerverwaltung;

namespace WaWi.Artikel.Artikelstamm
{
    public class Fertigungskosten
    {
        private decimal faktor;
        private decimal kostenFremdLeistungStück;
        private decimal kostenHerstellungStück;
        private decimal kostenLohnStück;
        private decimal kostenMaschineStück;
        private decimal kostenMaterialStück;
        private decimal mengeAb;
        int kalkulationID;
        int variantenID;

        /// <summary>
        /// Stays DateTime.MinValue when the column is null or the object was built in code, and
        /// Save writes that value as is.
        /// </summary>
        DateTime überführt = DateTime.MinValue;
        /// <summary>
        /// Stays empty when no kalkulation row matches the left join.
        /// </summary>
        string kalkBezeichnung = "";
        /// <summary>
        /// Reads one joined row. Nullable columns leave their field defaults, so a missing
        /// KalkulationsID keeps kalkulationID at 0.
        /// </summary>
        private Fertigungskosten(IDataReaderEx RD)
        {
            MengeAb = RD.GetDecimal("fpMengeAb");
            KostenFremdLeistungStück = RD.GetDecimal("fpKostenFLSt");
            KostenHerstellungStück = RD.GetDecimal("fpKostenHerstellungSt");
            KostenMaschineStück = RD.GetDecimal("fpKostenMaschineSt");
            KostenMaterialStück = RD.GetDecimal("fpKostenMaterialSt");
            KostenLohnStück = RD.GetDecimal("fpKostenLohnSt");
            variantenID = RD.GetInt32("VariantenID");

            faktor = RD.GetNullsafeDecimal("fpFaktor");

			if (!RD.IsDBNull("dateUeberfuehrt"))

				überführt = RD.GetDateTime("dateUeberfuehrt");
            if (!RD.IsDBNull("aBezeichnung"))
                kalkBezeichnung = RD.GetString("aBezeichnung");

			if (!RD.IsDBNull("KalkulationsID"))
                kalkulationID = RD.GetInt32("KalkulationsID");
        }

        /// <summary>
        /// KalkID 0 means no calculation link, since Save writes the id only when it is above 0.
        /// </summary>
        public Fertigungskosten(decimal Mengeab, decimal Faktor, decimal Hersteller, decimal Material, decimal Lohn, decimal Maschine, decimal Fremd,int VariantenID,int KalkID)
        {
            MengeAb = Mengeab;
            faktor = Faktor;
            KostenHerstellungStück = Hersteller;
            KostenMaterialStück = Material;
            KostenLohnStück = Lohn;
            KostenMaschineStück = Maschine;
            KostenFremdLeistungStück = Fremd;
            variantenID = VariantenID;
            kalkulationID = KalkID;
        }

        public DateTime Überführt
        {
            get { return überführt; }
        }
        public decimal Faktor
        {
            get { return faktor; }
            set { faktor = value; }
        }
        public decimal MengeAb
        {
            get { return mengeAb; }
            set { mengeAb = value; }
        }
        public decimal Selbstkostenpreis
        {
            // Computed on every read, so a change to the surcharge in the storage setup shows up
            // at once.
            get { return FMath.ProzentAufschlagen(KostenHerstellungStückMitFaktor, LagerEinrichtung.GetEinrichtung().GemeinkostenZuschlag); }
        }

        public decimal KostenFremdLeistungStück
        {
            get { return kostenFremdLeistungStück; }
            set { kostenFremdLeistungStück = value; }
        }
        public decimal KostenHerstellungStück
        {
            get { return kostenHerstellungStück; }
            set { kostenHerstellungStück = value; }
        }
        public decimal KostenHerstellungStückMitFaktor
        {
            // A factor of 0 counts as 1: a cost of 12.50 gives 12.50 with factor 0 and 15.00 with
            // factor 1.2.
            get { return kostenHerstellungStück * (faktor == 0m ? 1m : faktor); }
        }
        public decimal KostenLohnStück
        {
            get { return kostenLohnStück; }
            set { kostenLohnStück = value; }
        }
        public decimal KostenMaschineStück
        {
            get { return kostenMaschineStück; }
            set { kostenMaschineStück = value; }
        }
        public decimal KostenMaterialStück
        {
            get { return kostenMaterialStück; }
            set { kostenMaterialStück = value; }
        }
        public string KalkBezeichnung
        {
            get { return kalkBezeichnung; }
        }




        public static bool CheckVorhanden(int VariantenID)
        {
            string sql = "SELECT VariantenID FROM fertigungskosten WHERE VariantenID=" + VariantenID + " LIMIT 1";
            // A non-null scalar means at least one row exists for the variant.
            return User.Current.Datenbankverbindung.getScalar(sql) != null;
        }
        public static Fertigungskosten[] Load(int Variantenid)
        {
            List<Fertigungskosten> liste = new List<Fertigungskosten>();
            // Rows sort by quantity threshold. Rows with the same threshold put the most recent
            // transfer date first.
            string Sql = "SELECT f.*,k.abezeichnung FROM fertigungskosten f LEFT JOIN kalkulation k ON k.kalkulationsid=f.kalkulationsid WHERE VariantenID= " + Variantenid.ToString() + " ORDER BY f.fpMengeAb ASC,f.dateUeberfuehrt DESC";
            using (IDataReaderEx RD = User.Current.Datenbankverbindung.getResultReaderEx(Sql))
            {
                while (RD.Read())
                {
                    Fertigungskosten f = new Fertigungskosten(RD);
                    liste.Add(f);
                }
            }
            return liste.ToArray();
        }
        public static void Save(List<Fertigungskosten> Liste, int VariantenID, EnumSpeichertyp Speichertyp)
        {
            
            try
            {
                // With the default save type, every row of the variant is removed first, so the
                // list replaces the stored set.
                if (Speichertyp == default(EnumSpeichertyp))
                {
                    User.Current.Datenbankverbindung.nonquery("DELETE FROM fertigungskosten WHERE VariantenID=" + VariantenID.ToString());
                }

                foreach (var fertigungskosten in Liste)
                {
                    List<Parameter> pars = new List<Parameter>();
                    pars.Add(new Parameter("fpMengeAb", fertigungskosten.mengeAb));
                    pars.Add(new Parameter("fpFaktor", DbTools.NullSafeDecimal(fertigungskosten.faktor)));
                    // Each row is inserted with its own variantenID, while the deletes use the
                    // VariantenID argument.
                    pars.Add(new Parameter("VariantenID", fertigungskosten.variantenID));
                    pars.Add(new Parameter("fpKostenHerstellungSt", fertigungskosten.kostenHerstellungStück));
                    pars.Add(new Parameter("fpKostenMaterialSt", fertigungskosten.kostenMaterialStück));
                    pars.Add(new Parameter("fpKostenLohnSt", fertigungskosten.kostenLohnStück));
                    pars.Add(new Parameter("fpKostenMaschineSt", fertigungskosten.kostenMaschineStück));
                    pars.Add(new Parameter("fpKostenFLSt", fertigungskosten.kostenFremdLeistungStück));
                    pars.Add(new Parameter("dateUeberfuehrt", fertigungskosten.überführt));

                    // A zero id leaves kalkulationsid out of the insert.
                    if (fertigungskosten.kalkulationID > 0)
                        pars.Add(new Parameter("kalkulationsid", fertigungskosten.kalkulationID));

                    // Überschreiben replaces only the row with the same threshold. Any other
                    // non-default type just inserts, so existing rows for that threshold remain.
                    if (Speichertyp == EnumSpeichertyp.Überschreiben)
                    {
                        User.Current.Datenbankverbindung.nonquery("DELETE FROM fertigungskosten WHERE VariantenID=" + VariantenID.ToString() + " AND fpMengeAb=" + DbTools.ValueToDBValue(fertigungskosten.mengeAb));
                    }
                    User.Current.Datenbankverbindung.InsertValues_ID("fertigungskosten", pars.ToArray());
                }
            }
            catch (Exception e)
            {
                // Any failure while deleting or inserting rolls back the connection and rethrows
                // the exception.
                User.Current.Datenbankverbindung.Rollback();
                throw e;
            }
        }
    }
}
