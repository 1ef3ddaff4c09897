using DatabaseLibrary.Dal;
using System.Data.Common;

namespace Fenvito.Dal.Schema
{
    /// <summary>
    /// This class represents a Table in the data base.
    /// </summary>
    public sealed class FlsnutzereinstellungenTable : Table
    {
        /// <summary>
        /// References the column named <strong><em>UserID</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn UserID;
        /// <summary>
        /// References the column named <strong><em>warnmeldungen</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn Warnmeldungen;
        /// <summary>
        /// References the column named <strong><em>anzeigeoptionen</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn Anzeigeoptionen;
        /// <summary>
        /// References the column named <strong><em>scroll</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn Scroll;
        /// <summary>
        /// References the column named <strong><em>Timer</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn Timer;
        /// <summary>
        /// References the column named <strong><em>dateVon</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn dateVon;
        /// <summary>
        /// References the column named <strong><em>dateBis</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn dateBis;
        /// <summary>
        /// References the column named <strong><em>Jahr</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn Jahr;
        /// <summary>
        /// References the column named <strong><em>Monat</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn Monat;
        /// <summary>
        /// References the column named <strong><em>WerkbereichID</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn WerkbereichID;
        /// <summary>
        /// References the column named <strong><em>TimerAn</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn TimerAn;
        /// <summary>
        /// References the column named <strong><em>MonatJahr</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn MonatJahr;
        /// <summary>
        /// References the column named <strong><em>ZeitanzeigeModus</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn ZeitanzeigeModus;
        /// <summary>
        /// References the column named <strong><em>RessourceGrossAnsicht</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn RessourceGrossAnsicht;
        /// <summary>
        /// References the column named <strong><em>bLeitstandAnzeigen</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn bLeitstandAnzeigen;
        /// <summary>
        /// References the column named <strong><em>flsnutzereinstellungen</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn Flsnutzereinstellungen;
        /// <summary>
        /// References the column named <strong><em>bSucheBeimStart</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn bSucheBeimStart;
        /// <summary>
        /// References the column named <strong><em>bAutomatischeSuche</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn bAutomatischeSuche;

        /// <summary>
        /// Maps flsnutzereinstellungen with UserID as the key. The key is not autoInc, so the
        /// caller supplies the user id and there is one row per user id.
        /// </summary>
        public FlsnutzereinstellungenTable(string alias) : base(@"flsnutzereinstellungen", alias)
        {
            // The key column is created first so that primaryKey does not store null.
            UserID = new TableColumn(this, @"UserID");
            primaryKey = UserID;
            // Several column strings are lower case (warnmeldungen, anzeigeoptionen, scroll) while
            // the fields are capitalised. The string is the name that is used.
            Warnmeldungen = new TableColumn(this, @"warnmeldungen");
            Anzeigeoptionen = new TableColumn(this, @"anzeigeoptionen");
            Scroll = new TableColumn(this, @"scroll");
            Timer = new TableColumn(this, @"Timer");
            dateVon = new TableColumn(this, @"dateVon");
            dateBis = new TableColumn(this, @"dateBis");
            Jahr = new TableColumn(this, @"Jahr");
            Monat = new TableColumn(this, @"Monat");
            WerkbereichID = new TableColumn(this, @"WerkbereichID");
            TimerAn = new TableColumn(this, @"TimerAn");
            MonatJahr = new TableColumn(this, @"MonatJahr");
            ZeitanzeigeModus = new TableColumn(this, @"ZeitanzeigeModus");
            RessourceGrossAnsicht = new TableColumn(this, @"RessourceGrossAnsicht");
            bLeitstandAnzeigen = new TableColumn(this, @"bLeitstandAnzeigen");
            // This column has the same name as the table itself, "flsnutzereinstellungen". The
            // field is Flsnutzereinstellungen.
            Flsnutzereinstellungen = new TableColumn(this, @"flsnutzereinstellungen");
            bSucheBeimStart = new TableColumn(this, @"bSucheBeimStart");
            bAutomatischeSuche = new TableColumn(this, @"bAutomatischeSuche");
        }
    }
}
