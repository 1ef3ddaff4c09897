/*
 * Declares the rohstoffpreise table. Name and alias go to the Table base, six TableColumn objects
 * are bound to this instance, and RohstoffpreisID is set as primary key with autoInc on.
 */
using System;
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class RohstoffpreiseTable : Table
    {
        public readonly TableColumn RohstoffpreisID;

        public readonly TableColumn aBezeichnung;

        public readonly TableColumn fpWert;

        public readonly TableColumn fpProKilogramm;

        public readonly TableColumn dateLetzteAenderung;

        public readonly TableColumn fpAufschlag;

        public RohstoffpreiseTable(String alias)
            : base("rohstoffpreise", alias)
        {
            // Created before the primaryKey assignment, because the readonly field holds null
            // until this line runs.
            RohstoffpreisID = new TableColumn(this, "RohstoffpreisID");
            primaryKey = RohstoffpreisID;
            autoInc = true;
            aBezeichnung = new TableColumn(this, "aBezeichnung");
            fpWert = new TableColumn(this, "fpWert");
            fpProKilogramm = new TableColumn(this, "fpProKilogramm");
            dateLetzteAenderung = new TableColumn(this, "dateLetzteAenderung");
            fpAufschlag = new TableColumn(this, "fpAufschlag");
        }
    }
}
