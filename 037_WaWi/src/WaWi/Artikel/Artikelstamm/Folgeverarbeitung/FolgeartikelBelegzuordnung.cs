using System.Collections.Generic;
using DatabaseLibrary;
using WaWi.Belege.Interfaces;
using WaWi.Belege.Base;
using WindowsControlLibrary.Benutzerverwaltung;


namespace WaWi.Artikel.Artikelstamm.Folgeverarbeitung
{
    public class FolgeartikelBelegzuordnung
    {
        WaWi.Belege.Base.BasisArtikelPosition belegposition;
        bool fix, listenpreis;
        decimal menge;
        int artikelID, belegpositionID;

        /// <summary>
        /// Instances are made only inside GetFolgeartikelPositionen.
        /// </summary>
        private FolgeartikelBelegzuordnung()
        {

        }

        /// <summary>
        /// Die Belegposition des Folgeartikel-Verweises.
        /// </summary>
        public WaWi.Belege.Base.BasisArtikelPosition Belegposition
        {
            // Set only for entries returned by GetFolgeartikelPositionen, so it is never null
            // there.
            get { return belegposition; }
        }



        /// <summary>
        /// True wenn die Position eine fixierte Menge besitzt
        /// </summary>
        public bool Fix
        {
            get { return fix; }
        }

        /// <summary>
        /// True wenn die Listenpreis-Verrechnung aktiv ist.
        /// </summary>
        public bool Listenpreis
        {
            get { return listenpreis; }
        }

        /// <summary>
        /// Menge
        /// </summary>
        public decimal Menge
        {
            get { return menge; }
        }

        /// <summary>
        /// die Artikelkennung
        /// </summary>
        public int ArtikelID
        {
            get { return artikelID; }
        }

        /// <summary>
        /// Ermittelt die Positionen aller Belege in denen der Folgeartikel dieser Position verwendet wird.
        /// </summary>
        public static List<FolgeartikelBelegzuordnung> GetFolgeartikelPositionen(BasisArtikelPosition Basisartikelposition, bool NurAktive)
        {
            //Liste der verfuegbaren Folgeartikel vorbereiten
            SortedList<int, FolgeartikelBelegzuordnung> folgeartikelpositionen = new SortedList<int, FolgeartikelBelegzuordnung>();
            //Dies ist die Ergebnis-Liste.
            List<FolgeartikelBelegzuordnung> ergebnis = new List<FolgeartikelBelegzuordnung>();
            
            //Listenpreisparameter sowie die Artikelkennung der Folgeartikel werden in die FolgeartikelBelegzuordnung-Instanz uebertragen
            //alle FolgeartikelBelegzuordnung-Instanzen in die Sortliste eintragen.
            FolgeartikelBelegzuordnung x;

            // Rows come from links whose BestellposID is this line's ID; with NurAktive only rows
            // with eParam=1 count. DISTINCT removes exact duplicate rows only, so of two rows with
            // the same FolgeartikelPosID but different values only the first is kept.
            using (IDataReaderEx rd = (User.Current.Datenbankverbindung.getResultReaderEx("SELECT DISTINCT z.FolgeartikelPosID,f.Folgeartikel,f.FolgeartikelID,f.fpMenge,f.bMengeFixiert,f.bListenpreis FROM folgeartikelbelegzuordnung z JOIN folgeartikel f ON f.Folgeartikel=z.FolgeartikelID WHERE z.BestellposID=" + Basisartikelposition.ID.ToString() + (NurAktive ? " AND z.eParam=1" : "") + " ORDER BY f.folgeartikel")))
                while (rd.Read())
                {
                    x = new FolgeartikelBelegzuordnung();
                    x.belegpositionID = rd.GetInt32("FolgeartikelposID");
                    x.artikelID = rd.GetInt32("FolgeartikelID");
                    x.menge = rd.GetDecimal("fpMenge");
                    // bMengeFixiert is read as a 16-bit number and only the value 1 counts as
                    // fixed, while bListenpreis is read as a boolean.
                    x.fix = rd.GetInt16("bMengeFixiert") == 1;
                    x.listenpreis = rd.GetBoolean("bListenpreis");

                    // The key is the follow-up document line ID, so the later lookup needs no
                    // second query. A key that comes twice keeps its first row.
                    if (!folgeartikelpositionen.ContainsKey(x.belegpositionID))
                        folgeartikelpositionen.Add(x.belegpositionID, x);
                }

            //alle zugehoerigen Belegpositionen anhaengen
            foreach (IArtikelPosition y in Basisartikelposition.Beleg.ArtikelPositionen)
                if (y is BasisArtikelPosition && folgeartikelpositionen.TryGetValue(y.ID, out x))
                {
                    x.belegposition = y as BasisArtikelPosition;
                    ergebnis.Add(x);
                }


            return ergebnis;
        }

        /// <summary>
        /// Die Artikelstamm id der "folgeartikelvariante" Variante aus der Relation. 
        /// 0 wenn es keiner gibt
        /// </summary>
        public static int LoadVariantenIDinFolgeArtikel(BasisArtikelPosition Pos)
        {
            // With several linked follow-up items, the first row the reader returns wins; the
            // query gives no ORDER BY for this.
            using (IDataReaderEx rd = (User.Current.Datenbankverbindung.getResultReaderEx("SELECT DISTINCT f.FolgeartikelID FROM folgeartikelbelegzuordnung z JOIN folgeartikel f ON f.Folgeartikel=z.FolgeartikelID WHERE z.BestellposID=" + Pos.ID.ToString())))
                if (rd.Read())
                    return rd.GetInt32("FolgeartikelID");
            // No linked row gives 0, as the summary promises.
            return 0;
        }
    }
}
