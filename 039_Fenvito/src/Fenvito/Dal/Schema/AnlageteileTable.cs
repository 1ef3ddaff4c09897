/*
 * Describes the table "anlageteile": the constructor forwards the fixed name and alias to Table,
 * creates a TableColumn for each of the 15 fields, sets AnlageTeileID as primaryKey and sets
 * autoInc to true.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class AnlageteileTable : Table
    {
        public readonly TableColumn AnlageTeileID;
        public readonly TableColumn AnlagegutID;
        public readonly TableColumn aBezeichnung;
        public readonly TableColumn dateKaufdatum;
        public readonly TableColumn dateVerkaufdatum;
        public readonly TableColumn fpEinkaufspreis;
        public readonly TableColumn fpVerkaufspreis;
        public readonly TableColumn fpANK;
        public readonly TableColumn fpPreisnachlass;
        public readonly TableColumn LieferantID;
        public readonly TableColumn dateBaubeginn;
        public readonly TableColumn dateBauende;
        public readonly TableColumn BelegNr;
        public readonly TableColumn VersionHash;
        public readonly TableColumn ArtAkVeraenderungID;

        public AnlageteileTable(string alias) : base("anlageteile", alias)
        {
            AnlageTeileID = new TableColumn(this, "AnlageTeileID");
            primaryKey = AnlageTeileID;
            autoInc = true;
            // AnlagegutID is an ordinary column here; this class declares no link between it and
            // any other table.
            AnlagegutID = new TableColumn(this, "AnlagegutID");
            aBezeichnung = new TableColumn(this, "aBezeichnung");
            dateKaufdatum = new TableColumn(this, "dateKaufdatum");
            dateVerkaufdatum = new TableColumn(this, "dateVerkaufdatum");
            fpEinkaufspreis = new TableColumn(this, "fpEinkaufspreis");
            fpVerkaufspreis = new TableColumn(this, "fpVerkaufspreis");
            fpANK = new TableColumn(this, "fpANK");
            fpPreisnachlass = new TableColumn(this, "fpPreisnachlass");
            // Passes "lieferantID" with a lowercase l; every other column in this constructor
            // passes its field name unchanged.
            LieferantID = new TableColumn(this, "lieferantID");
            dateBaubeginn = new TableColumn(this, "dateBaubeginn");
            dateBauende = new TableColumn(this, "dateBauende");
            BelegNr = new TableColumn(this, "BelegNr");
            VersionHash = new TableColumn(this, "VersionHash");
            // Created last, after VersionHash, matching the field order above.
            ArtAkVeraenderungID = new TableColumn(this, "ArtAkVeraenderungID");
        }
    }
}
