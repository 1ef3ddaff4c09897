/*
 * Maps the "bankverbindung" table to twelve readonly TableColumn fields. Each field is created
 * once per instance in the constructor, so two instances built with different aliases hold
 * separate column objects. BankVerbindungID is the primary key, with autoInc on.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class BankverbindungTable : Table
    {
        public readonly TableColumn BankVerbindungID;
        public readonly TableColumn BankID;
        public readonly TableColumn BankVerbindungenID;
        public readonly TableColumn aKontonummer;
        public readonly TableColumn bStandard;
        public readonly TableColumn aBemerkung;
        public readonly TableColumn aIBAN;
        public readonly TableColumn aSWIFT;
        public readonly TableColumn BlobIBAN;
        public readonly TableColumn bIBANgeprueft;
        public readonly TableColumn bIBANverifiziertOP;
        public readonly TableColumn eKontotyp;

        public BankverbindungTable(string alias) : base("bankverbindung", alias)
        {
            BankVerbindungID = new TableColumn(this, "BankVerbindungID");
            // primaryKey is set only after BankVerbindungID has been created. Assigning it earlier
            // would store null, because the readonly field is still unset at that point.
            primaryKey = BankVerbindungID;
            autoInc = true;
            BankID = new TableColumn(this, "BankID");
            BankVerbindungenID = new TableColumn(this, "BankVerbindungenID");
            aKontonummer = new TableColumn(this, "aKontonummer");
            bStandard = new TableColumn(this, "bStandard");
            aBemerkung = new TableColumn(this, "aBemerkung");
            aIBAN = new TableColumn(this, "aIBAN");
            aSWIFT = new TableColumn(this, "aSWIFT");
            // BlobIBAN is the only field here whose string starts in lower case ("blobIBAN"). The
            // string, not the field name, is what TableColumn receives.
            BlobIBAN = new TableColumn(this, "blobIBAN");
            bIBANgeprueft = new TableColumn(this, "bIBANgeprueft");
            bIBANverifiziertOP = new TableColumn(this, "bIBANverifiziertOP");
            eKontotyp = new TableColumn(this, "eKontotyp");
        }
    }
}
