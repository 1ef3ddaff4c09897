/*
 * Maps the lefzuordnung table for the DatabaseLibrary data layer under a caller-chosen alias. The
 * constructor first creates LEFzuordnungID and records it as the auto-increment primary key. It
 * then creates the other twenty-four columns, each bound to this table instance. Every column is
 * held in a readonly field, so once construction ends each field refers to the same column object
 * for the table's lifetime.
 */
namespace Fenvito.Dal.Schema
{
    public sealed class LefzuordnungTable : DatabaseLibrary.Dal.Table
    {
        public readonly DatabaseLibrary.Dal.TableColumn LEFzuordnungID;
        public readonly DatabaseLibrary.Dal.TableColumn VariantenID;
        public readonly DatabaseLibrary.Dal.TableColumn FaID;
        public readonly DatabaseLibrary.Dal.TableColumn FAPagID;
        public readonly DatabaseLibrary.Dal.TableColumn ArbeitsgangID;
        public readonly DatabaseLibrary.Dal.TableColumn BestellungArtikelPositionID;
        public readonly DatabaseLibrary.Dal.TableColumn LEFmaschineID;
        public readonly DatabaseLibrary.Dal.TableColumn LEFablageID;
        public readonly DatabaseLibrary.Dal.TableColumn Abezeichnung;
        public readonly DatabaseLibrary.Dal.TableColumn Akommentar;
        public readonly DatabaseLibrary.Dal.TableColumn bBearbTyp;
        public readonly DatabaseLibrary.Dal.TableColumn bEigenleistung;
        public readonly DatabaseLibrary.Dal.TableColumn eTyp;
        public readonly DatabaseLibrary.Dal.TableColumn AnzahlMitarbeiter;
        public readonly DatabaseLibrary.Dal.TableColumn aPositionAGinFA;
        public readonly DatabaseLibrary.Dal.TableColumn dateStartUTC;
        public readonly DatabaseLibrary.Dal.TableColumn dateEndeUTC;
        public readonly DatabaseLibrary.Dal.TableColumn DauerNettoVorab;
        public readonly DatabaseLibrary.Dal.TableColumn DauerNettoAGorig;
        public readonly DatabaseLibrary.Dal.TableColumn Fppreis;
        public readonly DatabaseLibrary.Dal.TableColumn eZeiterfassungAbgesschossen;
        public readonly DatabaseLibrary.Dal.TableColumn TsMaschNettoRatioWerktag;
        public readonly DatabaseLibrary.Dal.TableColumn TsMaschNettoRatioSamstag;
        public readonly DatabaseLibrary.Dal.TableColumn TsMaschNettoRatioSonntag;
        public readonly DatabaseLibrary.Dal.TableColumn TsMaschNettoRatioFeiertag;

        public LefzuordnungTable(string alias) : base("lefzuordnung", alias)
        {
            LEFzuordnungID = new DatabaseLibrary.Dal.TableColumn(this, "LEFzuordnungID");
            // This is set only after the column exists, since the field is null until then;
            // autoInc on the next line is set alongside this key.
            primaryKey = LEFzuordnungID;
            autoInc = true;

            VariantenID = new DatabaseLibrary.Dal.TableColumn(this, "VariantenID");
            // The field FaID maps to the string "FAID". The string, not the field name, is what
            // the column receives, so renaming the field leaves the column name unchanged.
            FaID = new DatabaseLibrary.Dal.TableColumn(this, "FAID");
            FAPagID = new DatabaseLibrary.Dal.TableColumn(this, "FAPagID");
            ArbeitsgangID = new DatabaseLibrary.Dal.TableColumn(this, "ArbeitsgangID");
            BestellungArtikelPositionID = new DatabaseLibrary.Dal.TableColumn(this, "BestellungArtikelPositionID");
            LEFmaschineID = new DatabaseLibrary.Dal.TableColumn(this, "LEFmaschineID");
            LEFablageID = new DatabaseLibrary.Dal.TableColumn(this, "LEFablageID");
            // From here on, several strings start lower-case (abezeichnung, akommentar,
            // anzahlMitarbeiter, dauerNettoVorab, dauerNettoAGorig, fppreis) while their fields
            // start upper-case; the rest copy the field's spelling exactly.
            Abezeichnung = new DatabaseLibrary.Dal.TableColumn(this, "abezeichnung");
            Akommentar = new DatabaseLibrary.Dal.TableColumn(this, "akommentar");
            bBearbTyp = new DatabaseLibrary.Dal.TableColumn(this, "bBearbTyp");
            bEigenleistung = new DatabaseLibrary.Dal.TableColumn(this, "bEigenleistung");
            eTyp = new DatabaseLibrary.Dal.TableColumn(this, "eTyp");
            AnzahlMitarbeiter = new DatabaseLibrary.Dal.TableColumn(this, "anzahlMitarbeiter");
            aPositionAGinFA = new DatabaseLibrary.Dal.TableColumn(this, "aPositionAGinFA");
            dateStartUTC = new DatabaseLibrary.Dal.TableColumn(this, "dateStartUTC");
            dateEndeUTC = new DatabaseLibrary.Dal.TableColumn(this, "dateEndeUTC");
            DauerNettoVorab = new DatabaseLibrary.Dal.TableColumn(this, "dauerNettoVorab");
            DauerNettoAGorig = new DatabaseLibrary.Dal.TableColumn(this, "dauerNettoAGorig");
            Fppreis = new DatabaseLibrary.Dal.TableColumn(this, "fppreis");
            // The string matches the field name letter for letter; because the two are separate,
            // changing one does not change the other.
            eZeiterfassungAbgesschossen = new DatabaseLibrary.Dal.TableColumn(this, "eZeiterfassungAbgesschossen");
            // There are four tsMaschNettoRatio columns that differ only in their suffix. Each
            // field differs from its string only in the case of the first letter.
            TsMaschNettoRatioWerktag = new DatabaseLibrary.Dal.TableColumn(this, "tsMaschNettoRatioWerktag");
            TsMaschNettoRatioSamstag = new DatabaseLibrary.Dal.TableColumn(this, "tsMaschNettoRatioSamstag");
            TsMaschNettoRatioSonntag = new DatabaseLibrary.Dal.TableColumn(this, "tsMaschNettoRatioSonntag");
            TsMaschNettoRatioFeiertag = new DatabaseLibrary.Dal.TableColumn(this, "tsMaschNettoRatioFeiertag");
        }
    }
}
