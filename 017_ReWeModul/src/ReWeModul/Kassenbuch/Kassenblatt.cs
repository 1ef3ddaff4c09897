/*
 * Manages one cash sheet of a cash book as a row in the kassenblatt table, holding an opening
 * balance, income and expense totals and a closing balance. The constructor that takes a cash book
 * checks for open sheets, picks the current or the following booking period and inserts the row at
 * once. The constructor that takes an ID loads an existing row. Edits are guarded by a
 * DataRowLocker: QueryEditmode takes the lock and reloads the row, and LeaveEditmode releases it.
 * The two posting methods turn a sales document into an invoice or credit note, link it to an open
 * item and post a Standardbuchung; the cash path also writes a Kassenbeleg and refreshes the sheet
 * and cash book totals. Verbuchen, Abschließen and WiederÖffnen write the status columns straight
 * to the row.
 */
using BuchungModul;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul.Base;
using FiBuModul.Sachkonto;
using FiBuModul.Zahlungsbedingungen;
using ReWeModul.Buchung.Data;
using ReWeModul.Sitzung;
using WaWi.Belege.Base;
using WaWi.Belege.Interfaces;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.LaufendeNummern;
using WindowsControlLibrary.Misc;

namespace ReWeModul.Kassenbuch;
/// <summary>
/// Most fields mirror columns of the kassenblatt row. Load fills them, and the insert in the
/// constructor and Save(bool) write them back. An ID field holding 0 means not set, and the lazy
/// properties use DatensatzToolkit.IsValidID to decide whether to load.
/// </summary>
public class Kassenblatt: ILockableDatensatz {
    private bool abgeschlossen;
    /// <summary>
    /// Ausrechnen_Kassenblatt keeps these consistent as endbestand = anfangsbestand +
    /// einnahmenBetrag - ausgabenBetrag; for example 100 + 50 - 20 = 130. The Anfangsbestand and
    /// Endbestand setters store their value without recomputing the others.
    /// </summary>
    private decimal anfangsbestand, ausgabenBetrag, einnahmenBetrag, endbestand;
    private string bezeichnung;
    private BelegController belegController;
    private FiBuModul.Buchungsperiode.BuchungPeriode buchPeriode;
    private bool deleted;
    private DB_Connection dbConn;
    private bool isNew, modified;
    private LaufendeNummer nummer;
    private Kassenbuch kassenbuch;
    private FiBuModul.Base.IKontoInterface sachkonto;
    private ReWeModul.Sitzung.Sitzung sitzung;
    /// <summary>
    /// The row locker is keyed by kassenblattID, so both constructors create it only after the ID
    /// is known. Editiermodus and QueryEditmode dereference it without a null check.
    /// </summary>
    public DataRowLocker rowVersionInfo;
    /// <summary>
    /// Cache filled by Kassenbelege(), which rebuilds it from the database on every call.
    /// </summary>
    private List<Kassenbeleg> kassenbelege;
    private ZephirDate dateEroeffnet, dateVerbucht;
    private Token token;
    private User user;
    private bool verbucht;
    private int geoeffnetBearbeiterID, kassenblattID, kassenbuchID, kontoID, periodeID, verbuchtBearbeiterID;
    private string kommentar, kontoNr;

    #region Konstruktoren

    /// <summary>
    /// Creates and inserts a new sheet for the given cash book. It refuses when the book already
    /// has an unposted sheet, and otherwise chooses the booking period from the sheets that already
    /// exist.
    /// </summary>
    public Kassenblatt(User User, Kassenbuch Kassenbuch) {
        // AnzahlKassenblätter counts sheets of this book with bVerbucht=0, so any unposted sheet,
        // whether open or closed, blocks a new one.
        if (AnzahlKassenblätter(Kassenbuch.ID) != 0) {
            throw new ZephirIllegalOperationException(Sprachtools.Translate("Für das Kassenbuch existiert bereits ein offenes (nicht verbuchtes) Kassenblatt.\nPro Kassenbuch ist nur 1 offenes Kassenblatt zulässig."));
        }

        // A nonzero result is treated as an existing sheet for that period, which is how the
        // branches below read it.
        var idAktPeriode = Kassenbuch.GetKassenblattID(FiBuModul.Buchungsperiode.BuchungPeriode.GetAktBuchungsPeriode().ID);
        var idFolgePeriode = Kassenbuch.GetKassenblattID(FiBuModul.Buchungsperiode.BuchungPeriode.GetFolgeBuchungsPeriode().ID);

        // Case table: sheets in both periods throws; a sheet only in the current period moves the
        // new one to the following period; a sheet only in the following period uses the current
        // one; no sheet in either uses the current period. The two middle cases show an
        // information box owned by the main window before going on.
        if ((idAktPeriode != 0) && (idFolgePeriode != 0)) {
            throw new ZephirIllegalOperationException(Sprachtools.Translate("Für die aktuelle Periode sowie die Folgeperiode existiert jeweils schon ein offenes Kassenblatt.\r\nPro Kassenbuch sind nur 2 offene Kassenblätter zulässig."));
        } else {
            if ((idAktPeriode != 0) && (idFolgePeriode == 0)) {
                MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Für die aktuelle Periode existiert bereits ein Kassenblatt. Ein neues Kassenblatt lässt sich nur für die Folgeperiode anlegen."), Sprachtools.Translate("Existierende Kassenblätter"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                // The BuchPeriode setter also sets periodeID, and that ID is the value the insert
                // below writes.
                BuchPeriode = FiBuModul.Buchungsperiode.BuchungPeriode.GetFolgeBuchungsPeriode();
            } else if ((idAktPeriode == 0) && (idFolgePeriode != 0)) {
                MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Für die Folgeperiode existiert bereits ein Kassenblatt. Ein neues Kassenblatt lässt sich nur für die aktuelle Periode anlegen."), Sprachtools.Translate("Existierende Kassenblätter"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                BuchPeriode = FiBuModul.Buchungsperiode.BuchungPeriode.GetAktBuchungsPeriode();
            } else {
                BuchPeriode = FiBuModul.Buchungsperiode.BuchungPeriode.GetAktBuchungsPeriode();
            }
        }

        this.user = User;
        isNew = true;
        // All later database calls of this instance go through the creating user's connection.
        dbConn = user.Datenbankverbindung;
        geoeffnetBearbeiterID = user.UserID;
        verbuchtBearbeiterID = 0;
        // The opening date comes from the database server clock, so sheets opened at different
        // workstations share one time base.
        dateEroeffnet = new ZephirDate(dbConn.GetDateTime());
        this.kassenbuch = Kassenbuch;
        // The Sachkonto setter also fills kontoID and kontoNr, which the insert needs.
        Sachkonto = kassenbuch.Sachkonto;
        // The new sheet starts from the cash book's closing balance, and with no receipts yet the
        // closing balance equals the opening balance.
        anfangsbestand = kassenbuch.Endbestand;
        endbestand = anfangsbestand;
        verbucht = false;
        // Supplies the value of the Nummer column; the Nummer property converts it to an int for
        // the insert.
        nummer = new LaufendeNummer(dbConn, false, "kassenblatt", "Nummer", " 1=1", false);

            // The row is written at construction time, so a new sheet exists in the database
            // before any Save; Reject deletes it again while isNew is set. The income and expense
            // totals are still 0 here, and bezeichnung and kommentar are stored as empty strings
            // because they are not yet assigned.
            kassenblattID = dbConn.InsertValues_ID("kassenblatt",
                new DatabaseLibrary.Parameter("GeoeffnetBearbeiterID", GeoeffnetBearbeiter.UserID),
                new DatabaseLibrary.Parameter("dateEroeffnet", dateEroeffnet),
                new DatabaseLibrary.Parameter("bVerbucht", verbucht),
                new DatabaseLibrary.Parameter("KassenbuchID", kassenbuch.ID),
                new DatabaseLibrary.Parameter("PeriodeID", periodeID),
                new DatabaseLibrary.Parameter("fpEinnahme_Betrag", einnahmenBetrag),
                new DatabaseLibrary.Parameter("fpAusgabe_Betrag", ausgabenBetrag),
                new DatabaseLibrary.Parameter("fpAnfangsbestand", anfangsbestand),
                new DatabaseLibrary.Parameter("fpEndbestand", endbestand),
                new DatabaseLibrary.Parameter("aBezeichnung", bezeichnung ?? ""),
                new DatabaseLibrary.Parameter("aKommentar", kommentar ?? ""),
                new DatabaseLibrary.Parameter("KontoID", kontoID),
                new DatabaseLibrary.Parameter("aKontoNr", kontoNr),
                new DatabaseLibrary.Parameter("Nummer", Nummer));

        // Created after the insert because the locker needs the generated KassenblattID.
        rowVersionInfo = CreateDataRowLocker();
        belegController = BelegController.CreateBelegControllerWeak();
        token = new();
    }

    /// <summary>
    /// Loads an existing sheet. Load throws ZephirRecordNotFoundException when no row has this ID,
    /// so the locker and controller are only created for a row that exists.
    /// </summary>
    public Kassenblatt(User User, int ID) {
        user = User;
        dbConn = user.Datenbankverbindung;
        kassenblattID = ID;
        Load();
        rowVersionInfo = CreateDataRowLocker();
        belegController = BelegController.CreateBelegControllerWeak();
        token = new();
    }

    #endregion

    #region Eigenschaften
    /// <summary>
    /// The getter builds a new period object from the database on every read while periodeID is
    /// valid, using User.Current rather than this sheet's user. Assigning null stores periodeID 0.
    /// </summary>
    public FiBuModul.Buchungsperiode.BuchungPeriode BuchPeriode {
        get {
            if (DatabaseLibrary.Base.DatensatzToolkit.IsValidID(periodeID)) {
                buchPeriode = new(User.Current, periodeID);
            }
            return buchPeriode;
        }
        set {
            buchPeriode = value;
            periodeID = buchPeriode is null ? 0 : buchPeriode.ID;
        }
    }

    /// <summary>
    /// A sheet built by the inserting constructor already holds the book object; a loaded sheet
    /// creates it on first access from kassenbuchID.
    /// </summary>
    public Kassenbuch Kassenbuch {
        get {
            if (kassenbuch == null && DatabaseLibrary.Base.DatensatzToolkit.IsValidID(kassenbuchID)) {
                kassenbuch = new Kassenbuch(user, kassenbuchID);
            }
            return kassenbuch;
        }
    }

    /// <summary>
    /// Returns a newly built User on every read, or null when no valid ID is stored.
    /// </summary>
    public User GeoeffnetBearbeiter {
        get {
            if (DatabaseLibrary.Base.DatensatzToolkit.IsValidID(geoeffnetBearbeiterID) == false) return null;
            return new User(user, geoeffnetBearbeiterID);
        }
    }

    /// <summary>
    /// The getter loads the account only once, while the cached field is null. Both paths build
    /// kontoNr as the translated "S" prefix followed by the account number, the text that goes into
    /// aKontoNr.
    /// </summary>
    public FiBuModul.Base.IKontoInterface Sachkonto {
        get {
            if (sachkonto == null && DatabaseLibrary.Base.DatensatzToolkit.IsValidID(kontoID)) {
                sachkonto = new SachKonto(kontoID);
                kontoNr = Sprachtools.TranslateDom(Domain.Fibu, "S") + sachkonto.KontoNr.ToString();
            }
            return sachkonto;
        }
        set {
            sachkonto = value;
            if (sachkonto == null) {
                kontoID = 0;
                kontoNr = "";
            } else {
                kontoID = sachkonto.ID;
                kontoNr = Sprachtools.TranslateDom(Domain.Fibu, "S") + sachkonto.KontoNr.ToString();
            }
        }
    }

    public ReWeModul.Sitzung.Sitzung Sitzung {
        get { return sitzung; }
        set {
            sitzung = value;
        }
    }

    /// <summary>
    /// Null until the sheet has been posted or closed, because verbuchtBearbeiterID stays 0 until
    /// then.
    /// </summary>
    public User VerbuchtBearbeiter {
        get {
            if (DatabaseLibrary.Base.DatensatzToolkit.IsValidID(verbuchtBearbeiterID) == false) return null;
            return new User(user, verbuchtBearbeiterID);
        }
    }

    public ZephirDate DateEroeffnet {
        get { return dateEroeffnet; }
    }

    public ZephirDate DateVerbucht {
        get { return dateVerbucht; }
    }

    #endregion

    #region ILockableDatensatz-Implementierung

    public bool Abgeschlossen {
        get { return abgeschlossen; }
        set { abgeschlossen = value; }
    }

    public bool Deleted {
        get { return deleted; }
    }

    /// <summary>
    /// Reflects whether this instance currently holds the row lock.
    /// </summary>
    public bool Editiermodus {
        get { return rowVersionInfo.Editiermodus; }
    }

    /// <summary>
    /// Counts unposted receipts of this sheet on each read, so a sheet with no receipts also yields
    /// true.
    /// </summary>
    public bool EinträgeVerbucht {
        get { return Convert.ToInt32(dbConn.getScalar("SELECT COUNT(*) FROM kassenbeleg WHERE bVerbucht=0 AND KassenblattID=" + kassenblattID.ToString())) == 0; }
    }

    public bool IsNew {
        get { return isNew; }
    }

    public bool Modified {
        get { return modified; }
    }

    /// <summary>
    /// True when no booking reached through this sheet's receipts still has eStapelKennzeichen 0.
    /// Kassenblattsitzung_abschließen sets those bookings to 1, after which this returns true.
    /// </summary>
    public bool SitzungenAbgeschlossen {
        get { return Convert.ToInt32(dbConn.getScalar("SELECT COUNT(*) FROM sitzung s JOIN buchung b ON s.SitzungID=b.SitzungID JOIN kassenbeleg k ON b.KassenbelegID=k.KassenbelegID   " +
                                                              "WHERE b.eStapelKennzeichen=" + 0.ToString() + " AND k.KassenblattID=" + kassenblattID.ToString())) == 0; }
    }

    /// <summary>
    /// Changes only the in-memory state. Setting true stamps the posting date from the server once
    /// and keeps an existing date; setting false clears it. Verbuchen and WiederÖffnen write the
    /// flag to the database themselves.
    /// </summary>
    public bool Verbucht {
        get { return verbucht; }
        set {
            verbucht = value;
            if (verbucht) {
                if (dateVerbucht == null) dateVerbucht = new ZephirDate(user.Datenbankverbindung.GetDateTime());
            } else {
                dateVerbucht = null;
            }
        }
    }

    /// <summary>
    /// True as soon as one receipt of this sheet is posted; Delete refuses in that case.
    /// </summary>
    public bool VerbuchteEinträge {
        get { return Convert.ToInt32(dbConn.getScalar("SELECT COUNT(*) FROM kassenbeleg WHERE bVerbucht=1 AND KassenblattID=" + ID.ToString())) > 0; }
    }

    #endregion

    public decimal Anfangsbestand {
        get { return anfangsbestand; }
        set { anfangsbestand = value; }
    }

    public decimal AusgabenBetrag {
        get { return ausgabenBetrag; }
    }

    public decimal EinnahmenBetrag {
        get { return einnahmenBetrag; }
    }

    public decimal Endbestand {
        get { return endbestand; }
        set { endbestand = value; }
    }

    public int ID {
        get { return kassenblattID; }
    }

    /// <summary>
    /// LaufendeNummer keeps the number as a string, so both directions convert; the getter throws
    /// if the stored text is not numeric.
    /// </summary>
    public int Nummer {
        get { return Convert.ToInt32(nummer.Nummer); }
        set { nummer.Nummer = value.ToString(); }
    }

    public int PeriodeID {
        get { return periodeID; }
        set { periodeID = value; }
    }

    public int VerbuchtBearbeiterID {
        get { return verbuchtBearbeiterID; }
        set { verbuchtBearbeiterID = value; }
    }

    /// <summary>
    /// Compares the opening balance with the fpEndbestand of the sheet having the next lower
    /// KassenblattID in the same book. It returns an error text when they differ and an empty
    /// string when they match or no earlier sheet exists. Example: previous closing 250.00 and this
    /// opening 240.00 gives the message.
    /// </summary>
    public string AnfangsbestandSoll {
        get {
            var obj = dbConn.getScalar("SELECT fpEndbestand FROM kassenblatt WHERE KassenblattID<" + kassenblattID.ToString() + " AND KassenbuchID=" + kassenbuchID.ToString() + " ORDER BY KassenblattID DESC LIMIT 1");
            if ((obj != null) && (Convert.ToDecimal(obj) != anfangsbestand))
                return Sprachtools.Translate("Der Anfangsbestand ({0}) stimmt nicht mit dem Endbestand des vorherigen Kassenblattes ({1}) überein!\n", anfangsbestand, Convert.ToDecimal(obj));
            else
                return "";
        }
    }

    public string Bezeichnung {
        get { return bezeichnung; }
        set { bezeichnung = value; }
    }

    public string Kommentar {
        get { return kommentar; }
        set { kommentar = value; }
    }

    /// <summary>
    /// Combines the two flags into four labels: posted without closing, posted and closed, open,
    /// and closed but not posted.
    /// </summary>
    public string Status {
        get {
            if (verbucht) {
                if (!abgeschlossen) return Sprachtools.Translate("Gebucht");
                else return Sprachtools.Translate("Abgeschlossen und gebucht");
            } else {
                if (!abgeschlossen) return Sprachtools.Translate("Offen");
                else return Sprachtools.Translate("Abgeschlossen");
            }
        }
    }

    /// <summary>
    /// Marks the sheet as closed and records the closing user and server time in the posting
    /// columns, but leaves bVerbucht untouched. It does not take the lock itself; Modify updates
    /// the row version held by the locker.
    /// </summary>
    public void Abschließen() {
        abgeschlossen = true;
        verbuchtBearbeiterID = user.UserID;
        dateVerbucht = new ZephirDate(user.Datenbankverbindung.GetDateTime());

        user.Datenbankverbindung.UpdateValues("kassenblatt", "KassenblattID=" + ID.ToString(),
            new DatabaseLibrary.Parameter("bAbgeschlossen", abgeschlossen),
            new DatabaseLibrary.Parameter("VerbuchtBearbeiterID", user.UserID),
            new DatabaseLibrary.Parameter("dateVerbucht", dateVerbucht));

        rowVersionInfo.Modify();
        modified = false;
        isNew = false;
    }

    /// <summary>
    /// Recomputes the totals from this sheet's receipts, writes them to the row and returns the new
    /// closing balance. When the sheet has no receipts, the inner join with GROUP BY returns no row
    /// and both totals fall back to 0.
    /// </summary>
    public decimal Ausrechnen_Kassenblatt() {
        try {
            var statement =
                "SELECT SUM(e.fpEinnahmen) AS Einnahmen,SUM(e.fpAusgaben) AS Ausgaben " +
                "FROM kassenblatt k " +
                "JOIN kassenbeleg e ON k.KassenblattID=e.KassenblattID " +
                "WHERE k.KassenblattID=" + kassenblattID.ToString() + " GROUP BY k.KassenblattID";
            using (var re = dbConn.getResultReaderEx(statement)) {
                if (!re.Read()) {
                    einnahmenBetrag = 0;
                    ausgabenBetrag = 0;
                } else {
                    // GetNullsafeDecimal covers receipts whose amount columns hold NULL.
                    einnahmenBetrag = re.GetNullsafeDecimal("Einnahmen");
                    ausgabenBetrag = re.GetNullsafeDecimal("Ausgaben");
                }
            }

            // Example: opening 100, receipts with income 50 and expense 20 give a closing balance
            // of 130.
            endbestand = anfangsbestand + einnahmenBetrag - ausgabenBetrag;

            dbConn.UpdateValues("kassenblatt", "KassenblattID=" + kassenblattID.ToString(),
                new DatabaseLibrary.Parameter("fpEinnahme_Betrag", einnahmenBetrag),
                new DatabaseLibrary.Parameter("fpAusgabe_Betrag", ausgabenBetrag),
                new DatabaseLibrary.Parameter("fpEndbestand", endbestand));
        } catch (ApplicationException appEx) {
            throw appEx;
        }

        return endbestand;
    }

    /// <summary>
    /// Erstellt eine neue Buchung für die EC-Karte.
    /// </summary>
    public IBeleg BelegBargeldlosBuchen(BelegBase Beleg, decimal Zahlbetrag, decimal Skonto, FiBuModul.Base.ZahlungsArt Zahlungsart, BelegController Belegcontroller, Token Token, BelegTyp NextBelegTyp) {
        // ae records whether this call has to take the lock, and the finally block releases it
        // only in that case. A caller that already holds edit mode keeps it after the call.
        var ae = !Editiermodus;
        // QueryEditmode also reloads the row from the database, which discards unsaved in-memory
        // changes of this sheet.
        QueryEditmode();
        try {

        var isRetourebon = false;

        BelegBase? BelegNach;
        // An invoice is posted as it is. Any other type is fully transferred first: return orders
        // become a credit note and everything else becomes an invoice.
        if (Beleg.BelegTyp == BelegTyp.Rechnung) {
            BelegNach = Beleg;
        } else {
            Belegüberführung bÜ = new();
            isRetourebon = BelegTypen.IstRücknahmeauftrag(Beleg.BelegTyp);
            BelegNach = bÜ.Komplettüberführung(null, Beleg, isRetourebon ? BelegTyp.Gutschrift : BelegTyp.Rechnung, true, false, Belegcontroller, Token);
        }

        // A null transfer result fails this test and throws; the AktionID entries 1 to 4 in Data
        // tell the caller which step failed.
        if (BelegNach is BelegBase) {
            BelegNach.TypSchlüssel = TypSchlüssel.Verkauf;

            BelegNach.Abgeschlossen = true;
            var zb = BelegNach.Zahlungsbedingung;

            // EC Karte
            var sqlEC = dbConn.getScalar(@"SELECT ZBedID FROM zahlungsbedingungen WHERE ((aBezeichnung LIKE BINARY '% EC') OR (aBezeichnung LIKE BINARY '%EC %') OR (aBezeichnung LIKE BINARY '%EC-%') OR (aBezeichnung LIKE '%Electronic Cash%') OR (aBezeichnung LIKE '%girocard%'))" +
                (Skonto != decimal.Zero && (zb.SkontoSatz != decimal.Zero || zb.SkontoSatz2 != decimal.Zero) ? " AND aBezeichnung LIKE '%" + DbTools.Escape(zb.ToString()!) + "%'" : "")
                + @" LIMIT 1");
            // The query above looks for a payment term whose name marks EC or girocard; the "EC"
            // patterns use LIKE BINARY and so match case-sensitively. When a discount is given and
            // the original term has a discount rate, the name must also contain the original
            // term's text. If nothing matches, a copy of the original term is saved as "EC-Karte
            // (...)". That name contains "EC-", so the '%EC-%' pattern finds it on later calls.
            if (sqlEC is null) {
                var z = new Zahlungsbedingung(user);
                z.WerteÜbernehmen(zb);
                z.Bezeichnung = "EC-Karte (" + zb.Bezeichnung + ")";
                z.Save();
                BelegNach.Zahlungsbedingung = z;
            } else {
                BelegNach.Zahlungsbedingung = new Zahlungsbedingung(user, Convert.ToInt32(sqlEC));
            }
            BelegNach.Zahlungsart = Zahlungsart;
            BelegNach.Save();
        } else throw new Exception(Sprachtools.Translate("Beleg konnte nicht überführt werden."))
                { Data = { { "AktionID", 1 }, { "Aktion", "AU in RE überführen" } } };


        // For a sale followed by an invoice the text reads "Zahlung K<partner>/RNr.<number of the
        // source document>/ZB <amount> (<payment method>)" with the amount formatted "n2".
        // Otherwise it reads "Kassenbon" or "Retourebon" with the number of the resulting
        // document.
        var bezeichnung = !isRetourebon && NextBelegTyp == BelegTyp.Rechnung
            ? Sprachtools.Translate("Zahlung {0}/RNr.{1}/ZB {2} ({3})",
                Sprachtools.TranslateDom(Domain.fibu, "K") + BelegNach.Geschäftspartner.Nummer, Beleg.BelegNummer, Zahlbetrag.ToString("n2"), Zahlungsart.Bezeichnung)
            : $"{(isRetourebon ? Sprachtools.Translate("Retourebon") : Sprachtools.Translate("Kassenbon"))} {BelegNach.BelegNummer} ({Zahlungsart.Bezeichnung})";

        // Buchung erstellen
        var jetzt = dbConn.GetDateTime();
        // Both dates come from the server clock. Tax is set to 0 with no tax key, because this
        // booking only settles the payment.
        var buchung = new Standardbuchung(user)
        {
            Belegdatum = jetzt,
            SteuerBetrag = { [0] = 0 },
            SitzungID = sitzung.ID,
            AktSitzung = sitzung,
            AusgangBuchText = bezeichnung,
            BuchungText = bezeichnung,
            Fakturahinweis = BelegNach.Fakturahinweis,
            BuchungDatum = jetzt,
            AktPeriode = sitzung.AktPeriode,
            Belegnummer1 = BelegNach.BelegNummer.ToString(),
            Belegnummer2 = BelegNach.BelegNummer2,
            AktStSchl = null,
            DatevSchl = 0
        };
        buchung.UrsprungsBelegnummer1 = buchung.Belegnummer1;
        if (Skonto != 0) {
            buchung.SkontoEin = true;
            buchung.SkontoBetrag = Skonto;
        }

        var fiBuParam = FiBuModul.FiBuEinrichtung.FiBuParameter.GetFibuParameter();
        // The cash clearing account is used when it is set in the FiBu parameters; otherwise the
        // general clearing account is used.
        var kforkasse = fiBuParam.PostenkontoKasse;

        // For a sale the clearing account is debited and the customer account credited. A credit
        // note reverses the sides.
        if (isRetourebon) {
            buchung.KontoHaben = kforkasse ?? fiBuParam.Postenkonto;
            buchung.KontoSoll = BelegNach.Geschäftspartner.PersonKonto;
        } else {
            buchung.KontoHaben = BelegNach.Geschäftspartner.PersonKonto;
            buchung.KontoSoll = kforkasse ?? fiBuParam.Postenkonto;
        }

        // The amount is stored unsigned and the direction comes only from the debit and credit
        // sides; for example -30 is booked as 30.
        buchung.Betrag = Math.Abs(Zahlbetrag);
        buchung.Herkunft = Herkunft.Kasse;
        buchung.UrBelegID = BelegNach.ID;
        buchung.ZahlungsArt = Zahlungsart;
        buchung.Zahlungsbedingung = BelegNach.Zahlungsbedingung;

        #region EC-Karte verbuchen
        // A source document that is already posted already has an open item, so the open item with
        // status offen, the matching type and the source document number is looked up. Rechnung
        // searches invoice items, and any other source type searches credit-note items.
        if (Beleg.Verbucht) {
            var opID = dbConn.getScalar("SELECT OPID FROM offene_posten WHERE eStatus=" + ((int)ReWeModul.Buchung.Data.OPStatus.offen).ToString()
                     + " AND eOPTyp=" + ((Beleg.BelegTyp == BelegTyp.Rechnung) ? (int)OPTyp.Rechnung : (int)OPTyp.Gutschrift) + " AND aBelegNr1=" + Beleg.BelegNummer.ToString() + " LIMIT 1");
            // Before throwing, the resulting document leaves its edit mode so it is not left
            // locked.
            if (opID == null) {
                var ex = new Exception(Sprachtools.Translate("Der Offene Posten für diese Rechnung konnte nicht gefunden werden.\nDie Zahlung muss seperat gebucht werden!"));
                if (BelegNach is not null) {
                    BelegNach.LeaveEditmode();
                    ex.Data.Add("BelegID", BelegNach.ID);
                }
                ex.Data.Add("AktionID", 2);
                ex.Data.Add("Aktion", "OP suchen");
                throw ex;
            } else {
                // Der OP quasi mit BuchungArray verbinden
                buchung.OPs.Add(Convert.ToInt32(opID));
            }
        } else {
            // Otherwise the resulting document is posted now through the BelegVerbuchen library,
            // which is loaded at runtime, and the open item this creates is linked to the booking.
            try {
                var buche = (IBelegBuchung)ObjectSupport.ObjectLoader(Dlls.BelegVerbuchen, "BelegVerbuchen.BelegBuchung", user, null);
                buche.AktSitzung = sitzung;
                buche.VerbuchenEinzelbeleg(BelegNach, Token);
                buchung.OPs.Add(buche.AktOffenerPosten.ID);
            } catch (Exception ex) {
                var ex2 = new Exception(Sprachtools.Translate("Bei der Buchung ist ein Fehler aufgetreten:\r\n\r\n{0}", ex.Message));
                if (BelegNach is not null) {
                    BelegNach.LeaveEditmode();
                    ex2.Data.Add("BelegID", BelegNach.ID);
                }
                ex2.Data.Add("AktionID", 3);
                ex2.Data.Add("Aktion", "Einzelbeleg verbuchen");
                throw ex2;
            }
        }
        #endregion

        // Cost centres are assigned only when cost accounting is switched on in the FiBu
        // parameters, and only on a side whose account has KSTRechnung set.
        if (FiBuModul.FiBuEinrichtung.FiBuParameter.GetFibuParameter().KSTRechnung) {
            if (buchung.KontoSoll.KSTRechnung) buchung.KSTSoll = BelegNach.DefaultKostenstelle;
            if (FiBuModul.FiBuEinrichtung.FiBuParameter.GetFibuParameter().KSTRechnung && buchung.KontoHaben.KSTRechnung) buchung.KSTHaben = BelegNach.DefaultKostenstelle;
        }
        if (FiBuModul.FiBuEinrichtung.FiBuParameter.GetFibuParameter().KTRRechnung) {
            if (buchung.KontoHaben.KSTRechnung) buchung.KTRHaben = BelegNach.DefaultKostenträger;
            if (FiBuModul.FiBuEinrichtung.FiBuParameter.GetFibuParameter().KTRRechnung && buchung.KontoSoll.KSTRechnung) buchung.KTRSoll = BelegNach.DefaultKostenträger;
        }

        // The discount is stored on the first linked open item, under that item's own edit mode,
        // before the booking is posted against it.
        if (buchung.OPs.Count > 0 && Skonto != decimal.Zero) {
            var oP = new OffenePosten(user, buchung.OPs[0]);
            oP.QueryEditmode();
            oP.SkontoAbzug = Skonto;
            oP.Save();
            oP.LeaveEditmode();
        }

        // A false result from OPBuchung is turned into an exception that also carries the booking
        // ID, since the booking may already exist.
        if (!buchung.OPBuchung(FiBuModul.Base.RestbetragDialogResult.Bareinzahlung, BelegNach.Zahlungsart, 0, true, BelegNach)) {
            var ex = new Exception(Sprachtools.Translate("Die {0} konnte nicht gebucht werden.", BelegNach.BelegTyp.TypName()));
            if (BelegNach is not null) {
                BelegNach.LeaveEditmode();
                ex.Data.Add("BelegID", BelegNach.ID);
            }
            ex.Data.Add("AktionID", 4);
            ex.Data.Add("Aktion", "OP verbuchen");
            ex.Data.Add("BuchungID", buchung.ID);
            throw ex;
        }
        return BelegNach;
        } finally {
            // Runs on success and on any exception, and releases the sheet lock only when this
            // call took it.
            if (ae) LeaveEditmode();
        }
    }

    /// <summary>
    /// Cash counterpart of BelegBargeldlosBuchen: it converts the document, records a Kassenbeleg,
    /// updates the sheet and cash book balances and then posts the payment against the open item.
    /// It returns the resulting invoice or credit note.
    /// </summary>
    public IBeleg? BelegInKasseBuchen(BelegBase Beleg, decimal Zahlbetrag, decimal Skonto, decimal Wechselgeld, BelegController Belegcontroller, Token Token, BelegTyp NextBelegTyp) {
        var ae = false;
        if (!Editiermodus) {
            QueryEditmode();
            ae = true;
        }

        var isRetourebon = false;

        BelegBase? BelegNach;
        var bt = Beleg.BelegTyp;
        var jetzt = dbConn.GetDateTime();
        Kassenbeleg kBeleg;
        // This try block ends after the cash book totals are updated, so the sheet lock taken
        // above is already released when the booking section below runs.
        try {
        if (bt == BelegTyp.Rechnung) {
            BelegNach = Beleg;
        } else {
            Belegüberführung bÜ = new();
            isRetourebon = BelegTypen.IstRücknahmeauftrag(bt);
            BelegNach = bÜ.Komplettüberführung(null, Beleg, isRetourebon ? BelegTyp.Gutschrift : BelegTyp.Rechnung, true, false, Belegcontroller, Token);
        }

        if (BelegNach is BelegBase) {
            BelegNach.TypSchlüssel = TypSchlüssel.Verkauf;

            // Barzahlung
            BelegNach.Abgeschlossen = true;
            // Change money is recorded only for sales; a return pays out and gives no change.
            BelegNach.Wechselgeld = isRetourebon ? 0 : Wechselgeld;
            BelegNach.Zahlungsart = FiBuModul.Base.ZahlungsArt.Bar;
            BelegNach.Save();
        } else throw new Exception(Sprachtools.Translate("Beleg konnte nicht überführt werden."))
                { Data = { { "AktionID", 1 }, { "Aktion", "AU in RE überführen" } } };

        #region Kassenbeleg erstellen

        // The receipt belongs to this sheet and is created under the document's editor, dated with
        // the server time, and uses the customer account and the document's default cost centre
        // and cost unit.
        kBeleg = new Kassenbeleg(Beleg.Bearbeiter, this)
        {
            BelegNr1 = BelegNach.BelegNummer.ToString(),
            BelegNr2 = BelegNach.BelegNummer2,
            DateBelegDatum = (ZephirDate)jetzt,
            Kostenstelle = BelegNach.DefaultKostenstelle,
            Kostenträger = BelegNach.DefaultKostenträger,
            Konto = BelegNach.Geschäftspartner.PersonKonto,
            Steuerschlüssel = null,
            Steuer = 0
        };
        // Sets which column the amount goes into: a sale of 50 is stored as income 50, a return of
        // 20 as expense 20, and a sale of -10 as expense 10.
        if (isRetourebon ? Zahlbetrag <= 0 : Zahlbetrag >= 0) {
            kBeleg.BetragEinnahme = Math.Abs(Zahlbetrag);
        } else {
            kBeleg.BetragAusgabe = Math.Abs(Zahlbetrag);
        }
        kBeleg.BuchungsText = (!isRetourebon && NextBelegTyp == BelegTyp.Rechnung) ? Sprachtools.Translate("Zahlung {0}/RNr.{1}/ZB {2} ({3})", Sprachtools.TranslateDom(Domain.fibu, "K") + BelegNach.Geschäftspartner.Nummer, Beleg.BelegNummer,
            Zahlbetrag.ToString("n2"), FiBuModul.Base.ZahlungsArt.Bar.Bezeichnung)
            : string.Format("{0} {1} ({2})", isRetourebon ? Sprachtools.Translate("Retourebon") : Sprachtools.Translate("Kassenbon"), BelegNach.BelegNummer, FiBuModul.Base.ZahlungsArt.Bar.Bezeichnung);
        // The running balance after this receipt; for example a closing balance of 100 plus a sale
        // of 50 gives a Bestand of 150.
        kBeleg.Bestand = endbestand + kBeleg.BetragEinnahme - kBeleg.BetragAusgabe;
        kBeleg.Save();

        // Keeps the in-memory closing balance in step before Save; a return of 20 takes 100 down
        // to 80. Ausrechnen_Kassenblatt then recomputes it from all receipts.
        if (isRetourebon) endbestand -= Zahlbetrag; else endbestand += Zahlbetrag;

        // Passing true also updates the row version through the locker held in this method.
        Save(true);

        // Für das abgeschlossene Kassenblatt Summen ausrechen
        Ausrechnen_Kassenblatt();

        // anschließend Kassenbuch aktualisieren
        Kassenbuch.Ausrechnen_Kassenbuch();

        } finally {
        if (ae) {
            // VBO muss nun den RowLocker zum Freigeben hergeben!
            LeaveEditmode();
        }
        }
        #endregion

        #region Buchung erstellen

        // The booking reuses the receipt's text, numbers, tax key and DATEV key, so the financial
        // entry matches the cash receipt.
        var Buchung = new Standardbuchung(user)
        {
            Belegdatum = jetzt,
            SteuerBetrag = { [0] = kBeleg.Steuer },
            SitzungID = sitzung.ID,
            AktSitzung = sitzung,
            AusgangBuchText = kBeleg.BuchungsText,
            BuchungText = kBeleg.BuchungsText,
            Fakturahinweis = Beleg.Fakturahinweis,
            BuchungDatum = jetzt,
            AktPeriode = sitzung.AktPeriode,
            Belegnummer1 = kBeleg.BelegNr1,
            Belegnummer2 = kBeleg.BelegNr2,
            AktStSchl = kBeleg.Steuerschlüssel,
            DatevSchl = kBeleg.DATEV
        };


        if (Skonto != 0) {
            Buchung.SkontoEin = true;
            Buchung.SkontoBetrag = Skonto;
        }

        // For a sale the sheet's account is debited with the income and the customer account
        // credited. For a return the sides swap and the expense amount is used.
        if (isRetourebon) {
            Buchung.KontoHaben = Sachkonto;
            Buchung.KontoSoll = kBeleg.Konto;
            Buchung.Betrag = kBeleg.BetragAusgabe;
        } else {
            Buchung.KontoSoll = Sachkonto;
            Buchung.KontoHaben = kBeleg.Konto;
            Buchung.Betrag = kBeleg.BetragEinnahme;
        }
        Buchung.Herkunft = Herkunft.Kasse;
        Buchung.UrBelegID = BelegNach.ID;
        // Links the booking to the receipt; the lookup after posting finds the booking through
        // this ID.
        Buchung.KassenbelegID = kBeleg.ID;
        Buchung.ZahlungsArt = FiBuModul.Base.ZahlungsArt.Bar;
        Buchung.Zahlungsbedingung = BelegNach.Zahlungsbedingung;

        // The same open-item lookup or on-the-spot posting as in BelegBargeldlosBuchen. Here the
        // receipt has already been saved, so a failure after this point leaves the receipt in
        // place.
        if (Beleg.Verbucht) {
            var opID = dbConn.getScalar("SELECT OPID FROM offene_posten WHERE eStatus=" + ((int)ReWeModul.Buchung.Data.OPStatus.offen).ToString()
                 + " AND eOPTyp=" + ((Beleg.BelegTyp == BelegTyp.Rechnung) ? (int)OPTyp.Rechnung : (int)OPTyp.Gutschrift) + " AND aBelegNr1=" + Beleg.BelegNummer.ToString() + " LIMIT 1");
            if (opID == null) {
                var ex = new Exception(Sprachtools.Translate("Der Offene Posten für diese Rechnung konnte nicht gefunden werden.\nDie Zahlung muss seperat gebucht werden!"));
                if (BelegNach is not null) {
                    BelegNach.LeaveEditmode();
                    ex.Data.Add("BelegID", BelegNach.ID);
                }
                ex.Data.Add("AktionID", 2);
                ex.Data.Add("Aktion", "OP suchen");
                throw ex;
            } else {
                // Der OP quasi mit BuchungArray verbinden
                Buchung.OPs.Add(Convert.ToInt32(opID));
            }
        } else {
            try {
                var buche = (IBelegBuchung)ObjectSupport.ObjectLoader(Dlls.BelegVerbuchen, "BelegVerbuchen.BelegBuchung", user, null);
                buche.AktSitzung = sitzung;
                buche.VerbuchenEinzelbeleg(BelegNach, Token);
                Buchung.OPs.Add(buche.AktOffenerPosten.ID);
            } catch (Exception ex) {
                // The hint tells the user that the invoice and its payment need separate posting.
                var hinweis = string.Empty;
                if (BelegNach is not null) {
                    hinweis = "\r\n\r\n" + Sprachtools.S_Hinweis + ": " + Sprachtools.Translate("Die Rechnung {0} und die zugehörige Zahlung müssen seperat verbucht werden.", BelegNach.BelegNummer);
                }
                var ex2 = new Exception(Sprachtools.Translate("Bei der Buchung ist ein Fehler aufgetreten") + ":\r\n" + ex.Message + hinweis);
                if (BelegNach is not null) {
                    BelegNach.LeaveEditmode();
                    ex2.Data.Add("BelegID", BelegNach.ID);
                }
                ex2.Data.Add("AktionID", 3);
                ex2.Data.Add("Aktion", "Einzelbeleg verbuchen");
                throw ex2;
            }
        }

        if (FiBuModul.FiBuEinrichtung.FiBuParameter.GetFibuParameter().KSTRechnung) {
            if (Buchung.KontoSoll.KSTRechnung) Buchung.KSTSoll = kBeleg.Kostenstelle;
            if (FiBuModul.FiBuEinrichtung.FiBuParameter.GetFibuParameter().KSTRechnung && Buchung.KontoHaben.KSTRechnung) Buchung.KSTHaben = kBeleg.Kostenstelle;
        }
        if (FiBuModul.FiBuEinrichtung.FiBuParameter.GetFibuParameter().KTRRechnung) {
            if (Buchung.KontoHaben.KSTRechnung) Buchung.KTRHaben = kBeleg.Kostenträger;
            if (FiBuModul.FiBuEinrichtung.FiBuParameter.GetFibuParameter().KTRRechnung && Buchung.KontoSoll.KSTRechnung) Buchung.KTRSoll = kBeleg.Kostenträger;
        }

        if (Buchung.OPs.Count > 0 && Skonto != decimal.Zero) {
            var oP = new OffenePosten(user, Buchung.OPs[0]);
            oP.QueryEditmode();
            oP.SkontoAbzug = Skonto;
            oP.Save();
            oP.LeaveEditmode();
        }

        if (!Buchung.OPBuchung(FiBuModul.Base.RestbetragDialogResult.Bareinzahlung, BelegNach.Zahlungsart, 0, true, BelegNach)) {
            var ex = new Exception(Sprachtools.Translate("Die Zahlung für die {0} konnte nicht gebucht werden.", BelegNach.BelegTyp.TypName()));
            if (BelegNach is not null) {
                BelegNach.LeaveEditmode();
                ex.Data.Add("BelegID", BelegNach.ID);
            }
            ex.Data.Add("AktionID", 4);
            ex.Data.Add("Aktion", "OP verbuchen");
            ex.Data.Add("BuchungID", Buchung.ID);
            throw ex;
        }

        // After posting, the receipt counts as posted only when a booking exists for it and that
        // booking is joined to a payment. The LEFT JOIN returns the row even when no payment is
        // linked.
        var t = dbConn.getSingleRow_Raw("SELECT b.BuchungID,z.ZahlungID FROM buchung b LEFT JOIN zahlung z ON z.ZahlungID=b.ZahlungID " +
            "WHERE KassenbelegID=" + kBeleg.ID.ToString() + " LIMIT 1");
        if ((t is not null) && (t.Count == 2)) {
            kBeleg.Verbucht = DatabaseLibrary.Base.DatensatzToolkit.IsValidID(Convert.ToInt32(t[0])) && DatabaseLibrary.Base.DatensatzToolkit.IsValidID(Convert.ToInt32(t[1]));
        }
        // Saved again so that the Verbucht flag set above is stored.
        kBeleg.Save();
        #endregion

        return BelegNach;
    }

    /// <summary>
    /// Rewrites fpBestand of every receipt as the opening balance plus the running sum up to that
    /// receipt's number, inside one transaction. It expects receipt numbers to run from 1 to the
    /// receipt count. Example: opening 100, receipt 1 +50 and receipt 2 -30 give 150 and 120.
    /// </summary>
    public void BeständeAktualisieren() {
        // Starting from DummyTransaction gives the catch block an object to roll back even when
        // BeginTransaction itself throws.
        System.Data.IDbTransaction transaction = DummyTransaction.Instance;
        try {
            transaction = dbConn.BeginTransaction();
            var bedingung = " KassenblattID=" + kassenblattID.ToString() + " AND Nummer";
            var statement = "SELECT SUM(fpEinnahmen)-SUM(fpAusgaben) FROM kassenbeleg WHERE" + bedingung + "<=";
            var anzahl = Convert.ToInt32(dbConn.getScalar("SELECT COUNT(*) FROM kassenbeleg WHERE KassenblattID=" + kassenblattID.ToString()));
            for (var nr = 1; nr <= anzahl; nr++) {
                var bestand = anfangsbestand + Convert.ToDecimal(dbConn.getScalar(statement + nr.ToString()));
                dbConn.UpdateValues("kassenbeleg", bedingung + "=" + nr.ToString(), new DatabaseLibrary.Parameter("fpBestand", bestand));
            }
            transaction.Commit();
        } catch {
            transaction.Rollback();
            throw;
        }
    }

    /// <summary>
    /// Walks the same running sums as BeständeAktualisieren without writing. It returns false at
    /// the first receipt whose balance would be negative; for example an opening of 10 and a first
    /// receipt of -30 give -20 and therefore false.
    /// </summary>
    public bool BeständePrüfen() {
        var statement = "SELECT SUM(fpEinnahmen)-SUM(fpAusgaben) FROM kassenbeleg WHERE KassenblattID=" + kassenblattID.ToString() + " AND Nummer<=";
        var statement2 = Convert.ToInt32(dbConn.getScalar("SELECT COUNT(*) FROM kassenbeleg WHERE KassenblattID=" + kassenblattID.ToString()));
        for (var k = 1; k <= statement2; k++) {
            if (anfangsbestand + Convert.ToDecimal(dbConn.getScalar(statement + k.ToString())) < 0) {
                return false;
            }
        }
        return true;
    }


    /// <summary>
    /// Locks this sheet's row in kassenblatt by its KassenblattID.
    /// </summary>
    DataRowLocker? CreateDataRowLocker() {
        return new DataRowLocker(user, "kassenblatt", "KassenblattID", kassenblattID);
    }

    /// <summary>
    /// Deletes the sheet and its receipts after three guards: not already deleted, not posted, and
    /// no posted receipts.
    /// </summary>
    public void Delete() {
        try {
            if (deleted)
                throw new ApplicationException(Sprachtools.Translate("Das Kassenblatt ist bereits gelöscht!"));

            if (verbucht)
                throw new ApplicationException(Sprachtools.Translate("Das Kassenblatt ist bereits geschlossen. Buchungen sind bereits gebucht\nund können nicht mehr gelöscht werden!"));

            if (VerbuchteEinträge)
                throw new ApplicationException(Sprachtools.Translate("Das Kassenblatt enthält bereits gebuchte Einträge\nund kann nicht mehr gelöscht werden!"));

            // Throws if another user is editing the sheet, before anything is deleted.
            QueryEditmode();

            // Buchungen löschen
            dbConn.nonquery("DELETE FROM kassenbeleg WHERE KassenblattID=" + kassenblattID.ToString());

            // letzte Nummer möchlich, sonst nachrücken
            var nr = Nummer;
            // The count of all rows in kassenblatt is taken as the highest number in use. When a
            // middle number is deleted, the numbers above it move down by one; with 5 sheets,
            // deleting number 3 turns 4 and 5 into 3 and 4.
            var letzteNr = int.Parse(dbConn.gettext("SELECT COUNT(*) FROM kassenblatt "));
            if (nr != letzteNr && letzteNr > 1) {
                dbConn.nonquery("DELETE FROM kassenblatt WHERE KassenblattID=" + kassenblattID.ToString());
                for (var i = nr + 1; i <= letzteNr; i++) {
                    dbConn.UpdateValues("kassenblatt", "Nummer=" + i.ToString(), new DatabaseLibrary.Parameter("Nummer", i - 1));
                }
            } else {
                dbConn.nonquery("DELETE FROM kassenblatt WHERE KassenblattID=" + kassenblattID.ToString());
            }
            deleted = true;
        } catch (ApplicationException ex) {
            // A constraint failure from the delete is turned into a message about existing
            // receipts; other application errors pass through.
            if (ex is ZephirConstraintException)
                throw new ApplicationException(Sprachtools.Translate("Das Kassenblatt kann nicht gelöscht werden, da Kassenbelege vorhanden sind."));
            else
                throw ex;
        }
    }

    /// <summary>
    /// Releases the lock through the locker's forced path; it does nothing when no locker exists.
    /// </summary>
    public void ForceLeaveEditmode_DIRTY_() {
        rowVersionInfo?.ForceLeaveEditmode_DIRTY_();
    }

    /// <summary>
    /// Returns the receipts in order of their number, building each one from its own row.
    /// </summary>
    public List<Kassenbeleg> Kassenbelege() {
        var ids = user.Datenbankverbindung.getSingleColumn_Int32("SELECT KassenbelegID FROM kassenbeleg WHERE KassenblattID=" + kassenblattID.ToString() + " ORDER BY Nummer");
        kassenbelege = new List<Kassenbeleg>();
        foreach (var id in ids) {
            var buchung = new Kassenbeleg(user, id);
            kassenbelege.Add(buchung);
        }
        return kassenbelege;
    }

    /// <summary>
    /// Methode zum Abschließen der Kassenblattsitzung. Dabei werden alle zum Kassenblatt gehörende Buchungen
    /// freigegeben.
    /// </summary>
    internal void Kassenblattsitzung_abschließen() {
        // Sets eStapelKennzeichen from 0 to 1 for every booking reached through this sheet's
        // receipts.
        dbConn.nonquery("UPDATE buchung,kassenbeleg SET buchung.eStapelkennzeichen=" + 1.ToString()
            + " WHERE buchung.eStapelKennzeichen=" + 0.ToString() + " AND buchung.KassenbelegID=kassenbeleg.KassenbelegID AND kassenbeleg.KassenblattID=" + kassenblattID.ToString());
    }

    public void LeaveEditmode() {
        rowVersionInfo?.LeaveEditmode();
    }

    /// <summary>
    /// Reads the whole row into the fields. The cached account and book objects are left as they
    /// are, and only their IDs are refreshed.
    /// </summary>
    private void Load() {
        using var db = dbConn.getResultReaderEx("SELECT * FROM kassenblatt WHERE KassenblattID=" + kassenblattID.ToString());
        if (!db.Read()) throw new ZephirRecordNotFoundException(Sprachtools.Translate("Kein Kassenblatt gefunden!"));
        nummer = new LaufendeNummer(db["Nummer"].ToString());
        verbucht = db.GetBoolean("bVerbucht");
        kommentar = db.GetString("aKommentar");
        endbestand = db.GetDecimal("fpEndbestand");
        bezeichnung = db.GetString("aBezeichnung");
        kassenbuchID = db.GetNullsafeInt("KassenbuchID");
        anfangsbestand = db.GetDecimal("fpAnfangsbestand");
        einnahmenBetrag = db.GetDecimal("fpEinnahme_Betrag");
        ausgabenBetrag = db.GetDecimal("fpAusgabe_Betrag");
        geoeffnetBearbeiterID = db.GetNullsafeInt("GeoeffnetBearbeiterID");
        verbuchtBearbeiterID = db.GetNullsafeInt("VerbuchtBearbeiterID");
        dateEroeffnet = db.GetZephirDate("dateEroeffnet");
        abgeschlossen = db.GetBoolean("bAbgeschlossen");
        dateVerbucht = db.GetZephirDate("dateVerbucht");
        periodeID = db.GetNullsafeInt("PeriodeID");
        kontoID = db.GetNullsafeInt("KontoID");
    }

    /// <summary>
    /// Takes the row lock and, on success, reloads the row so that edits start from the stored
    /// state. A lock held by another user becomes an ApplicationException naming that user.
    /// </summary>
    public bool QueryEditmode() {
        try {
            if (rowVersionInfo.QueryEditmode()) {
                Load();
                return true;
            }
            return false;
        } catch (EditmodeFailedException e) {
            throw new ApplicationException(Sprachtools.Translate("Dieses Kassenblatt kann nicht bearbeitet werden, da es bereits von {0} bearbeitet wird.", e.User.VollName));
        }
    }

    /// <summary>
    /// A new sheet was already inserted by its constructor, so rejecting it deletes the row; a
    /// loaded sheet only loses its modified mark.
    /// </summary>
    public void Reject() {
        if (isNew) {
            modified = false;
            Delete();
        }
        modified = false;
    }

    /// <summary>
    /// Saving through the interface does nothing; changes are written with Save(bool).
    /// </summary>
    void IDatensatz.Save() {
    }

    /// <summary>
    /// Writes the editable columns of the row. Rowlocker decides whether the locker's row version
    /// is updated as well, and BelegInKasseBuchen passes true because it holds the lock.
    /// </summary>
    public void Save(bool Rowlocker) {
        try {
            dbConn.UpdateValues("kassenblatt", "KassenblattID=" + ID.ToString(),
                new DatabaseLibrary.Parameter("Nummer", Nummer),
                new DatabaseLibrary.Parameter("aKontoNr", kontoNr),
                new DatabaseLibrary.Parameter("KassenbuchID", Kassenbuch),
                new DatabaseLibrary.Parameter("fpEndbestand", endbestand),
                new DatabaseLibrary.Parameter("aBezeichnung", bezeichnung ?? ""),
                new DatabaseLibrary.Parameter("fpAnfangsbestand", anfangsbestand),
                new DatabaseLibrary.Parameter("fpEinnahme_Betrag", einnahmenBetrag),
                new DatabaseLibrary.Parameter("fpAusgabe_Betrag", ausgabenBetrag),
                new DatabaseLibrary.Parameter("GeoeffnetBearbeiterID", GeoeffnetBearbeiter),
                new DatabaseLibrary.Parameter("PeriodeID", DB_Connection.NullsafeInt(PeriodeID)),
                new DatabaseLibrary.Parameter("KontoID", DB_Connection.NullsafeInt(kontoID)),
                new DatabaseLibrary.Parameter("aKommentar", kommentar ?? ""));

            if (Rowlocker) {
                rowVersionInfo.Modify();
            }
            isNew = false;
            modified = false;
        } catch (ZephirDuplicateEntryException) {
            throw new ApplicationException(Sprachtools.Translate("Fehler beim Speichern des Kassenblattes aufgetreten."));
        } catch (Exception e) {
            throw e;
        }
    }

    public void SetModified() {
        modified = true;
    }

    /// <summary>
    /// Posts the sheet: it takes the lock, marks the sheet as posted and closed, records user and
    /// server time, then releases the lock. Application errors, including a lock held by someone
    /// else, are reported through ZephirEvents.Notification and not rethrown, so the caller gets no
    /// exception.
    /// </summary>
    public void Verbuchen() {
        try {
            QueryEditmode();
            verbucht = true;
            abgeschlossen = true;
            verbuchtBearbeiterID = user.UserID;
            dateVerbucht = new ZephirDate(user.Datenbankverbindung.GetDateTime());

            user.Datenbankverbindung.UpdateValues("kassenblatt", "KassenblattID=" + ID.ToString(),
                new DatabaseLibrary.Parameter("bAbgeschlossen", abgeschlossen),
                new DatabaseLibrary.Parameter("bVerbucht", verbucht),
                new DatabaseLibrary.Parameter("VerbuchtBearbeiterID", user.UserID),
                new DatabaseLibrary.Parameter("dateVerbucht", dateVerbucht));

            rowVersionInfo.Modify();
            modified = false;
            isNew = false;
            LeaveEditmode();
        } catch (ApplicationException ex) {
            ZephirEvents.Notification(ex);
        }
    }

    /// <summary>
    /// Reopens a posted or closed sheet and first reopens its cash book when that book is closed.
    /// It returns false when the lock cannot be taken. On success it clears the posting columns to
    /// NULL and false, and the lock stays held after it returns.
    /// </summary>
    public bool WiederÖffnen() {
        try {
            if (Kassenbuch!.Abgeschlossen) {
                Kassenbuch.WiederÖffnen();
            }
            if (!rowVersionInfo.Editiermodus) {
                if (!rowVersionInfo.QueryEditmode()) return false;
                Load();
            }
            verbucht = false;
            dateVerbucht = null;
            abgeschlossen = false;
            verbuchtBearbeiterID = 0;
            user.Datenbankverbindung.UpdateValues("kassenblatt", "KassenblattID=" + kassenblattID.ToString(),
                new DatabaseLibrary.Parameter("VerbuchtBearbeiterID", null),
                new DatabaseLibrary.Parameter("bAbgeschlossen", false),
                new DatabaseLibrary.Parameter("dateVerbucht", null),
                new DatabaseLibrary.Parameter("bVerbucht", false));
            rowVersionInfo.Modify();
            modified = false;
            return true;
        } catch (EditmodeFailedException) {
            return false;
        }
    }

    /// <summary>
    /// IDs of the sheets the given user opened that are neither posted nor closed.
    /// </summary>
    public static List<int> AlleOffenenKassenblattenIDs(User User) {
        return User.Datenbankverbindung.getSingleColumn_Int32("SELECT KassenblattID FROM kassenblatt WHERE bVerbucht=0 AND bAbgeschlossen=0 " +
            "AND GeoeffnetBearbeiterID=" + User.UserID.ToString());
    }

    /// <summary>
    /// Counts unposted sheets of a cash book. Because the WHERE clause filters on the joined sheet,
    /// a book without sheets yields 0; the query runs on the current user's connection.
    /// </summary>
    public static int AnzahlKassenblätter(int KassenbuchID) {
        return Convert.ToInt32(User.Current.Datenbankverbindung.getScalar("SELECT COUNT(*) FROM kassenbuch kb LEFT JOIN kassenblatt bl ON kb.KassenbuchID=bl.KassenbuchID WHERE bl.bVerbucht=0 AND kb.KassenbuchID=" + KassenbuchID.ToString()));
    }

    /// <summary>
    /// Loads the unposted sheet with the given number. When none matches, the ID -1 makes Load
    /// throw ZephirRecordNotFoundException.
    /// </summary>
    public static Kassenblatt KassenblattLaden(User User, int Nummer) {
        // Suche nach dem Kassenblatt des zugehörigen Kassenbuchs
        var id = User.Datenbankverbindung.getScalar("SELECT KassenblattID FROM kassenblatt WHERE bVerbucht=0 AND Nummer=" + Nummer.ToString());
        if (id is not null) return new Kassenblatt(User, Convert.ToInt32(id));
        else return new Kassenblatt(User, -1);
    }
}
