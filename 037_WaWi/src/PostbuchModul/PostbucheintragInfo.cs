/*
 * Holds the few fields of a mail register entry that are needed for searching and for list
 * display. The internal constructor sets all values once, so only code in the same assembly
 * creates instances. The read-only properties expose the values, and they stay unchanged after
 * construction.
 */
using System;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;

namespace PostbuchModul 
{
    /// <summary>
    /// Leichtgewichtige Version eines Postbucheintrags zum
    /// Suchen und Anzeigen (optimiert auf Tempo des angezeigt werdens in Listen)
    /// </summary>
    public class PostbucheintragInfo
    {
        private int id;
        private string betreff;
        private DateTime datum;
        private PostAdresstyp adresstyp;
        private string firmaName;
        private string ansprechpartnerName;

        public int ID { get { return id; } }
        public string Betreff { get { return betreff; } }
        public DateTime Datum { get { return datum; } }
        public PostAdresstyp Adresstyp { get { return adresstyp; } }
        public string FirmaName { get { return firmaName; } }
        public string AnsprechpartnerName { get { return ansprechpartnerName; } }

        /// <summary>
        /// Arguments are stored as given, without checks, so null names stay null.
        /// </summary>
        internal PostbucheintragInfo(int id, string betreff, DateTime datum, PostAdresstyp adresstyp, string firmaName, string ansprechpartnerName)
        {
            this.id = id;
            this.betreff = betreff;
            this.datum = datum;
            this.adresstyp = adresstyp;
            this.firmaName = firmaName;
            this.ansprechpartnerName = ansprechpartnerName;
        }
    }
}
