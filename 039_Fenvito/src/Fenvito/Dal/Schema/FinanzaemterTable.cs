using DatabaseLibrary.Dal;
using System.Data.Common;

namespace Fenvito.Dal.Schema
{
    /// <summary>
    /// This class represents a Table in the data base.
    /// </summary>
    public sealed class FinanzaemterTable : Table
    {
        /// <summary>
        /// References the column named <strong><em>FinanzamtID</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn FinanzamtID;
        /// <summary>
        /// References the column named <strong><em>BUFA_Nr</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn BUFANr;
        /// <summary>
        /// References the column named <strong><em>Finanzamtsname</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn Finanzamtsname;
        /// <summary>
        /// References the column named <strong><em>Ergaenzung_FAName</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn ErgaenzungFAName;
        /// <summary>
        /// References the column named <strong><em>Strasse</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn Strasse;
        /// <summary>
        /// References the column named <strong><em>PLZ</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn Plz;
        /// <summary>
        /// References the column named <strong><em>Ort</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn Ort;
        /// <summary>
        /// References the column named <strong><em>LandID</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn LandID;
        /// <summary>
        /// References the column named <strong><em>Telefon</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn Telefon;
        /// <summary>
        /// References the column named <strong><em>FAX</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn Fax;
        /// <summary>
        /// References the column named <strong><em>PLZ_Grosskunden</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn PLZGrosskunden;
        /// <summary>
        /// References the column named <strong><em>PLZ_Postfach</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn PLZPostfach;
        /// <summary>
        /// References the column named <strong><em>Postfach_Nr</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn PostfachNr;
        /// <summary>
        /// References the column named <strong><em>BLZ_1</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn bLz1;
        /// <summary>
        /// References the column named <strong><em>Kontonummer_1</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn Kontonummer1;
        /// <summary>
        /// References the column named <strong><em>Bankbezeichnung_1</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn Bankbezeichnung1;
        /// <summary>
        /// References the column named <strong><em>IBAN_1</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn Iban1;
        /// <summary>
        /// References the column named <strong><em>BIC_1</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn bIc1;
        /// <summary>
        /// References the column named <strong><em>Kontoinhaber_1_BUFA_Nr</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn Kontoinhaber1BUFANr;
        /// <summary>
        /// References the column named <strong><em>BLZ_oertlich</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn BLZOertlich;
        /// <summary>
        /// References the column named <strong><em>Kontonummer_oertlich</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn KontonummerOertlich;
        /// <summary>
        /// References the column named <strong><em>Bankbezeichnung_oertlich</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn BankbezeichnungOertlich;
        /// <summary>
        /// References the column named <strong><em>IBAN_oertlich</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn IBANOertlich;
        /// <summary>
        /// References the column named <strong><em>BIC_oertlich</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn BICOertlich;
        /// <summary>
        /// References the column named <strong><em>Kontoinhaber_oertlich_BUFA_Nr</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn KontoinhaberOertlichBUFANr;
        /// <summary>
        /// References the column named <strong><em>Oeffnungszeiten</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn Oeffnungszeiten;
        /// <summary>
        /// References the column named <strong><em>EMAIL_Adresse</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn EMAILAdresse;
        /// <summary>
        /// References the column named <strong><em>EMAIL_Adresse_neuerDS</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn EMAILAdresseNeuerDS;
        /// <summary>
        /// References the column named <strong><em>URL</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn Url;
        /// <summary>
        /// References the column named <strong><em>URL_neuerDS</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn URLNeuerDS;
        /// <summary>
        /// References the column named <strong><em>Bemerkung</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn Bemerkung;
        /// <summary>
        /// References the column named <strong><em>Hauptstelle_BUFA_Nr</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn HauptstelleBUFANr;
        /// <summary>
        /// References the column named <strong><em>Hauptstelle_Aussenstellen</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn HauptstelleAussenstellen;
        /// <summary>
        /// References the column named <strong><em>VersionHash</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn VersionHash;
        /// <summary>
        /// References the column named <strong><em>bSystem</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn bSystem;

        /// <summary>
        /// Maps the finanzaemter table. Several database names contain underscores that the field
        /// names drop, for example field BUFANr for column "BUFA_Nr" and field bLz1 for column
        /// "BLZ_1". Look columns up by the string, not by the field name.
        /// </summary>
        public FinanzaemterTable(string alias) : base(@"finanzaemter", alias)
        {
            // The key is created before primaryKey is set, and autoInc is set with it.
            FinanzamtID = new TableColumn(this, @"FinanzamtID");
            primaryKey = FinanzamtID;
            autoInc = true;
            // The string must keep its underscores. Only the C# identifier differs from the
            // database name.
            BUFANr = new TableColumn(this, @"BUFA_Nr");
            Finanzamtsname = new TableColumn(this, @"Finanzamtsname");
            ErgaenzungFAName = new TableColumn(this, @"Ergaenzung_FAName");
            Strasse = new TableColumn(this, @"Strasse");
            Plz = new TableColumn(this, @"PLZ");
            Ort = new TableColumn(this, @"Ort");
            LandID = new TableColumn(this, @"LandID");
            Telefon = new TableColumn(this, @"Telefon");
            Fax = new TableColumn(this, @"FAX");
            PLZGrosskunden = new TableColumn(this, @"PLZ_Grosskunden");
            PLZPostfach = new TableColumn(this, @"PLZ_Postfach");
            PostfachNr = new TableColumn(this, @"Postfach_Nr");
            // The field casing differs from the column name "BLZ_1" that is passed in; the string
            // is what reaches the database.
            bLz1 = new TableColumn(this, @"BLZ_1");
            Kontonummer1 = new TableColumn(this, @"Kontonummer_1");
            Bankbezeichnung1 = new TableColumn(this, @"Bankbezeichnung_1");
            Iban1 = new TableColumn(this, @"IBAN_1");
            bIc1 = new TableColumn(this, @"BIC_1");
            Kontoinhaber1BUFANr = new TableColumn(this, @"Kontoinhaber_1_BUFA_Nr");
            // The "_oertlich" bank columns repeat the "_1" set (BLZ, Kontonummer, Bankbezeichnung,
            // IBAN, BIC, Kontoinhaber BUFA number) as a second set.
            BLZOertlich = new TableColumn(this, @"BLZ_oertlich");
            KontonummerOertlich = new TableColumn(this, @"Kontonummer_oertlich");
            BankbezeichnungOertlich = new TableColumn(this, @"Bankbezeichnung_oertlich");
            IBANOertlich = new TableColumn(this, @"IBAN_oertlich");
            BICOertlich = new TableColumn(this, @"BIC_oertlich");
            KontoinhaberOertlichBUFANr = new TableColumn(this, @"Kontoinhaber_oertlich_BUFA_Nr");
            Oeffnungszeiten = new TableColumn(this, @"Oeffnungszeiten");
            EMAILAdresse = new TableColumn(this, @"EMAIL_Adresse");
            EMAILAdresseNeuerDS = new TableColumn(this, @"EMAIL_Adresse_neuerDS");
            Url = new TableColumn(this, @"URL");
            URLNeuerDS = new TableColumn(this, @"URL_neuerDS");
            Bemerkung = new TableColumn(this, @"Bemerkung");
            HauptstelleBUFANr = new TableColumn(this, @"Hauptstelle_BUFA_Nr");
            HauptstelleAussenstellen = new TableColumn(this, @"Hauptstelle_Aussenstellen");
            // VersionHash and bSystem are the last two columns of this map.
            VersionHash = new TableColumn(this, @"VersionHash");
            bSystem = new TableColumn(this, @"bSystem");
        }
    }
}
