/*
 * Declares the sachkontenrahmennamen table with four columns. KontenRahmenID is registered as
 * primary key, but autoInc is never set, so it keeps whatever value the Table base gives it.
 */
using System;
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class SachkontenrahmennamenTable : Table
    {
        public readonly TableColumn KontenRahmenID;

        public readonly TableColumn KontenKlasse;

        public readonly TableColumn aBezeichnung;

        public readonly TableColumn SKRNummer;

        public SachkontenrahmennamenTable(String alias)
            : base("sachkontenrahmennamen", alias)
        {
            KontenRahmenID = new TableColumn(this, "KontenRahmenID");
            primaryKey = KontenRahmenID;
            KontenKlasse = new TableColumn(this, "KontenKlasse");
            aBezeichnung = new TableColumn(this, "aBezeichnung");
            SKRNummer = new TableColumn(this, "SKRNummer");
        }
    }
}
