/*
 * Models one posting line of a booking, stored as a row of the buchungsvorgang table. One
 * constructor loads an existing row by its key into fields. The other validates the booking and
 * both accounts, inserts a new row with a fresh running number and posts the amount to the
 * account, as turnover or as a balance carry-forward depending on the booking's origin and period.
 * The captured field values drive the later methods: KorrekturKontenErstellen and KSTBuchenLöschen
 * take the same amounts back off the account and cost objects, Löschen removes the booking's lines
 * and shifts later numbers down, and the Speichern methods rewrite columns of the row named by ID.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Data;
using System.Linq;
using System.Text;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.LaufendeNummern;
using WindowsControlLibrary.Globalization;
using FiBuModul;

namespace BuchungModul
{
    /// <summary>
    /// Buchungsvorgang
    /// </summary>   
    public class Buchungsvorgang
    {
        #region Attribute

        /// <summary>
        /// Connection used by every query and update of this line; both constructors take it from a
        /// user object.
        /// </summary>
        private DB_Connection dbConn;
        private Benutzerverwaltung.User user;

        //Attribute des Buchungsvorgangs
        private KontoArt kontoArtKonto;
        private KontoArt kontoArtGKonto;
        private string buchungText;
        private int buchungID = 0;

        /// <summary>
        /// The creating constructor sets only the amount for the chosen side, so the other stays 0;
        /// KorrekturKontenErstellen relies on this and treats a nonzero umsatzSoll as a Soll
        /// posting.
        /// </summary>
        private decimal umsatzSoll = 0;
        private decimal umsatzHaben = 0;

        /// <summary>
        /// Primary key of the row, taken from the loading constructor's argument or from the value
        /// InsertValues_ID returns.
        /// </summary>
        private int buchungsVorgangID;
        private int kontoID;
        private int gegenKontoID;
        private string belegnummer1 = "";
        private string belegnummer2 = "";
        /// <summary>
        /// Running number of the line within its fiscal year; the Nummer property parses it as an
        /// integer.
        /// </summary>
        private LaufendeNummer nummer;

        /// <summary>
        /// Tax key object cached lazily by the Steuerschlüssel property, while stSchlID holds its
        /// key; the loading constructor fills only the key.
        /// </summary>
        private Steuerschlüssel stSchl;
        private int stSchlID;
        private decimal steuersatz;

        /// <summary>
        /// Cost centre and cost unit keys; the creating constructor stores 0 when none is passed,
        /// and KSTBuchenLöschen checks IsValidID before using them.
        /// </summary>
        private int kstID;
        private int ktrID;
        #endregion

        #region Konstruktoren

        /// <summary>
        /// Loads an existing line by its key and copies the columns into fields; throws an
        /// ApplicationException with a translated message when no row matches. Nothing is posted to
        /// any account here.
        /// </summary>
        public Buchungsvorgang(Benutzerverwaltung.User user, int buchVorgangID)
        {
            this.user = user;
            dbConn = user.Datenbankverbindung;
            buchungsVorgangID = buchVorgangID;

            using (IDataReaderEx bDr = dbConn.getResultReaderEx("select * from BuchungsVorgang where BuchungvorgangID=" + buchungsVorgangID, new Parameter[0]))
            {
                if (!bDr.Read())
                {
                    // Fehler
                    throw new ApplicationException(Sprachtools.Translate("Der Datensatz konnte nicht gefunden werden"));
                }
                kstID = bDr.GetNullsafeInt("KostenstelleID");
                ktrID = bDr.GetNullsafeInt("KostentraegerID");
                nummer = new LaufendeNummer(bDr["Nummer"].ToString());
                buchungID = bDr.GetNullsafeInt("BuchungID");
                kontoID = bDr.GetNullsafeInt("Konto");
                gegenKontoID = bDr.GetNullsafeInt("GegenKonto");
                umsatzSoll = bDr.GetDecimal("fpUmsatzSoll");
                umsatzHaben = bDr.GetDecimal("fpUmsatzHaben");
                steuersatz = bDr.GetDecimal("fpSteuersatz");
                // Only the key is read; the Steuerschlüssel object is created on first access of
                // the property.
                stSchlID = DB_Connection.DBToInt(bDr["SteuerschluesselID"]);
                kontoArtKonto = KontoArt.GetByID(bDr.GetInt32("eKontoArtKonto"));
                kontoArtGKonto = KontoArt.GetByID(bDr.GetInt32("eKontoArtGegenKonto"));
                buchungID = bDr.GetInt32("BuchungID");
                belegnummer1 = bDr.GetString("aBelegnr1");
                belegnummer2 = bDr.GetString("aBelegnr2");
                buchungText = bDr.GetString("aBuchungstext");
            }
        }


        /// <summary>
        /// Shortcut that passes null for cost centre, cost unit, tax key and text, so the tax rate
        /// becomes 0, both cost keys 0, and the booking's own text is used.
        /// </summary>
        public Buchungsvorgang(Standardbuchung aktBuchung, IKontoInterface konto, IKontoInterface gegenKonto, decimal betrag, KontoSeite kontoSeite)
            : this(aktBuchung, konto, gegenKonto, betrag, kontoSeite, null, null, null, null)
        {
        }

        /// <summary>
        /// Creates and stores a new line: it validates the inputs, copies them into fields, draws a
        /// running number, inserts the row and then posts the amount to the account.
        /// </summary>
        public Buchungsvorgang(Standardbuchung aktBuchung, IKontoInterface konto, IKontoInterface gegenKonto, decimal betrag, KontoSeite kontoSeite, Kostenstelle KST, Kostenstelle KTR, Steuerschlüssel stSchl, string Text)
        {
            try
            {
                // Both message parts are built before the null checks so every error names the
                // amount; N2 formats with two decimals under the current culture, for example
                // 1234.5 becomes 1,234.50 in an English culture.
                string txt1 = Sprachtools.Translate("\r\nBuchungsbetrag: {0}", betrag.ToString("N2"));
                string txt2 = Sprachtools.Translate("\r\nBitte überprüfen sie ggf. den/die verwendeten Steuerschlüssel.");
                if (aktBuchung == null)
                {
                    // Fehler
                    throw new ApplicationException(Sprachtools.Translate("Buchungsvorgang kann nicht erzeugt werden, da keine Buchung übergeben wurde.{0}", txt1));
                }
                if (konto == null)
                {
                    // Fehler
                    throw new ApplicationException(Sprachtools.Translate("Buchungsvorgang kann nicht erzeugt werden, da kein Konto übergeben wurde.{0}{1}", txt2, txt1));
                }
                if (gegenKonto == null)
                {
                    // Fehler
                    throw new ApplicationException(Sprachtools.Translate("Buchungsvorgang kann nicht erzeugt werden, da kein Gegenkonto übergeben wurde.{0}", txt1));
                }
                // The user and connection come from User.Current, not from the arguments.
                user = Benutzerverwaltung.User.Current;
                dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
                buchungID = aktBuchung.ID;
                belegnummer1 = aktBuchung.Belegnummer1;
                belegnummer2 = aktBuchung.Belegnummer2;
                kontoID = konto.KontoNr;
                gegenKontoID = gegenKonto.KontoNr;
                kontoArtKonto = konto.KontoArt;
                kontoArtGKonto = gegenKonto.KontoArt;
                kstID = KST == null ? 0 : KST.ID;
                ktrID = KTR == null ? 0 : KTR.ID;
                // The side picks the single amount field that is filled, for example 100 on Soll
                // gives umsatzSoll 100 and umsatzHaben 0.
                if (kontoSeite == KontoSeite.Soll)
                    umsatzSoll = betrag;
                else
                    umsatzHaben = betrag;
                // Going through the property also stores the tax key's ID; a null key leaves
                // stSchlID at 0 and the rate at 0.
                this.Steuerschlüssel = stSchl;
                steuersatz = this.Steuerschlüssel == null ? 0 : this.Steuerschlüssel.Steuersatz;
                // A passed text replaces the booking text whenever it is non-null, even when it is
                // empty.
                buchungText = Text == null ? aktBuchung.BuchungText : Text;
                // The running number is drawn over the bv.Nummer column of a join of lines,
                // bookings and periods, limited to the booking's fiscal year by jahrID.
                nummer = new LaufendeNummer(dbConn, false, "buchungsvorgang bv left join buchung b on b.buchungID=bv.BuchungID left join buchungsperiode bp on bp.periodeID=b.periodeID", "bv.Nummer", "jahrID=" + aktBuchung.AktPeriode.JahrID);
                // Only the amount column for the chosen side is written; the other column is not
                // part of the insert.
                this.buchungsVorgangID = dbConn.InsertValues_ID("buchungsvorgang", new Parameter("BuchungID", aktBuchung.ID),
                               new Parameter("aBelegNr1", aktBuchung.Belegnummer1), new Parameter("aBelegNr2", aktBuchung.Belegnummer2), new Parameter("Nummer", nummer), new Parameter("Konto", konto.KontoNr), new Parameter("GegenKonto", gegenKonto.KontoNr),
                    new Parameter("eKontoArtKonto", konto.KontoArt), new Parameter("eKontoArtGegenKonto", gegenKonto.KontoArt), new Parameter("SteuerschluesselID", this.Steuerschlüssel),
                    new Parameter("fpSteuersatz", steuersatz), new Parameter("KostenstelleID", KST), new Parameter("KostentraegerID", KTR), new Parameter("aBuchungsText", buchungText),
                    new Parameter(kontoSeite == KontoSeite.Soll ? "fpUmsatzSoll" : "fpUmsatzHaben", betrag));
                // The account is recreated through the factory before posting. Non-opening-balance
                // bookings post turnover; opening-balance bookings post the prior-year
                // carry-forward when the period status is LtzMonVorjahr or the year-end closing is
                // provisional, and the regular carry-forward otherwise. KorrekturKontenErstellen
                // mirrors this three-way choice.
                konto = KontoFactory.CreateKonto(Benutzerverwaltung.User.Current, konto.KontoNr, konto.KontoArt);
                /// wenn es sich um einen Saldenvortrag aus der Eröffnungsbilanz handelt,
                /// soll nur der Saldenvortrag gebucht werden,
                /// wenn es um Saldenvorträge für den letzten Monat des Vorjahres geht, werden die Salden der  
                /// letztjährigen Monate Dez wieder aufgelöst
                if (aktBuchung.Herkunft != Herkunft.Eröffnungsbilanz)
                    konto.UmsatzBuchen(betrag, kontoSeite, aktBuchung.AktPeriode);
                /// zur Erklärung hierzu, wenn der Saldenvortrag aus der Eröffnungsbilanz noch nicht 
                /// gebucht wurde, aber ein Vortrag aus dem letzten Ltz des Vorjahres vorgenommen  wird,
                /// dann wird der Saldenvortrag aus der Eröffnungsbilanz gebucht, da ansonsten ein Ausweis 
                /// eines GuV-Konto in der Bilanz erfolgt. Wenn der Saldenvortrag aus der Eröffnungsbilanz
                /// bereits gebucht wurde, kommt der aktuelle BuchungsvorgangsDatensatz nicht hier rein, da
                /// dann der Haken für die Eröffnungsbilanz nicht gesetzt wird.
                else if (aktBuchung.AktPeriode.PeriodeStatus == BPStatus.LtzMonVorjahr || aktBuchung.AktPeriode.Jahresabschluss == Jahresabschluss.Vorläufig)
                    konto.SaldenvortragVorjahrBuchen(betrag, kontoSeite, aktBuchung.AktPeriode);
                else
                    konto.SaldenvortragBuchen(betrag, kontoSeite, aktBuchung.AktPeriode);
            }
            catch (ApplicationException e)
            {
                // Only ApplicationException is caught here and rethrown with its message passed
                // through Translate; other exception types pass through unchanged.
                throw new ApplicationException(Sprachtools.Translate("{0}", e.Message));
            }
        }
        #endregion

        #region Eigenschaften

        public string Belegnummer1
        {
            get
            {
                return belegnummer1;
            }
        }
        public string Belegnummer2
        {
            get
            {
                return belegnummer2;
            }
        }
        public string BuchungText
        {
            get
            {
                return buchungText;
            }
        }
        public int GegenKontoID
        {
            get
            {
                return gegenKontoID;
            }
        }
        public int ID
        {
            get
            {
                return buchungsVorgangID;
            }
        }
        public int KontoID
        {
            get
            {
                return kontoID;
            }
        }

        /// <summary>
        /// int.Parse throws when the stored running number is not an integer string.
        /// </summary>
        public int Nummer
        {
            get
            {
                return int.Parse(nummer.Nummer);
            }
        }
        public decimal Steuersatz
        {
            get { return steuersatz; }
        }
        /// <summary>
        /// The getter creates the tax key from stSchlID on first access when no object is cached
        /// and the ID is valid. Assigning null clears the cached object but keeps stSchlID, so a
        /// later get loads by that ID again when it is valid.
        /// </summary>
        public Steuerschlüssel Steuerschlüssel
        {
            get
            {
                if (stSchl == null && stSchlID.IsValidID())
                    stSchl = new Steuerschlüssel(Benutzerverwaltung.User.Current, stSchlID);
                return stSchl;
            }
            set
            {
                stSchl = value;
                if (stSchl != null)
                    stSchlID = stSchl.ID;
            }
        }

        /// <summary>
        /// Each access builds a new account object from kontoID and kontoArtKonto, so repeated uses
        /// within one method work on separate instances.
        /// </summary>
        public IKontoInterface Konto
        {
            get
            {
                return KontoFactory.CreateKonto(user, kontoID, kontoArtKonto);
            }
        }
        public IKontoInterface GegenKonto
        {
            get
            {
                return KontoFactory.CreateKonto(user, gegenKontoID, kontoArtGKonto);
            }
        }
        public KontoArt KontoArtKonto
        {
            get
            {
                return kontoArtKonto;
            }
        }
        public KontoArt KontoArtGKonto
        {
            get
            {
                return kontoArtGKonto;
            }
        }
        public decimal UmsatzHaben
        {
            get
            {
                return umsatzHaben;
            }
        }
        public decimal UmsatzSoll
        {
            get
            {
                return umsatzSoll;
            }
        }
        #endregion

        #region Methoden

        /// <summary>
        /// Reverses the account posting made at creation, choosing turnover, prior-year
        /// carry-forward or regular carry-forward by the same booking origin and period tests. The
        /// booking's period must be in the same state as when the line was created to pick the
        /// matching reversal. If both amounts are 0, a Haben removal of 0 is issued.
        /// </summary>
        public void KorrekturKontenErstellen(Standardbuchung aktBuchung)
        {
            // Ordinary lines are reversed as turnover, matching the posting in the constructor.
            if (aktBuchung.Herkunft != Herkunft.Eröffnungsbilanz)
            {
                if (umsatzSoll != 0)
                    Konto.UmsatzLöschen(umsatzSoll, KontoSeite.Soll, aktBuchung.AktPeriode);
                else
                    Konto.UmsatzLöschen(umsatzHaben, KontoSeite.Haben, aktBuchung.AktPeriode);
            }
            else if (aktBuchung.Herkunft == Herkunft.Eröffnungsbilanz)
            {
                // Schaut, ob der Saldenvortrag aus dem letzte Ltz des Vorjahres oder aus dem aktuellen Jahr
                if (aktBuchung.AktPeriode.PeriodeStatus == BPStatus.LtzMonVorjahr || aktBuchung.AktPeriode.Jahresabschluss == Jahresabschluss.Vorläufig)
                {
                    if (umsatzSoll != 0)
                        Konto.SaldenvortragVorjahrLöschen(umsatzSoll, KontoSeite.Soll, aktBuchung.AktPeriode);
                    else
                        Konto.SaldenvortragVorjahrLöschen(umsatzHaben, KontoSeite.Haben, aktBuchung.AktPeriode);
                }
                else
                {
                    if (umsatzSoll != 0)
                        Konto.SaldenvortragLöschen(umsatzSoll, KontoSeite.Soll, aktBuchung.AktPeriode);
                    else
                        Konto.SaldenvortragLöschen(umsatzHaben, KontoSeite.Haben, aktBuchung.AktPeriode);
                }
            }
        }
        /// <summary>
        /// Deletes every line that belongs to the booking, not only this one, and passes the number
        /// of deleted rows to the renumbering.
        /// </summary>
        public void Löschen(Standardbuchung aktBuchung)
        {
            int counter = dbConn.DeleteMultipleRows("buchungsvorgang", "BuchungID=" + aktBuchung.ID);
            NummernAktualisieren(aktBuchung, counter);
        }
        private void NummernAktualisieren(Standardbuchung aktBuchung, int count)
        {
            string alleMax = Benutzerverwaltung.User.Current.Datenbankverbindung.gettext("select max(buchungvorgangID) from buchungsvorgang bv left join buchung b on b.buchungiD=bv.BuchungID left join buchungsperiode bp on bp.periodeID=b.periodeID where bv.BuchungID >" + aktBuchung.ID + " and jahrID=" + aktBuchung.AktPeriode.JahrID + " group by jahrID", new Parameter[0]);
            string neuNrsql = "update buchungsvorgang set Nummer = nummer -" + count + " where buchungvorgangID >" + this.ID;
            // alleMax is null when no later posting exists in the same year. Nothing is then
            // renumbered.
            if (alleMax == null)
                return;
            neuNrsql += " and buchungvorgangID <=" + alleMax;
            Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery(neuNrsql, new Parameter[0]);
        }

        /// <summary>
        /// Removes this line's amounts from its cost centre and cost unit, both handled through the
        /// Kostenstelle class. This happens only when the main account is a Sachkonto; both Soll
        /// and Haben amounts are passed for the given period.
        /// </summary>
        public void KSTBuchenLöschen(BuchungPeriode buchPeriode)
        {
            if (kstID.IsValidID() && Konto.KontoArt == KontoArt.Sachkonto)
            {
                Kostenstelle kst = new Kostenstelle(user, kstID);
                kst.UmsatzLöschen((SachKonto)Konto, umsatzSoll, umsatzHaben, buchPeriode);
            }
            if (ktrID.IsValidID() && Konto.KontoArt == KontoArt.Sachkonto)
            {
                Kostenstelle ktr = new Kostenstelle(user, ktrID);
                ktr.UmsatzLöschen((SachKonto)Konto, umsatzSoll, umsatzHaben, buchPeriode);
            }
        }

        /// <summary>
        /// Replaces the stored text but keeps a known prefix, checked in this order: "Skonto",
        /// ".aus ", " aus ", "MwSt. ", "VorSt. ". For example, "Skonto 2% Rechnung 17" with text
        /// "neu" becomes "Skonto neu". The MwSt. and VorSt. cases replace the whole text with a
        /// fixed prefix and the new text. When no marker matches, the new text is stored as given.
        /// </summary>
        public void SpeichernKorrektur(string text)
        {
            string aktText = dbConn.gettext("select aBuchungsText from Buchungsvorgang where BuchungvorgangID =" + ID, new Parameter[0]);
            if (aktText.IndexOf("Skonto") > -1)
                text = aktText.Substring(0, aktText.IndexOf("Skonto") + 6) + " " + text;
            else if (aktText.IndexOf(".aus ") > -1)
                text = aktText.Substring(0, aktText.IndexOf(".aus ") + 5) + " " + text;
            else if (aktText.IndexOf(" aus ") > -1)
                text = aktText.Substring(0, aktText.IndexOf(" aus ") + 5) + " " + text;
            else if (aktText.IndexOf("MwSt. ") > -1)
                text = "MwSt.aus " + text;
            else if (aktText.IndexOf("VorSt. ") > -1)
                text = "VSt.aus " + text;
            dbConn.UpdateValues("Buchungsvorgang", "BuchungvorgangID ="+ID, new Parameter("aBuchungsText", text));
        }

        /// <summary>
        /// Writes only to the database; the buchungText field keeps its old value.
        /// </summary>
        public void SpeichernBuchungstext(string text)
        {
            dbConn.UpdateValues("Buchungsvorgang", "BuchungvorgangID =" + ID, new Parameter("aBuchungsText", text));
        }

        /// <summary>
        /// Overwrites both document numbers of this row in the database; the belegnummer fields are
        /// not updated.
        /// </summary>
        public void SpeichernBelegNr(string belegNr1, string belegNr2)
        {
            dbConn.UpdateValues("Buchungsvorgang", "BuchungvorgangID =" + ID, new Parameter("aBelegNr1", belegNr1), new Parameter("aBelegNr2", belegNr2));
        }

        #endregion
    }
}
