/*
 * Declares the sachkonto table for the DatabaseLibrary data-access layer. The constructor forwards
 * the table name and alias to Table, then builds one TableColumn per column, each bound to this
 * instance. The columns are stored in public readonly fields that callers use to refer to them.
 * SachKontoID is created first and registered as primary key with autoInc set. Apart from bWa,
 * whose column string is "BWA", every column string equals its field name. Adding a column takes
 * both a field and a matching constructor line, because a readonly field that is never assigned
 * stays null.
 */
using System;
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    /// <summary>
    /// Sealed and with a single constructor, so every instance has the same column set and only the
    /// alias differs.
    /// </summary>
    public sealed class SachkontoTable : Table
    {
        public readonly TableColumn SachKontoID;

        public readonly TableColumn Nummer;

        public readonly TableColumn aBezeichnung;

        public readonly TableColumn eFunktion;

        public readonly TableColumn KontoKlasse;

        public readonly TableColumn bWa;

        public readonly TableColumn GuV;

        public readonly TableColumn Bilanz1;

        public readonly TableColumn Bilanz2;

        public readonly TableColumn Bilanz3;

        public readonly TableColumn Bilanz4;

        public readonly TableColumn StSchl;

        public readonly TableColumn bDatevsperre;

        public readonly TableColumn bSperre;

        public readonly TableColumn bKST;

        public readonly TableColumn bKassekonto;

        public readonly TableColumn bOPKonto;

        public readonly TableColumn bSaldouebernahme;

        public readonly TableColumn bUSTVA;

        /// <summary>
        /// The Umsatz fields from here through fpUmsatzHabenLMVorjahr, apart from the Vortrag and
        /// Saldo fields, come in pairs of one Soll and one Haben column with the same period
        /// suffix, for example fpUmsatzSollJahr and fpUmsatzHabenJahr. Each member of a pair is its
        /// own column, and nothing in this class links the two.
        /// </summary>
        public readonly TableColumn fpUmsatzHabenAktPeriode;

        public readonly TableColumn fpUmsatzSollAktPeriode;

        public readonly TableColumn fpUmsatzSollJahr;

        public readonly TableColumn fpUmsatzHabenJahr;

        public readonly TableColumn fpUmsatzHabenVorjahr;

        public readonly TableColumn fpUmsatzSollVorjahr;

        public readonly TableColumn fpUmsatzHaben2Vorjahr;

        public readonly TableColumn fpUmsatzSoll2Vorjahr;

        public readonly TableColumn fpVortrag;

        public readonly TableColumn fpVortragVorjahr;

        public readonly TableColumn fpVortrag2VorJahr;

        public readonly TableColumn fpUmsatzSollVorperiode;

        public readonly TableColumn fpUmsatzHabenVorperiode;

        public readonly TableColumn fpSaldo2Vorjahr;

        public readonly TableColumn fpUmsatzSollFolgeperiode;

        public readonly TableColumn fpUmsatzHabenFolgeperiode;

        public readonly TableColumn fpUmsatzSollLMVorjahr;

        public readonly TableColumn fpUmsatzHabenLMVorjahr;

        public readonly TableColumn VersionHash;

        public readonly TableColumn fpPlanMonat;

        public readonly TableColumn fpPlanJahr;

        public readonly TableColumn bDatevAusgelagert;

        public readonly TableColumn bDatevAutomatikkonto;

        public readonly TableColumn SKRNummer;

        public readonly TableColumn KategorieID;

        public readonly TableColumn Jahr;

        /// <summary>
        /// SubSachKontoID, FolgeVStSachKontoID and FolgeMwStSachKontoID are plain columns. No
        /// relation to SachKontoID is declared in this class, so any link between rows is left to
        /// the queries that use them.
        /// </summary>
        public readonly TableColumn SubSachKontoID;

        public readonly TableColumn bFolgebuchung;

        public readonly TableColumn FolgeVStSachKontoID;

        public readonly TableColumn FolgeMwStSachKontoID;

        /// <summary>
        /// Forwards the alias unchanged to the base; the fixed table name is "sachkonto".
        /// </summary>
        public SachkontoTable(String alias)
            : base("sachkonto", alias)
        {
            // Must come before the primaryKey line: until this assignment SachKontoID is null, and
            // primaryKey would store that null.
            SachKontoID = new TableColumn(this, "SachKontoID");
            primaryKey = SachKontoID;
            autoInc = true;
            Nummer = new TableColumn(this, "Nummer");
            aBezeichnung = new TableColumn(this, "aBezeichnung");
            eFunktion = new TableColumn(this, "eFunktion");
            KontoKlasse = new TableColumn(this, "KontoKlasse");
            // The field is named bWa but the column string is "BWA". Renaming the field does not
            // change which column is addressed; only this string does.
            bWa = new TableColumn(this, "BWA");
            GuV = new TableColumn(this, "GuV");
            Bilanz1 = new TableColumn(this, "Bilanz1");
            Bilanz2 = new TableColumn(this, "Bilanz2");
            Bilanz3 = new TableColumn(this, "Bilanz3");
            Bilanz4 = new TableColumn(this, "Bilanz4");
            StSchl = new TableColumn(this, "StSchl");
            bDatevsperre = new TableColumn(this, "bDatevsperre");
            bSperre = new TableColumn(this, "bSperre");
            bKST = new TableColumn(this, "bKST");
            bKassekonto = new TableColumn(this, "bKassekonto");
            bOPKonto = new TableColumn(this, "bOPKonto");
            bSaldouebernahme = new TableColumn(this, "bSaldouebernahme");
            bUSTVA = new TableColumn(this, "bUSTVA");
            fpUmsatzHabenAktPeriode = new TableColumn(this, "fpUmsatzHabenAktPeriode");
            fpUmsatzSollAktPeriode = new TableColumn(this, "fpUmsatzSollAktPeriode");
            fpUmsatzSollJahr = new TableColumn(this, "fpUmsatzSollJahr");
            fpUmsatzHabenJahr = new TableColumn(this, "fpUmsatzHabenJahr");
            fpUmsatzHabenVorjahr = new TableColumn(this, "fpUmsatzHabenVorjahr");
            fpUmsatzSollVorjahr = new TableColumn(this, "fpUmsatzSollVorjahr");
            fpUmsatzHaben2Vorjahr = new TableColumn(this, "fpUmsatzHaben2Vorjahr");
            fpUmsatzSoll2Vorjahr = new TableColumn(this, "fpUmsatzSoll2Vorjahr");
            fpVortrag = new TableColumn(this, "fpVortrag");
            fpVortragVorjahr = new TableColumn(this, "fpVortragVorjahr");
            fpVortrag2VorJahr = new TableColumn(this, "fpVortrag2VorJahr");
            fpUmsatzSollVorperiode = new TableColumn(this, "fpUmsatzSollVorperiode");
            fpUmsatzHabenVorperiode = new TableColumn(this, "fpUmsatzHabenVorperiode");
            fpSaldo2Vorjahr = new TableColumn(this, "fpSaldo2Vorjahr");
            fpUmsatzSollFolgeperiode = new TableColumn(this, "fpUmsatzSollFolgeperiode");
            fpUmsatzHabenFolgeperiode = new TableColumn(this, "fpUmsatzHabenFolgeperiode");
            fpUmsatzSollLMVorjahr = new TableColumn(this, "fpUmsatzSollLMVorjahr");
            fpUmsatzHabenLMVorjahr = new TableColumn(this, "fpUmsatzHabenLMVorjahr");
            // VersionHash is created like every other column; this class attaches no special
            // handling to it.
            VersionHash = new TableColumn(this, "VersionHash");
            fpPlanMonat = new TableColumn(this, "fpPlanMonat");
            fpPlanJahr = new TableColumn(this, "fpPlanJahr");
            bDatevAusgelagert = new TableColumn(this, "bDatevAusgelagert");
            bDatevAutomatikkonto = new TableColumn(this, "bDatevAutomatikkonto");
            SKRNummer = new TableColumn(this, "SKRNummer");
            KategorieID = new TableColumn(this, "KategorieID");
            // Jahr is a regular column and not part of the key; only SachKontoID is assigned to
            // primaryKey.
            Jahr = new TableColumn(this, "Jahr");
            SubSachKontoID = new TableColumn(this, "SubSachKontoID");
            bFolgebuchung = new TableColumn(this, "bFolgebuchung");
            FolgeVStSachKontoID = new TableColumn(this, "FolgeVStSachKontoID");
            FolgeMwStSachKontoID = new TableColumn(this, "FolgeMwStSachKontoID");
        }
    }
}
