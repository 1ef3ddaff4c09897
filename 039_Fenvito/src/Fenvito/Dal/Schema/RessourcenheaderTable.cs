/*
 * Declares the ressourcenheader table. The constructor hands the table name and alias to Table and
 * builds one TableColumn per column, bound to this instance and exposed through readonly fields.
 * RessourcenHeaderID becomes the primary key, with autoInc set.
 */
using System;
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class RessourcenheaderTable : Table
    {
        public readonly TableColumn RessourcenHeaderID;

        public readonly TableColumn RessourcenID;

        public readonly TableColumn TypID;

        public readonly TableColumn aBezeichnung;

        public readonly TableColumn aNummer;

        public readonly TableColumn aMatchCode;

        public readonly TableColumn dateAngelegtAm;

        public readonly TableColumn dateLetzteAenderung;

        public readonly TableColumn eStatus;

        public readonly TableColumn VersionHash;

        public readonly TableColumn WerkbereichID;

        public RessourcenheaderTable(String alias)
            : base("ressourcenheader", alias)
        {
            // Column strings here match the field names letter for letter, unlike the upper-case
            // strings in RessourcendetaildatensatzTable. The key column is created before
            // primaryKey is assigned, so the key reference is not null.
            RessourcenHeaderID = new TableColumn(this, "RessourcenHeaderID");
            primaryKey = RessourcenHeaderID;
            autoInc = true;
            RessourcenID = new TableColumn(this, "RessourcenID");
            TypID = new TableColumn(this, "TypID");
            aBezeichnung = new TableColumn(this, "aBezeichnung");
            aNummer = new TableColumn(this, "aNummer");
            aMatchCode = new TableColumn(this, "aMatchCode");
            dateAngelegtAm = new TableColumn(this, "dateAngelegtAm");
            dateLetzteAenderung = new TableColumn(this, "dateLetzteAenderung");
            eStatus = new TableColumn(this, "eStatus");
            VersionHash = new TableColumn(this, "VersionHash");
            WerkbereichID = new TableColumn(this, "WerkbereichID");
        }
    }
}
