/*
 * Keeps a snapshot of the rebate data of an external-service technology position, in memory and in
 * the fremdleistungrabattearchiv table keyed by a production order position ID (fapID), and
 * restores it later. GetRabattDaten builds snapshots from the position's staggered prices, and
 * InArchiviertenEintragUmwandeln writes each one to the archive once.
 * FremdleistungTechPosWiederherstellen reads the archive rows back, rebuilds the position's
 * FLTechPos, drops or cleans entries whose customer or supplier article no longer exists, and then
 * deletes the archive rows. RabattWiederherstellen turns each remaining snapshot back into a saved
 * Rabatt.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using DatabaseLibrary;
using PPS.Planung.Technologien.PositionenUndCollections;
using WaWi.Artikel.Rabatte;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;
using System.Collections.Generic;

namespace PPS.Fertigungsaufträge
{
    class FLRabattCache
    {
        /// <summary>
        /// Zero means the snapshot has no archive row yet. The reader constructor and
        /// InArchiviertenEintragUmwandeln set it to the row ID.
        /// </summary>
        private int id = 0;
        private int variantenID = 0;
        private int lieferantID = 0;
        private int lieferantenArtikelID = 0;
        private int fapID;
        private string bezeichnung = "";
        private string beschreibung = "";
        private string kurztext = "";
        private decimal preis = 0;
        private WertEinheit lieferzeit = new WertEinheit(0, EinheitenTabelle.GetEinheitByID(14));
        private DateTime von;
        private DateTime bis;
        private RabattTyp typ = RabattTyp.FestpreisAbMenge;
        private string artikelNummer = "";

        public int ID { get { return id; } }
        public int VariantenID { get { return variantenID; } }
        public int LieferantID { get { return lieferantID; } }
        public int LieferantenArtikelID { get { return lieferantenArtikelID; } }
        public int FapID { get { return fapID; } }
        public string Bezeichnung { get { return bezeichnung; } }
        public string Beschreibung { get { return beschreibung; } }
        public string Kurztext { get { return kurztext; } }
        public decimal Preis { get { return preis; } }
        public DateTime Von { get { return von; } }
        public DateTime Bis { get { return bis; } }
        public RabattTyp Typ { get { return typ; } }
        public string ArtikelNummer { get { return artikelNummer; } }
        /// <summary>
        /// The getter replaces a null lieferzeit with a zero value, so callers such as
        /// InArchiviertenEintragUmwandeln can read Wert and AktEinheit without a null check. This
        /// covers a null coming from r.Lieferzeit or from WE.GetWertEinheit.
        /// </summary>
        public WertEinheit Lieferzeit
        {
            get
            {
                if (lieferzeit == null)
                {
                    lieferzeit = new WertEinheit(0, EinheitenTabelle.GetEinheitByID(14));
                }
                return lieferzeit;
            }
        }

        /// <summary>
        /// Builds the position-wide base snapshot from the tech position's article data. Price,
        /// dates and supplier article stay at their defaults.
        /// </summary>
        private FLRabattCache(int fapID, FremdleistungTechPos flTechPos)
        {
            this.fapID = fapID;
            this.variantenID = flTechPos.VariantenID;
            this.artikelNummer = flTechPos.ArtikelNummer;
            this.bezeichnung = flTechPos.ArtikelBezeichnung;
            this.beschreibung = flTechPos.ArtikelBezeichnung2;
            this.kurztext = flTechPos.ArtikelBemerkung;
            lieferantID = -1;       // In diesem Fall gibt es nur einen Rabatt, der von Lieferant unabhängig ist. In der fremdleistungrabattearchiv-Tabelle sind Werte ab 0 für Kunden reserviert, negative Werte sind Pseudowerte.
        }

        /// <summary>
        /// Copies only the position-wide fields. GetRabattDaten then fills in the per-rebate fields
        /// itself.
        /// </summary>
        private FLRabattCache(FLRabattCache src)
        {
            this.fapID = src.fapID;
            this.variantenID = src.variantenID;
            this.bezeichnung = src.bezeichnung;
            this.beschreibung = src.beschreibung;
            this.kurztext = src.kurztext;
        }

        /// <summary>
        /// Rebuilds one snapshot from an archive row, including its row ID, so
        /// InArchiviertenEintragUmwandeln skips it.
        /// </summary>
        private FLRabattCache(IDataReaderEx rd)
        {
            id = rd.GetInt32("RabatteArchivID");
            fapID = rd.GetInt32("fapid");
            variantenID = rd.GetNullsafeInt("VariantenID");
            lieferantID = rd.GetNullsafeInt("LieferantID");
            lieferantenArtikelID = rd.GetNullsafeInt("LieferantenArtikelID");
            bezeichnung = rd.GetString("aBezeichnung");
            beschreibung = rd.GetString("aBeschreibung");
            kurztext = rd.GetString("aKurztext");
            preis = rd.GetDecimal("fpPreis");
            lieferzeit = WE.GetWertEinheit(rd, "Lieferzeit");
            von = rd.GetDateTime("dateVon");
            bis = rd.GetDateTime("dateBis");
            typ = RabattTyp.GetByID(rd.GetInt32("Rabatttyp"));
            artikelNummer = rd.GetNullsafeString("aartikelnummer");
        }

        /// <summary>
        /// Returns null when the position has no external-service data in the database. Otherwise
        /// it returns one snapshot per staggered-price rebate, and never an empty list.
        /// </summary>
        public static ArrayList GetRabattDaten(int fapID, TechnologiePosition techPos)
        {
            FremdleistungTechPos fltp = techPos.GetFLTechPosAusDB();
            if (fltp == null)
            {
                return null;
            }

            ArrayList ret = new ArrayList();
            FLRabattCache basisInfo = new FLRabattCache(fapID, fltp);
            foreach (Rabatt r in RabattCollection.TechnologiePositionStaffelpreise(techPos.ID, fltp.TechnologieRabatte).Rabatte)
            {
                FLRabattCache tmp = new FLRabattCache(basisInfo);
                tmp.lieferantID = r.LieferantID;
                tmp.lieferantenArtikelID = r.lieferantenartikelID;
                // Only the first price tier is kept. RabattWiederherstellen later copies this one
                // price into every tier.
                tmp.preis = r.Preisliste[0];
                tmp.lieferzeit = r.Lieferzeit;
                if (r.DateVon != null)
                {
                    tmp.von = r.DateVon.Date;
                }
                if (r.DateBis != null)
                {
                    tmp.bis = r.DateBis.Date;
                }
                tmp.typ = r.RabattTyp;
                ret.Add(tmp);
            }
            if (ret.Count == 0)     // In diesem Fall gibt es keine Staffelpreiseinformationen zur Fremdleistungsposition, und wir benutzen einfach die Daten des Fremdleistungsdatensatzes.
            {
                ret.Add(basisInfo);
            }
            return ret;
        }

        /// <summary>
        /// Inserts the snapshot as an archive row and keeps the new ID. Because of the id check,
        /// calling this again does not insert a second row.
        /// </summary>
        public void InArchiviertenEintragUmwandeln()
        {
            if (id != 0)
            {
                return;
            }

            Parameter[] pars = new Parameter[]
            {
                new Parameter("VariantenID", DB_Connection.NullsafeInt(variantenID)),
                new Parameter("LieferantID", DB_Connection.NullsafeInt(lieferantID)),
                new Parameter("LieferantenArtikelID", DB_Connection.NullsafeInt(lieferantenArtikelID)),
                new Parameter("Lieferzeit", Lieferzeit.Wert),
                new Parameter("LieferzeitWE", Lieferzeit.AktEinheit.ID),
                new Parameter("fpPreis", preis),
                new Parameter("Rabatttyp", typ.ID),
                new Parameter("dateVon", von),
                new Parameter("dateBis", bis),
                new Parameter("FAPID", fapID),
                new Parameter("aBezeichnung", bezeichnung),
                new Parameter("aBeschreibung", beschreibung),
                new Parameter("aKurztext", kurztext)
            };
            id = User.Current.Datenbankverbindung.InsertValues_ID("fremdleistungrabattearchiv", pars);
        }

        /// <summary>
        /// Memoises the existence check per ID in ht, so each ID is queried at most once per call
        /// of the restore method. The ID is appended directly to the end of query.
        /// </summary>
        static bool Exists(Hashtable ht, string query, int id)
        {
            if (ht.ContainsKey(id))
            {
                return (bool)ht[id];
            }

            IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(query + id.ToString());
            bool ret = rd.Read();
            rd.Close();
            ht.Add(id, ret);
            return ret;
        }

        /// <summary>
        /// Creates a new Rabatt in rcol from this snapshot and saves it.
        /// </summary>
        public void RabattWiederherstellen(RabattCollection rcol)
        {
            Rabatt feRabatt = new Rabatt(rcol);
            for (int i = 0; i < feRabatt.Preisliste.Length; i++)
            {
                feRabatt.Preisliste[i] = preis;
            }
            feRabatt.LieferantID = lieferantID;
            feRabatt.lieferantenartikelID = lieferantenArtikelID;
            feRabatt.Lieferzeit = Lieferzeit;
            feRabatt.RabattTyp = typ;
            // DateTime.MinValue is the default of an unset field, for example when the source
            // rebate had no date. In that case the Rabatt's date is left untouched.
            if (von != DateTime.MinValue)
            {
                feRabatt.DateVon = new ZephirDate(von);
            }
            if (bis != DateTime.MinValue)
            {
                feRabatt.DateBis = new ZephirDate(bis);
            }
            feRabatt.SaveNoMultiWarning();
        }

        /// <summary>
        /// Returns an empty list and changes nothing when no archive rows exist for fapID.
        /// </summary>
        public static List<FLRabattCache> FremdleistungTechPosWiederherstellen(int fapID, TechnologiePosition techPos)
        {
            List<FLRabattCache> ret = new List<FLRabattCache>();

            IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx("SELECT f.*, v.aartikelnummer FROM fremdleistungrabattearchiv f LEFT JOIN varianten v ON v.variantenid = f.variantenid WHERE fapid = " + fapID.ToString());
            while (rd.Read())
            {
                ret.Add(new FLRabattCache(rd));
            }
            rd.Close();
            if (ret.Count == 0)
            {
                return ret;
            }

            // The article texts of the rebuilt position come from the first row only. All rows of
            // one fapID are expected to share them.
            FremdleistungTechPos flTechPos = new FremdleistungTechPos(techPos.Technologie);
            flTechPos.ArtikelNummer = ret[0].artikelNummer;
            flTechPos.ArtikelBezeichnung = ret[0].bezeichnung;
            flTechPos.ArtikelBezeichnung2 = ret[0].beschreibung;
            flTechPos.ArtikelBemerkung = ret[0].kurztext;
            // The flag is saved, forced to true around the assignment and then restored. The
            // FLTechPos is set with the flag enabled, and the caller's flag value is unchanged
            // afterwards.
            bool zs = techPos.CanFremdleistung;
            techPos.CanFremdleistung = true;
            techPos.FLTechPos = flTechPos;
            techPos.CanFremdleistung = zs;

            Hashtable kundenIDs = new Hashtable();
            // The loop runs backwards so that RemoveAt does not shift rows not yet visited.
            // Example: lieferantIDs [-1, 0, 5] with no customer 5 leave only the -1 entry.
            // Negative pseudo IDs are always kept.
            for (int i = ret.Count - 1; i >= 0; i--)
            {
                FLRabattCache el = ret[i];
                if (el.lieferantID == 0 || (el.lieferantID > 0 && !Exists(kundenIDs, "SELECT kundenid FROM kunden WHERE kundenID = ", el.lieferantID)))
                {
                    ret.RemoveAt(i);
                }
            }

            Hashtable lieferantenartikelIDs = new Hashtable();
            foreach (FLRabattCache el in ret)
            {
                if (el.lieferantenArtikelID > 0 && !Exists(lieferantenartikelIDs, "SELECT lieferantenartikelstammid FROM lieferantenartikelstamm WHERE lieferantenartikelstammID = ", el.lieferantenArtikelID))
                {
                    el.lieferantenArtikelID = 0;        // Kann nicht zugeordnet werden, vielleicht hat der Lieferantenartikel nicht den richtigen Kunden.
                }
            }

            // The archive rows are removed only after all reads and checks are done. A second call
            // for the same fapID therefore returns an empty list.
            User.Current.Datenbankverbindung.nonquery("DELETE FROM fremdleistungrabattearchiv WHERE fapid = " + fapID.ToString());

            return ret;
        }
    }
}
