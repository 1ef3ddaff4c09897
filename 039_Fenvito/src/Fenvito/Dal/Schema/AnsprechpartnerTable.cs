/*
 * Describes the table "ansprechpartner": the constructor forwards that fixed name and the alias to
 * Table, creates a TableColumn for each of the 47 readonly fields, sets AnspID as primaryKey and
 * sets autoInc to true. Callers use the fields to name columns. The class has no other members, so
 * it does not interpret the flag columns or check the contact data.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    /// <summary>
    /// Sealed; adding a column means both a new field and a matching line in the constructor,
    /// otherwise the field stays at its default.
    /// </summary>
    public sealed class AnsprechpartnerTable : Table
    {
        /// <summary>
        /// Key column, also stored in the inherited primaryKey field by the constructor.
        /// </summary>
        public readonly TableColumn AnspID;
        /// <summary>
        /// Six ID columns follow the key; this class declares no relation between them and any
        /// other table.
        /// </summary>
        public readonly TableColumn KundenID;
        public readonly TableColumn SprachID;
        public readonly TableColumn AnschriftID;
        public readonly TableColumn AnredeID;
        public readonly TableColumn TitelID;
        public readonly TableColumn PersID;
        public readonly TableColumn dateGeburtstag;
        /// <summary>
        /// Three separate numbered columns; a fourth would need its own field and construction
        /// line.
        /// </summary>
        public readonly TableColumn aFirmBez1;
        public readonly TableColumn aFirmBez2;
        public readonly TableColumn aFirmBez3;
        public readonly TableColumn aVName;
        public readonly TableColumn aName;
        public readonly TableColumn aVorw;
        public readonly TableColumn aTelefon;
        public readonly TableColumn aHandyVorw;
        public readonly TableColumn aHandy;
        public readonly TableColumn aFaxVorw;
        public readonly TableColumn aFax;
        public readonly TableColumn aEMail;
        public readonly TableColumn aFunktion;
        public readonly TableColumn aNotizen;
        /// <summary>
        /// The 15 columns from bGutschrift to bPerEmail are separate TableColumn fields, built and
        /// treated exactly like the text columns.
        /// </summary>
        public readonly TableColumn bGutschrift;
        public readonly TableColumn bBeistellung;
        public readonly TableColumn bLieferschein;
        public readonly TableColumn bRueckgabe;
        public readonly TableColumn bRechnung;
        public readonly TableColumn bAngebot;
        public readonly TableColumn bAuftrag;
        public readonly TableColumn bVersandInfo;
        public readonly TableColumn bMahnung;
        public readonly TableColumn bPost;
        public readonly TableColumn bPostSperre;
        public readonly TableColumn bMailSperre;
        public readonly TableColumn bFaxSperre;
        public readonly TableColumn bPerFax;
        public readonly TableColumn bPerEmail;
        public readonly TableColumn Nummer;
        public readonly TableColumn bEigeneAnschrift;
        public readonly TableColumn bArchiviert;
        /// <summary>
        /// Names keep their mixed case exactly as passed, for example "aVDAcode" and "aEMail".
        /// </summary>
        public readonly TableColumn aVDAcode;
        public readonly TableColumn aVDAzusatzdaten;
        /// <summary>
        /// The four freight columns are plain columns; nothing here groups them or requires them to
        /// be filled together.
        /// </summary>
        public readonly TableColumn aFrachtPLZ;
        public readonly TableColumn aFrachtFPZ;
        public readonly TableColumn aFrachtStrasse;
        public readonly TableColumn aFrachtHausNr;
        public readonly TableColumn eRechnungsversand;

        /// <summary>
        /// Table's constructor runs first with "ansprechpartner" and the alias, so every
        /// TableColumn below receives an already initialised base.
        /// </summary>
        public AnsprechpartnerTable(string alias) : base("ansprechpartner", alias)
        {
            AnspID = new TableColumn(this, "AnspID");
            // Must come after AnspID is created; placed earlier, primaryKey would receive the
            // field's default.
            primaryKey = AnspID;
            // Set to true unconditionally for every instance, whatever the alias.
            autoInc = true;
            KundenID = new TableColumn(this, "KundenID");
            SprachID = new TableColumn(this, "SprachID");
            AnschriftID = new TableColumn(this, "AnschriftID");
            AnredeID = new TableColumn(this, "AnredeID");
            TitelID = new TableColumn(this, "TitelID");
            PersID = new TableColumn(this, "PersID");
            dateGeburtstag = new TableColumn(this, "dateGeburtstag");
            aFirmBez1 = new TableColumn(this, "aFirmBez1");
            aFirmBez2 = new TableColumn(this, "aFirmBez2");
            aFirmBez3 = new TableColumn(this, "aFirmBez3");
            aVName = new TableColumn(this, "aVName");
            aName = new TableColumn(this, "aName");
            aVorw = new TableColumn(this, "aVorw");
            aTelefon = new TableColumn(this, "aTelefon");
            aHandyVorw = new TableColumn(this, "aHandyVorw");
            aHandy = new TableColumn(this, "aHandy");
            aFaxVorw = new TableColumn(this, "aFaxVorw");
            aFax = new TableColumn(this, "aFax");
            aEMail = new TableColumn(this, "aEMail");
            aFunktion = new TableColumn(this, "aFunktion");
            aNotizen = new TableColumn(this, "aNotizen");
            bGutschrift = new TableColumn(this, "bGutschrift");
            bBeistellung = new TableColumn(this, "bBeistellung");
            bLieferschein = new TableColumn(this, "bLieferschein");
            bRueckgabe = new TableColumn(this, "bRueckgabe");
            bRechnung = new TableColumn(this, "bRechnung");
            bAngebot = new TableColumn(this, "bAngebot");
            bAuftrag = new TableColumn(this, "bAuftrag");
            bVersandInfo = new TableColumn(this, "bVersandInfo");
            bMahnung = new TableColumn(this, "bMahnung");
            bPost = new TableColumn(this, "bPost");
            bPostSperre = new TableColumn(this, "bPostSperre");
            bMailSperre = new TableColumn(this, "bMailSperre");
            bFaxSperre = new TableColumn(this, "bFaxSperre");
            bPerFax = new TableColumn(this, "bPerFax");
            bPerEmail = new TableColumn(this, "bPerEmail");
            Nummer = new TableColumn(this, "Nummer");
            bEigeneAnschrift = new TableColumn(this, "bEigeneAnschrift");
            bArchiviert = new TableColumn(this, "bArchiviert");
            aVDAcode = new TableColumn(this, "aVDAcode");
            aVDAzusatzdaten = new TableColumn(this, "aVDAzusatzdaten");
            aFrachtPLZ = new TableColumn(this, "aFrachtPLZ");
            aFrachtFPZ = new TableColumn(this, "aFrachtFPZ");
            aFrachtStrasse = new TableColumn(this, "aFrachtStrasse");
            aFrachtHausNr = new TableColumn(this, "aFrachtHausNr");
            // Last of the 47 columns; construction order matches declaration order.
            eRechnungsversand = new TableColumn(this, "eRechnungsversand");
        }
    }
}
