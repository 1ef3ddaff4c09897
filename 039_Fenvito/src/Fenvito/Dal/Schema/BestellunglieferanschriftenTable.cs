using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema {
    /// <summary>
    /// Tabelle für Bestellunglieferanschriften. Lieferanschriften der Belegposition
    /// </summary>
    public sealed class BestellunglieferanschriftenTable : Table {
        /// <summary>
        /// Erzeugt eine Instanz von "BestellunglieferanschriftenTable".
        /// </summary>
        /// <param name="alias">Alias des Tabellennamens</param>
        public BestellunglieferanschriftenTable(string alias) :
            base("bestellunglieferanschriften", alias) {
            // The key is created first because primaryKey is assigned from it immediately
            // afterwards.
            BestellungLieferanschriftenID = new TableColumn(this, "BestellungLieferanschriftenID");
            primaryKey = BestellungLieferanschriftenID;
            // With autoInc set, the database generates BestellungLieferanschriftenID, and callers
            // honouring the flag omit it on insert.
            autoInc = true;
            // The reference column here is named BelegID, whereas the position tables use
            // BestellungID, so joins must use this name.
            BelegID = new TableColumn(this, "BelegID");
            // The field is AnschriftID but the database string is "anschriftID" with a lowercase
            // first letter. Only the string reaches the SQL.
            AnschriftID = new TableColumn(this, "anschriftID");
            TransportartID = new TableColumn(this, "TransportartID");
            aTransportversicherung = new TableColumn(this, "aTransportversicherung");
            LieferbedingungID = new TableColumn(this, "LieferbedingungID");
            KundenID = new TableColumn(this, "KundenID");
            AnsprechpartnerID = new TableColumn(this, "AnsprechpartnerID");
            dateLieferfrist = new TableColumn(this, "dateLieferfrist");
            // aBez, aBez2 and aBez3 are three independent text columns. No order or combination is
            // enforced here.
            aBez = new TableColumn(this, "aBez");
            aBez2 = new TableColumn(this, "aBez2");
            aBez3 = new TableColumn(this, "aBez3");
            aAnsprechpartner = new TableColumn(this, "aAnsprechpartner");
            aTelefon = new TableColumn(this, "aTelefon");
            aVersandinfo = new TableColumn(this, "aVersandinfo");
            aPaketnummer = new TableColumn(this, "aPaketnummer");
            aVDAcode = new TableColumn(this, "aVDAcode");
        }
        /// <summary>
        /// BestellungLieferanschriftenID
        /// </summary>
        public readonly TableColumn BestellungLieferanschriftenID;
        /// <summary>
        /// BelegID
        /// </summary>
        public readonly TableColumn BelegID;
        /// <summary>
        /// anschriftID
        /// </summary>
        public readonly TableColumn AnschriftID;
        /// <summary>
        /// TransportartID
        /// </summary>
        public readonly TableColumn TransportartID;
        /// <summary>
        /// aTransportversicherung
        /// </summary>
        public readonly TableColumn aTransportversicherung;
        /// <summary>
        /// LieferbedingungID
        /// </summary>
        public readonly TableColumn LieferbedingungID;
        /// <summary>
        /// KundenID
        /// </summary>
        public readonly TableColumn KundenID;
        /// <summary>
        /// AnsprechpartnerID
        /// </summary>
        public readonly TableColumn AnsprechpartnerID;
        /// <summary>
        /// dateLieferfrist
        /// </summary>
        public readonly TableColumn dateLieferfrist;
        /// <summary>
        /// aBez
        /// </summary>
        public readonly TableColumn aBez;
        /// <summary>
        /// aBez2
        /// </summary>
        public readonly TableColumn aBez2;
        /// <summary>
        /// aBez3
        /// </summary>
        public readonly TableColumn aBez3;
        /// <summary>
        /// aAnsprechpartner
        /// </summary>
        public readonly TableColumn aAnsprechpartner;
        /// <summary>
        /// aTelefon
        /// </summary>
        public readonly TableColumn aTelefon;
        /// <summary>
        /// aVersandinfo
        /// </summary>
        public readonly TableColumn aVersandinfo;
        /// <summary>
        /// aPaketnummer
        /// </summary>
        public readonly TableColumn aPaketnummer;
        /// <summary>
        /// aVDAcode
        /// </summary>
        public readonly TableColumn aVDAcode;
    } // class
} // namespace
