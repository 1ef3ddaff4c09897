/*
 * Describes the mandant database table to the data access layer as one column object per database
 * column. The constructor passes the table name "mandant" and the caller's alias to the Table base
 * class. It then builds every readonly TableColumn field with this instance as its owner and the
 * column name as a string. It marks MandID as the primary key. Code elsewhere reads these fields
 * to refer to the columns, so one instance serves as a typed column catalogue for a single use of
 * the table under that alias.
 */
using System;

namespace Fenvito.Dal.Schema
{
    /*** Table Mandant  ***/
    public sealed class MandantTable : DatabaseLibrary.Dal.Table
    {
        /// <summary>
        /// MandID is the key column; the constructor assigns it both here and to the inherited
        /// primaryKey field.
        /// </summary>
        public readonly DatabaseLibrary.Dal.TableColumn MandID;
        public readonly DatabaseLibrary.Dal.TableColumn aFirm1;
        public readonly DatabaseLibrary.Dal.TableColumn aFirm2;
        public readonly DatabaseLibrary.Dal.TableColumn AnschriftID;
        public readonly DatabaseLibrary.Dal.TableColumn SprachID;
        public readonly DatabaseLibrary.Dal.TableColumn aVorwahl;
        public readonly DatabaseLibrary.Dal.TableColumn aTelefon;
        public readonly DatabaseLibrary.Dal.TableColumn aFax;
        public readonly DatabaseLibrary.Dal.TableColumn aEmail;
        public readonly DatabaseLibrary.Dal.TableColumn aWeb;
        public readonly DatabaseLibrary.Dal.TableColumn aNotizen;
        public readonly DatabaseLibrary.Dal.TableColumn aVorstand1;
        public readonly DatabaseLibrary.Dal.TableColumn aVorstand2;
        public readonly DatabaseLibrary.Dal.TableColumn aFirmenkurzbez;
        public readonly DatabaseLibrary.Dal.TableColumn aUnternehmensart;
        public readonly DatabaseLibrary.Dal.TableColumn aAGB;
        public readonly DatabaseLibrary.Dal.TableColumn aBuchBis;
        public readonly DatabaseLibrary.Dal.TableColumn aBuchVon;
        public readonly DatabaseLibrary.Dal.TableColumn aAuswMnt;
        public readonly DatabaseLibrary.Dal.TableColumn bIstSteuer;
        public readonly DatabaseLibrary.Dal.TableColumn aUmstID;
        public readonly DatabaseLibrary.Dal.TableColumn aSteuerNr;
        public readonly DatabaseLibrary.Dal.TableColumn aHandelsregister;
        public readonly DatabaseLibrary.Dal.TableColumn bSperre;
        public readonly DatabaseLibrary.Dal.TableColumn WaehrungID;
        public readonly DatabaseLibrary.Dal.TableColumn KredID;
        public readonly DatabaseLibrary.Dal.TableColumn aTransportversicherung;
        public readonly DatabaseLibrary.Dal.TableColumn fpDollarKurs;
        public readonly DatabaseLibrary.Dal.TableColumn TageskursID;
        /// <summary>
        /// These three fields start with an upper-case B, but the constructor gives them column
        /// names starting with a lower-case b ("blBild", "blEmailBild1", "blEmailBild2"); each
        /// column object carries the string, not the field name.
        /// </summary>
        public readonly DatabaseLibrary.Dal.TableColumn BlBild;
        public readonly DatabaseLibrary.Dal.TableColumn BlEmailBild1;
        public readonly DatabaseLibrary.Dal.TableColumn BlEmailBild2;
        public readonly DatabaseLibrary.Dal.TableColumn aEmailBild1;
        public readonly DatabaseLibrary.Dal.TableColumn aEmailBild2;
        public readonly DatabaseLibrary.Dal.TableColumn aZephirVersion;
        public readonly DatabaseLibrary.Dal.TableColumn VersionHash;
        public readonly DatabaseLibrary.Dal.TableColumn FinanzamtID;
        /// <summary>
        /// BUFANr has no underscore, while its column name string is "BUFA_Nr".
        /// </summary>
        public readonly DatabaseLibrary.Dal.TableColumn BUFANr;
        public readonly DatabaseLibrary.Dal.TableColumn BankverbindungenID;
        public readonly DatabaseLibrary.Dal.TableColumn Einrichtungsstatus;
        public readonly DatabaseLibrary.Dal.TableColumn fpEnergietarif;
        /// <summary>
        /// The field names start upper-case, but the column strings are "timeOfflineBegin" and
        /// "timeOfflineEnd".
        /// </summary>
        public readonly DatabaseLibrary.Dal.TableColumn TimeOfflineBegin;
        public readonly DatabaseLibrary.Dal.TableColumn TimeOfflineEnd;
        public readonly DatabaseLibrary.Dal.TableColumn fpBackupFaktor;
        /// <summary>
        /// The five SMTP fields drop the underscores their column strings contain, for example
        /// aSMTPServer becomes "aSMTP_Server" and SMTPMaxCopies becomes "SMTP_maxCopies".
        /// </summary>
        public readonly DatabaseLibrary.Dal.TableColumn aSMTPServer;
        public readonly DatabaseLibrary.Dal.TableColumn SMTPPort;
        public readonly DatabaseLibrary.Dal.TableColumn SMTPAuth;
        public readonly DatabaseLibrary.Dal.TableColumn SMTPMaxCopies;
        public readonly DatabaseLibrary.Dal.TableColumn SMTPDelay;
        public readonly DatabaseLibrary.Dal.TableColumn aGlaeubigerID;
        public readonly DatabaseLibrary.Dal.TableColumn eSteuerregelung;
        public readonly DatabaseLibrary.Dal.TableColumn bQStGewinnBefreit;
        public readonly DatabaseLibrary.Dal.TableColumn eUStIDArt;
        public readonly DatabaseLibrary.Dal.TableColumn eSteuerNrArt;
        public readonly DatabaseLibrary.Dal.TableColumn eSteuerzahlerTyp;
        public readonly DatabaseLibrary.Dal.TableColumn bQStMwStBefreit;
        public readonly DatabaseLibrary.Dal.TableColumn bQStGwStBefreit;
        public readonly DatabaseLibrary.Dal.TableColumn Wirtschaftstaetigkeit;
        public readonly DatabaseLibrary.Dal.TableColumn PrefProfileID;

        /// <summary>
        /// The alias is handed to the base constructor unchanged, and this class never reads it
        /// itself. Unlike every other table class in this document, this constructor never sets
        /// autoInc, so that flag keeps whatever value the base class gives it for MandID.
        /// </summary>
        public MandantTable(String alias) : base("mandant", alias)
        {
            // Each column is created with this as its first argument, which ties the column object
            // to this table instance and therefore to its alias. A second MandantTable built with
            // another alias gets its own, separate set of column objects.
            MandID = new DatabaseLibrary.Dal.TableColumn(this, "MandID");
            // This assignment must come after MandID is built. If it ran first, primaryKey would
            // receive null, because a readonly reference field is null until the constructor sets
            // it.
            primaryKey = MandID;
            aFirm1 = new DatabaseLibrary.Dal.TableColumn(this, "aFirm1");
            aFirm2 = new DatabaseLibrary.Dal.TableColumn(this, "aFirm2");
            AnschriftID = new DatabaseLibrary.Dal.TableColumn(this, "AnschriftID");
            SprachID = new DatabaseLibrary.Dal.TableColumn(this, "SprachID");
            aVorwahl = new DatabaseLibrary.Dal.TableColumn(this, "aVorwahl");
            aTelefon = new DatabaseLibrary.Dal.TableColumn(this, "aTelefon");
            aFax = new DatabaseLibrary.Dal.TableColumn(this, "aFax");
            aEmail = new DatabaseLibrary.Dal.TableColumn(this, "aEmail");
            aWeb = new DatabaseLibrary.Dal.TableColumn(this, "aWeb");
            aNotizen = new DatabaseLibrary.Dal.TableColumn(this, "aNotizen");
            aVorstand1 = new DatabaseLibrary.Dal.TableColumn(this, "aVorstand1");
            aVorstand2 = new DatabaseLibrary.Dal.TableColumn(this, "aVorstand2");
            aFirmenkurzbez = new DatabaseLibrary.Dal.TableColumn(this, "aFirmenkurzbez");
            aUnternehmensart = new DatabaseLibrary.Dal.TableColumn(this, "aUnternehmensart");
            aAGB = new DatabaseLibrary.Dal.TableColumn(this, "aAGB");
            aBuchBis = new DatabaseLibrary.Dal.TableColumn(this, "aBuchBis");
            aBuchVon = new DatabaseLibrary.Dal.TableColumn(this, "aBuchVon");
            aAuswMnt = new DatabaseLibrary.Dal.TableColumn(this, "aAuswMnt");
            bIstSteuer = new DatabaseLibrary.Dal.TableColumn(this, "bIstSteuer");
            aUmstID = new DatabaseLibrary.Dal.TableColumn(this, "aUmstID");
            aSteuerNr = new DatabaseLibrary.Dal.TableColumn(this, "aSteuerNr");
            aHandelsregister = new DatabaseLibrary.Dal.TableColumn(this, "aHandelsregister");
            bSperre = new DatabaseLibrary.Dal.TableColumn(this, "bSperre");
            WaehrungID = new DatabaseLibrary.Dal.TableColumn(this, "WaehrungID");
            KredID = new DatabaseLibrary.Dal.TableColumn(this, "KredID");
            aTransportversicherung = new DatabaseLibrary.Dal.TableColumn(this, "aTransportversicherung");
            fpDollarKurs = new DatabaseLibrary.Dal.TableColumn(this, "fpDollarKurs");
            TageskursID = new DatabaseLibrary.Dal.TableColumn(this, "TageskursID");
            // The column strings from here on are written out by hand and do not always match the
            // field names in case or punctuation. Renaming a field leaves its string as it is, and
            // editing a string changes which column the field stands for.
            BlBild = new DatabaseLibrary.Dal.TableColumn(this, "blBild");
            BlEmailBild1 = new DatabaseLibrary.Dal.TableColumn(this, "blEmailBild1");
            BlEmailBild2 = new DatabaseLibrary.Dal.TableColumn(this, "blEmailBild2");
            aEmailBild1 = new DatabaseLibrary.Dal.TableColumn(this, "aEmailBild1");
            aEmailBild2 = new DatabaseLibrary.Dal.TableColumn(this, "aEmailBild2");
            aZephirVersion = new DatabaseLibrary.Dal.TableColumn(this, "aZephirVersion");
            VersionHash = new DatabaseLibrary.Dal.TableColumn(this, "VersionHash");
            FinanzamtID = new DatabaseLibrary.Dal.TableColumn(this, "FinanzamtID");
            // The underscore in "BUFA_Nr" exists only in the column string; the field name BUFANr
            // omits it.
            BUFANr = new DatabaseLibrary.Dal.TableColumn(this, "BUFA_Nr");
            BankverbindungenID = new DatabaseLibrary.Dal.TableColumn(this, "BankverbindungenID");
            Einrichtungsstatus = new DatabaseLibrary.Dal.TableColumn(this, "Einrichtungsstatus");
            fpEnergietarif = new DatabaseLibrary.Dal.TableColumn(this, "fpEnergietarif");
            // Both strings start lower-case, unlike the TimeOfflineBegin and TimeOfflineEnd
            // fields.
            TimeOfflineBegin = new DatabaseLibrary.Dal.TableColumn(this, "timeOfflineBegin");
            TimeOfflineEnd = new DatabaseLibrary.Dal.TableColumn(this, "timeOfflineEnd");
            fpBackupFaktor = new DatabaseLibrary.Dal.TableColumn(this, "fpBackupFaktor");
            // All SMTP column strings contain underscores. "SMTP_maxCopies" also has a lower-case
            // m, which the field SMTPMaxCopies does not show.
            aSMTPServer = new DatabaseLibrary.Dal.TableColumn(this, "aSMTP_Server");
            SMTPPort = new DatabaseLibrary.Dal.TableColumn(this, "SMTP_Port");
            SMTPAuth = new DatabaseLibrary.Dal.TableColumn(this, "SMTP_Auth");
            SMTPMaxCopies = new DatabaseLibrary.Dal.TableColumn(this, "SMTP_maxCopies");
            SMTPDelay = new DatabaseLibrary.Dal.TableColumn(this, "SMTP_Delay");
            aGlaeubigerID = new DatabaseLibrary.Dal.TableColumn(this, "aGlaeubigerID");
            eSteuerregelung = new DatabaseLibrary.Dal.TableColumn(this, "eSteuerregelung");
            bQStGewinnBefreit = new DatabaseLibrary.Dal.TableColumn(this, "bQStGewinnBefreit");
            eUStIDArt = new DatabaseLibrary.Dal.TableColumn(this, "eUStIDArt");
            eSteuerNrArt = new DatabaseLibrary.Dal.TableColumn(this, "eSteuerNrArt");
            eSteuerzahlerTyp = new DatabaseLibrary.Dal.TableColumn(this, "eSteuerzahlerTyp");
            bQStMwStBefreit = new DatabaseLibrary.Dal.TableColumn(this, "bQStMwStBefreit");
            bQStGwStBefreit = new DatabaseLibrary.Dal.TableColumn(this, "bQStGwStBefreit");
            Wirtschaftstaetigkeit = new DatabaseLibrary.Dal.TableColumn(this, "Wirtschaftstaetigkeit");
            // Adding a column takes two steps: a readonly field and a line here. A readonly field
            // can be set only in a constructor, so if the line is left out the field stays null,
            // and the first member access on it throws a NullReferenceException.
            PrefProfileID = new DatabaseLibrary.Dal.TableColumn(this, "PrefProfileID");
        }
    }
}
