/*
 * Declares the schichtmodell table. The constructor hands name and alias to Table, creates
 * thirteen TableColumn objects bound to this instance, and registers SchichtModellID as primary
 * key with autoInc set.
 */
using System;
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class SchichtmodellTable : Table
    {
        public readonly TableColumn SchichtModellID;

        public readonly TableColumn aModellNummer;

        public readonly TableColumn aBezeichnung;

        public readonly TableColumn aBemerkung;

        public readonly TableColumn aMatchCode;

        public readonly TableColumn dateErstelltAm;

        public readonly TableColumn dateLetzteAenderung;

        public readonly TableColumn WoAnzahl;

        public readonly TableColumn eStatus;

        public readonly TableColumn VersionHash;

        public readonly TableColumn aAlteBezeichnung;

        public readonly TableColumn ChangeNummer;

        public readonly TableColumn Aktiv;

        public SchichtmodellTable(String alias)
            : base("schichtmodell", alias)
        {
            // Built before primaryKey is set, so the base receives a real column object rather
            // than null.
            SchichtModellID = new TableColumn(this, "SchichtModellID");
            primaryKey = SchichtModellID;
            autoInc = true;
            aModellNummer = new TableColumn(this, "aModellNummer");
            aBezeichnung = new TableColumn(this, "aBezeichnung");
            aBemerkung = new TableColumn(this, "aBemerkung");
            aMatchCode = new TableColumn(this, "aMatchCode");
            dateErstelltAm = new TableColumn(this, "dateErstelltAm");
            dateLetzteAenderung = new TableColumn(this, "dateLetzteAenderung");
            WoAnzahl = new TableColumn(this, "WoAnzahl");
            eStatus = new TableColumn(this, "eStatus");
            VersionHash = new TableColumn(this, "VersionHash");
            // aAlteBezeichnung and aBezeichnung are separate columns; this class defines both only
            // as column references and holds no values for them.
            aAlteBezeichnung = new TableColumn(this, "aAlteBezeichnung");
            ChangeNummer = new TableColumn(this, "ChangeNummer");
            Aktiv = new TableColumn(this, "Aktiv");
        }
    }
}
