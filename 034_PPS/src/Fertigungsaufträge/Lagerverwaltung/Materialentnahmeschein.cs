/*
 * Models a material withdrawal sheet for one production order: a row in the materialentnahmeschein
 * table plus a list of withdrawal or return assignments (EntnahmeEinlagerungZuo), each tied to an
 * order position, a withdrawal proposal and stock objects. A sheet is obtained through
 * GenerateMaterialEntnahmescheinFürAuftragID or a constructor.
 * GenerateEntnahmeEinlagerungZuordnung then splits a requested quantity over stock objects into
 * new assignments, and Save persists the sheet and its assignments. Entnahme or Rückgabe then
 * books the pending assignments against stock objects, order position quantities and reservations
 * inside a transaction, and both finish by reloading the positions through Reject. The cached
 * order, the positionen list and the geändert/neu flags are shared by all of these, and editing
 * needs both the sheet's row lock and the order's lock. A static maintenance routine trims
 * reservations that exceed the open quantities of order positions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;

using DatabaseLibrary;
using DatabaseLibrary.Base;
using PPS.Einrichtung;
using PPS.Fertigungsaufträge.Disposition.Programmgesteuert;
using PPS.Fertigungsaufträge.ProduktionbedarfListen;
using PPS.Planung.Technologien;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Gebindeverwaltung;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lagerverwaltung.Lagerhistory;
using WaWi.Artikel.Lagerverwaltung.Lagerplanung;
using WaWi.Belege.Konsignation;
using WaWi.Geschäftspartner;
using WaWi.ImportExport.Kardex;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WindowsControlLibrary.ZephirEinrichtung;

namespace PPS.Fertigungsaufträge.Lagerverwaltung;

/// <summary>
/// Implements the record, database row and lockable-record interfaces; the ID stays 0 until the
/// first Save inserts the row, and everything keyed on the ID (lock, deletion, reloading positions)
/// needs that insert first.
/// </summary>
public class Materialentnahmeschein : IDatensatz, IDatabaseRow, ILockableDatensatz, IMaterialentnahmescheinWCL
{
    #region Fields

    /// <summary>
    /// User captured at construction; its connection serves every query of this instance, and Load
    /// builds the Bearbeiter user through it.
    /// </summary>
    private User user;
    /// <summary>
    /// Written as the Bearbeiter column by Save via its ID, so it must be set before saving; the
    /// parameterless constructor sets it to the current user and Load reads it back.
    /// </summary>
    private User bearbeiter;
    private DB_Connection dbConn;
    /// <summary>
    /// Cached order, kept consistent with auftragID by the Fertigungsauftrag property, which
    /// reloads it whenever the two disagree.
    /// </summary>
    private Fertigungsauftrag fertigungsauftrag;
    private ZephirDate dateAngelegt;
    /// <summary>
    /// Assignments of this sheet; Load and Reject replace the whole list from the database,
    /// GenerateEntnahmeEinlagerungZuordnung appends to it without saving.
    /// </summary>
    private List<EntnahmeEinlagerungZuo> positionen;
    /// <summary>
    /// Null until the sheet has a database ID; Editiermodus reports false and QueryEditmode cannot
    /// lock while it is null.
    /// </summary>
    private DataRowLocker rowLocker;
    /// <summary>
    /// geändert gates Save; neu makes Save insert instead of update and makes Delete and Reject
    /// skip the database.
    /// </summary>
    private bool geändert;
    private bool neu;
    private int auftragID;
    private int materialentnahmescheinID;
    /// <summary>
    /// The sheet number is kept as text although the parameterless constructor generates it as an
    /// integer.
    /// </summary>
    private string aMaterialentnahmescheinnummer;
    /// <summary>
    /// Order number read by Load from the joined order row.
    /// </summary>
    private string auftragsnummer;

    #endregion

    #region Constructors

    /// <summary>
    /// Creates an unsaved sheet flagged both new and modified, so the first Save inserts it; the
    /// creation date comes from the database server's clock.
    /// </summary>
    public Materialentnahmeschein()
    {
        user = User.Current;
        dbConn = user.Datenbankverbindung;
        neu = true;
        geändert = true;
        dateAngelegt = new ZephirDate(dbConn.GetDateTime());
        positionen = new List<EntnahmeEinlagerungZuo>();
        // The next number is the highest stored number plus one, found by reading every row as an
        // integer; e.g. stored numbers 3, 7 and 5 give "8", an empty table gives "1".
        using (IDataReaderEx reader = dbConn.getResultReaderEx("SELECT aMaterialentnahmescheinnummer FROM Materialentnahmeschein"))
        {
            int nummer = 0;
            while (reader.Read()) {
                int aktnummer = reader.GetInt32(0);
                if (aktnummer > nummer) {
                    nummer = aktnummer;
                }
            }
            nummer++;
            aMaterialentnahmescheinnummer = nummer.ToString();
        }
        bearbeiter = User.Current;
    }

    /// <summary>
    /// Loads an existing sheet; Load resolves the order from the stored AuftragID while linking the
    /// positions.
    /// </summary>
    public Materialentnahmeschein(int ID)
    {
        user = User.Current;
        dbConn = user.Datenbankverbindung;
        materialentnahmescheinID = ID;
        Load();
    }

    /// <summary>
    /// Same as the ID constructor but seeds the order cache; the Fertigungsauftrag getter keeps the
    /// given order only if its ID matches the stored AuftragID and reloads otherwise.
    /// </summary>
    public Materialentnahmeschein(int ID, Fertigungsauftrag Auftrag)
    {
        user = User.Current;
        dbConn = user.Datenbankverbindung;
        materialentnahmescheinID = ID;
        fertigungsauftrag = Auftrag;
        Load();
    }

    #endregion

    #region Properties

    public ZephirDate AngelegtAm
    {
        get {
            return dateAngelegt;
        }
        set {
            dateAngelegt = value;
        }
    }

    public List<EntnahmeEinlagerungZuo> Positionen
    {
        get {
            return positionen;
        }
    }

    public User Bearbeiter
    {
        get {
            return bearbeiter;
        }
        set {
            bearbeiter = value;
        }
    }
    /// <summary>
    /// Lazily (re)loads the order whenever auftragID is non-zero and the cache is null or belongs
    /// to another ID; a failing load yields null instead of an exception, so callers must expect
    /// null.
    /// </summary>
    public Fertigungsauftrag Fertigungsauftrag
    {
        get {
            try {
                if ((auftragID != 0 && fertigungsauftrag != null && fertigungsauftrag.ID != auftragID) || (auftragID != 0 && fertigungsauftrag == null)) {
                    fertigungsauftrag = new Fertigungsauftrag(auftragID);
                }
            } catch (Exception) {
                fertigungsauftrag = null;
            }
            return fertigungsauftrag;
        }
        // Setting also updates auftragID (0 for null), which is the value Save writes to the
        // AuftragID column.
        set {
            if (value == null) {
                auftragID = 0;
            } else {
                auftragID = value.ID;
            }
            fertigungsauftrag = value;
        }
    }
    
    /// <summary>
    /// False for an unsaved sheet because the row locker is only created once the row and its ID
    /// exist.
    /// </summary>
    public bool Editiermodus
    {
        get {
            return rowLocker != null && rowLocker.Editiermodus;
        }
    }

    public bool IsNew
    {
        get {
            return neu;
        }
    }

    public bool Modified
    {
        get {
            return geändert;
        }
    }

    public int ID
    {
        get {
            return materialentnahmescheinID;
        }
    }

    public string Materialentnahmescheinnummer
    {
        get {
            return aMaterialentnahmescheinnummer;
        }
        set {
            aMaterialentnahmescheinnummer = value;
        }
    }

    #endregion

    #region Methods

    /// <summary>
    /// The lock is keyed on the current ID, so it is only meaningful after the row exists; Save
    /// creates it right after the insert and Load after reading.
    /// </summary>
    private DataRowLocker CreateDataRowLocker()
    {
        return new DataRowLocker(User.Current, "Materialentnahmeschein", "MaterialentnahmescheinID", ID);
    }

    /// <summary>
    /// An unsaved sheet has no row, so only the modified flag is reset through Reject; otherwise
    /// the sheet row is deleted and any failure is rethrown with a translated message.
    /// </summary>
    public void Delete()
    {
        if (neu) {
            Reject();
            return;
        }
        try {
            dbConn.DeleteRow("Materialentnahmeschein", "MaterialentnahmescheinID=" + materialentnahmescheinID.ToString());
        } catch (Exception ex) {
            throw new ApplicationException(Sprachtools.Translate("Fehler beim Löschen des Materialentnahmescheines:\n{0}", ex.Message));
        }
    }

    /// <summary>
    /// Books every pending assignment inside one transaction: checks the requested amount against
    /// the listed stock objects and the stock available today, asks the user how to handle
    /// shortfalls, moves stock objects to the order position, adjusts reservations and updates the
    /// BOM position's withdrawn quantity. Cancel in any dialog throws, rolling back all bookings of
    /// this call. AutoEntnahmeBeiBDE switches reservation handling to
    /// ReservierungenAngleichenBeiBDE and can widen the availability query to all storage places.
    /// </summary>
    public void Entnahme(bool AutoEntnahmeBeiBDE)
    {
        IDbTransaction transaction = null;
        // Articles touched by a booking, collected without duplicates so document deliverability
        // is refreshed after the loop.
        List<Artikel> geänderteArtikel = new List<Artikel>();
        // Used in shortage messages: set by the first stock object in a position's object loop and
        // cleared by a second one, so with several objects the message shows the assignment's own
        // data instead.
        LagerEinzelobjekt letztesBestandsobjekt = null;
        try {
            transaction = dbConn.BeginTransaction();
            foreach (EntnahmeEinlagerungZuo ZUO in Positionen) {
                // Only assignments not yet carried out and tied to a withdrawal proposal are
                // booked; all others are left untouched.
                if (!ZUO.WurdeDurchgeführt && ZUO.EntnahmeVorschlagID > 0) {
                    bool skip = false;
                    // With a Kardex setup that is complete, synchronises automatically, serves
                    // this assignment's storage place and has LagerBuchen off, the assignment is
                    // skipped here.
                    if (MsSQLEinrichtung.KardexMöglich) {
                        MsSQLEinrichtung kardex = new MsSQLEinrichtung(User.Current);
                        skip = kardex.Vollständig;
                        skip = skip && kardex.AutomatischerAbgleich;
                        skip = skip && kardex.Lagerplatz == ZUO.Lagerplatz;
                        skip = skip && !MsSQLEinrichtung.LagerBuchen;
                    }
                    if (!skip) {
                        Entnahmevorschlag EV = new Entnahmevorschlag(ZUO.EntnahmeVorschlagID);
                        if (ZUO.Menge.Wert != decimal.Zero) {
                            // Assignments without a linked order position are matched against the
                            // main position's direct sub-positions; no match skips the assignment.
                            if (ZUO.Auftragsposition == null) {
                                FertigungsauftragPosition Pos = FindFap(this.Fertigungsauftrag.HauptPosition.UnterPositionen, ZUO.PositionID);
                                if (Pos == null) {
                                    continue;
                                }
                                ZUO.Auftragsposition = Pos;
                            }
                            // The BOM material assignment for this order position; without one
                            // nothing is booked for the assignment.
                            MatZuordnungBase Zuo = EV.GetMatBgPos(ZUO.Auftragsposition.TechPosition);
                            if (Zuo != null) {
                                // Customer-supplied material needs document assignments on this
                                // order or, for a sub-order, on its root order; otherwise a
                                // notification is raised and the assignment is skipped.
                                if (Zuo.IsKundenbeistellung && fertigungsauftrag.BelegZuordnungCollection.Count == 0) {
                                    if (fertigungsauftrag.Art != FertigungsauftragArt.Unterauftrag || fertigungsauftrag.BelegZuordnungCollectionRootauftrag.Count == 0) {
                                        ZephirEvents.Notification(Sprachtools.Translate("Kundenbeistellungen dürfen nur innerhalb eines Kundenauftrags verwendet werden: {0} - {1}", Zuo.Nummer, Zuo.Bezeichnung));
                                        continue;
                                    }
                                }
                                // Stock-managed variants with an ID above 1 go through the
                                // availability check and stock-object booking; everything else
                                // only raises the position's actual quantity in the else branch
                                // below.
                                if (Zuo.VariantenID > 1 && ZUO.Auftragsposition.WaWiArtikel.BasisArtikel.Bestandführung) {
                                    int[] kundenlist = null;
                                    // The customer IDs restrict the availability query to stock
                                    // belonging to the order's customers.
                                    if (Zuo.IsKundenbeistellung) {
                                        kundenlist = fertigungsauftrag.GetKundenIDs();
                                    }
                                    Artikel WAWI = ZUO.Auftragsposition.WaWiArtikel;
                                    BasisArtikel BAS = WAWI.BasisArtikel;
                                    decimal ZuEntnehmendeMenge = 0;
                                    WertEinheit VerfügbareMenge = new WertEinheit(0, BAS.PPSEinheit);
                                    // Converts the assignment quantity in place so all comparisons
                                    // below happen in the PPS unit.
                                    ZUO.Menge.ConvertTo(BAS.PPSEinheit);
                                    bool bestandsobjektEntnommen = false;
                                    // Sums what the listed containers and stock objects hold, in
                                    // the sales unit; each stock object is re-read first, and one
                                    // already assigned to an order position counts as zero.
                                    foreach (object obj in ZUO.EntnahmeEinzelobjekte) {
                                        if (obj is WaWi.Artikel.Gebindeverwaltung.Gebinde) {
                                            WaWi.Artikel.Gebindeverwaltung.Gebinde GEB = (WaWi.Artikel.Gebindeverwaltung.Gebinde)obj;
                                            ZuEntnehmendeMenge += GEB.Menge.Wert;
                                        } else if (obj is LagerEinzelobjekt) {
                                            LagerEinzelobjekt LEO = (LagerEinzelobjekt)obj;
                                            LEO.Refresh();
                                            if (bestandsobjektEntnommen) {
                                                letztesBestandsobjekt = null;
                                            } else {
                                                letztesBestandsobjekt = LEO;
                                                bestandsobjektEntnommen = true;
                                            }
                                            if (LEO.FertigungsauftragpositionID != 0) {
                                                LEO.Menge = decimal.Zero;
                                            }
                                            ZuEntnehmendeMenge += LEO.Menge;
                                        }
                                    }
                                    // The summed amount converted to the PPS unit and clamped at
                                    // zero.
                                    VerfügbareMenge = new WertEinheit(BAS.VkEinheitZuPpsEinheit(ZuEntnehmendeMenge), BAS.PPSEinheit);
                                    if (VerfügbareMenge.Wert < 0) {
                                        VerfügbareMenge.Wert = 0m;
                                    }
                                    List<Lagerplanung> ListeDerReservierungen = new List<Lagerplanung>();
                                    ListeDerReservierungen.Add(new Lagerplanung(EV.ReservID));
                                    // With automatic BDE withdrawal and a configured storage
                                    // strategy the query spans all storage places (null);
                                    // otherwise it is limited to the assignment's storage place.
                                    // The proposal's own reservation is passed along, and a
                                    // negative result is clamped to zero.
                                    decimal VerfBestandEntnahmeAnDatum = Lagerplanung.VerfügbarerLagerbestandAnDatum(EV.VarID, AutoEntnahmeBeiBDE && Einrichtung.PPSEinrichtung.GetEinrichtung().Lagerhaltungsstrategie != Lagerhaltungsstrategien.Unbekannt? null : ZUO.Lagerplatz, dbConn.GetDateTime(), 100, true, ListeDerReservierungen, kundenlist);
                                    if (VerfBestandEntnahmeAnDatum < 0) {
                                        VerfBestandEntnahmeAnDatum = 0;
                                    }
                                    // When the proposal's variant is the same article as the
                                    // position's, the position receives this freshly loaded
                                    // instance.
                                    Artikel OriginalVariante = Artikel.Load(EV.VarID);
                                    if (OriginalVariante.ID > 1 && OriginalVariante.ID == ZUO.Auftragsposition.WaWiArtikel.ID) {
                                        ZUO.Auftragsposition.WaWiArtikel = OriginalVariante;
                                    }
                                    WertEinheit VerfügbareMengeAnDatum = new WertEinheit(OriginalVariante.BasisArtikel.VkEinheitZuPpsEinheit(VerfBestandEntnahmeAnDatum), OriginalVariante.BasisArtikel.PPSEinheit);
                                    if (VerfügbareMengeAnDatum.Wert < 0) {
                                        VerfügbareMengeAnDatum.Wert = 0m;
                                    }
                                    // The smaller of the object sum and the stock available today
                                    // is what can be taken; e.g. objects holding 5 with 8
                                    // available gives 5 and reduced = true, and a requested 7 then
                                    // exceeds it by 2, the Unterschied.
                                    bool reduced = VerfügbareMenge < VerfügbareMengeAnDatum;
                                    WertEinheit AktuelleReservierung = reduced ? VerfügbareMenge : VerfügbareMengeAnDatum;
                                    if (ZUO.Menge > AktuelleReservierung) {
                                        Form WarteDialog = null;
                                        // With nothing available the whole requested quantity
                                        // counts as the shortfall.
                                        WertEinheit Unterschied = AktuelleReservierung.Wert > 0 ? ZUO.Menge - AktuelleReservierung : ZUO.Menge;
                                        // Meldungsprogrammierung
                                        if (OriginalVariante.BasisArtikel.NegativbestandZulassen == false) {
                                            // Negative stock forbidden. With nothing available a
                                            // message explains why (locked storage, changed object
                                            // quantity or plain shortage) and the assignment is
                                            // deleted. With some available the user chooses: Yes
                                            // takes only that amount, No deletes the assignment,
                                            // and Cancel aborts the whole booking.
                                            if (AktuelleReservierung.Wert <= 0) {
                                                if (ZUO.Lagerplatz != null && ZUO.Lagerplatz.Lager.Lagersperre) {
                                                    MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Die Entnahme von {0} ist nicht möglich, weil das Lager {1} gesperrt ist.", Zuo.Bezeichnung, ZUO.LagerPlatzBezeichnungKomplett), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                } else if (reduced) {
                                                    StringBuilder sb = new StringBuilder();
                                                    sb.AppendLine(Sprachtools.Translate("Eine Lagerobjektmenge für {0} hat sich geändert und es würde mit dieser Entnahme eine negative Menge entstehen.", Zuo.Bezeichnung));
                                                    sb.AppendLine(Sprachtools.Translate("Die Entnahme wird für dieses Lagerobjekt nicht durchgeführt."));
                                                    sb.AppendLine(Sprachtools.Translate("Bitte prüfen Sie diesen Zusammenhang und führen Sie eventuell eine weitere Materialentnahme durch."));
                                                    sb.AppendLine(Sprachtools.Translate("Objektdaten:"));
                                                    sb.AppendLine();
                                                    sb.Append(letztesBestandsobjekt != null ? GetLagereinzelobjektInformation(letztesBestandsobjekt) : GetEntnahmeZuordnungInformation(ZUO));
                                                    sb.AppendLine();
                                                    sb.AppendLine(Sprachtools.Translate("Entnahmemenge:    {0}", ZUO.Menge.ToString()));
                                                    sb.AppendLine(Sprachtools.Translate("Verfügbare Menge: {0}", AktuelleReservierung.ToString()));
                                                    MessageBox.Show(ZephirBaseForm4.MainWindow, sb.ToString(), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                } else {
                                                    MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Die Entnahme von {0} würde einen negativen Lagerbestand erzeugen!\nBitte überprüfen sie die eingetragenen Mengen.\nDie Entnahme wird abgebrochen.", Zuo.Bezeichnung), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                }
                                                ZUO.Delete(); // Entnahme verhindert löschen weil die Menge nicht verfügbar ist und negativer Lagerbestand unzulässig.. 
                                                ProgressDialogAsync.ResumeProgressbar(WarteDialog);
                                                continue;
                                            } else {
                                                // The progress dialog is suspended while the
                                                // question is shown and resumed before skipping the
                                                // assignment.
                                                WarteDialog = ProgressDialogAsync.SuspendProgressbar();
                                                StringBuilder sb = new StringBuilder();
                                                if (reduced) {
                                                    sb.AppendLine(Sprachtools.Translate("Eine Lagerobjektmenge für {0} hat sich geändert und es würde mit dieser Entnahme eine negative Menge entstehen.", Zuo.Bezeichnung));
                                                    sb.AppendLine(Sprachtools.Translate("Objektdaten:"));
                                                    sb.AppendLine();
                                                    sb.Append(letztesBestandsobjekt != null ? GetLagereinzelobjektInformation(letztesBestandsobjekt) : GetEntnahmeZuordnungInformation(ZUO));
                                                    sb.AppendLine();
                                                    sb.AppendLine(Sprachtools.Translate("Entnahmemenge:    {0}", ZUO.Menge.ToString()));
                                                    sb.AppendLine(Sprachtools.Translate("Verfügbare Menge: {0}", AktuelleReservierung.ToString()));
                                                    sb.AppendLine();
                                                } else {
                                                    sb.AppendLine(Sprachtools.Translate("Die Entnahme von {0} würde einen negativen Lagerbestand erzeugen.", Zuo.Bezeichnung));
                                                }
                                                sb.AppendLine(Sprachtools.Translate("Soll stattdessen nur die verfügbare Menge ({0} statt {1}) entnommen werden?", AktuelleReservierung.ToString("n4"), ZUO.Menge.ToString("n4")));
                                                DialogResult resDl = MessageBox.Show(ZephirBaseForm4.MainWindow, sb.ToString(), Sprachtools.S_Achtung, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                                                if (resDl == System.Windows.Forms.DialogResult.No) {
                                                    ZUO.Delete(); // Entnahme verhindert löschen weil die Menge nicht verfügbar ist und negativer Lagerbestand unzulässig.. 
                                                    ProgressDialogAsync.ResumeProgressbar(WarteDialog);
                                                    continue;
                                                } else if (resDl == System.Windows.Forms.DialogResult.Cancel) {
                                                    throw new ApplicationException(Sprachtools.Translate("Abbruch durch Benutzer"));
                                                }
                                                // Yes: the assignment is cut to the available
                                                // quantity and booked.
                                                ZUO.Menge = AktuelleReservierung;
                                            }
                                        } else if (OriginalVariante.BasisArtikel.Negativbestandwarnung) {
                                            // Negative stock allowed with warning: Yes keeps the
                                            // full quantity and lets stock go negative, No cuts it
                                            // to the available quantity, Cancel aborts. If
                                            // negative stock is allowed without the warning flag,
                                            // the full quantity is booked without asking.
                                            WarteDialog = ProgressDialogAsync.SuspendProgressbar();
                                            StringBuilder sb = new StringBuilder();
                                            if (reduced) {
                                                sb.AppendLine(Sprachtools.Translate("Eine Lagerobjektmenge für {0} hat sich geändert und es würde mit dieser Entnahme eine negative Menge entstehen.", Zuo.Bezeichnung));
                                                sb.AppendLine(Sprachtools.Translate("Objektdaten:"));
                                                sb.AppendLine();
                                                sb.Append(letztesBestandsobjekt != null ? GetLagereinzelobjektInformation(letztesBestandsobjekt) : GetEntnahmeZuordnungInformation(ZUO));
                                                sb.AppendLine();
                                                sb.AppendLine(Sprachtools.Translate("Entnahmemenge:    {0}", ZUO.Menge.ToString()));
                                                sb.AppendLine(Sprachtools.Translate("Verfügbare Menge: {0}", AktuelleReservierung.ToString()));
                                                sb.AppendLine();
                                            } else {
                                                sb.AppendLine(Sprachtools.Translate("Für das Material '{0}' steht im Lager '{1}' nicht die komplette Menge bereit.", OriginalVariante.Bezeichnung, ZUO.LagerPlatzBezeichnungKomplett));
                                                sb.AppendLine(Sprachtools.Translate("Der Lagerbestand würde negativ werden."));
                                                sb.AppendLine();
                                            }
                                            sb.AppendLine(Sprachtools.Translate("Soll die fehlende Menge {0} trotzdem aus dem Lager entnommen werden?", Unterschied.ToString("n4")));
                                            DialogResult resDl = MessageBox.Show(ZephirBaseForm4.MainWindow, sb.ToString(), Sprachtools.S_Achtung, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                                            if (resDl == System.Windows.Forms.DialogResult.No) {
                                                ZUO.Menge = AktuelleReservierung;
                                            } else if (resDl == System.Windows.Forms.DialogResult.Cancel) {
                                                throw new ApplicationException(Sprachtools.Translate("Abbruch durch Benutzer"));
                                            }
                                        }
                                    }
                                    // Stock objects are moved to the order position only for
                                    // articles not managed in containers; each listed entry is
                                    // treated as a LagerEinzelobjekt here.
                                    if (!WAWI.Gebindeverwaltung) {  // Einzelobjekt-Verwaltung
                                        foreach (LagerEinzelobjekt LEO in ZUO.EntnahmeEinzelobjekte) {
                                            LagereinzelobjektEntnehmen(LEO, ZUO);
                                        }
                                    }
                                    if (!geänderteArtikel.Contains(WAWI)) {
                                        geänderteArtikel.Add(WAWI);
                                    }
                                    // BDE mode recalculates reservations from the open quantity.
                                    // Otherwise the proposal's reservation is reduced by the
                                    // booked quantity converted to the sales unit, e.g. reserved
                                    // 10 and booked 4 leaves 6, and a reservation at zero or below
                                    // is left alone.
                                    if (AutoEntnahmeBeiBDE) {
                                        ReservierungenAngleichenBeiBDE(ZUO, WAWI);
                                    } else {
                                        Lagerplanung LP = new Lagerplanung(EV.ReservID);
                                        if (LP.Menge > decimal.Zero) {
                                            LP.Menge -= OriginalVariante.BasisArtikel.PpsEinheitZuVkEinheit(ZUO.Menge.Convert(OriginalVariante.BasisArtikel.PPSEinheit).Wert);
                                            LP.Save();
                                        }
                                    }
                                } else {
                                    // Non-stock-managed or base-variant positions: the quantity is
                                    // added to the actual quantity, and the assignment is saved
                                    // with the marks carried out, withdrawal, time and user.
                                    ZUO.Auftragsposition.IstMenge += ZUO.Menge;
                                    ZUO.Auftragsposition.SaveMengen();
                                    ZUO.IstEntnahme = true;
                                    ZUO.WurdeDurchgeführt = true;
                                    ZUO.Eintrag = new FenvitoDate(User.Current.Datenbankverbindung.GetDateTime());
                                    ZUO.Bearbeiter = User.Current.ToString();
                                    ZUO.Save();
                                    if (!geänderteArtikel.Contains(ZUO.Auftragsposition.WaWiArtikel)) {
                                        geänderteArtikel.Add(ZUO.Auftragsposition.WaWiArtikel);
                                    }
                                    // Here reservations are adjusted only when the article keeps
                                    // no stock.
                                    if (ZUO.Auftragsposition.WaWiArtikel != null && !ZUO.Auftragsposition.WaWiArtikel.BasisArtikel.Bestandführung) {
                                        if (AutoEntnahmeBeiBDE) {
                                            ReservierungenAngleichenBeiBDE(ZUO, ZUO.Auftragsposition.WaWiArtikel);
                                        } else {
                                            Lagerplanung LP = new Lagerplanung(EV.ReservID);
                                            if (LP.Menge > decimal.Zero) {
                                                LP.Menge -= ZUO.Auftragsposition.WaWiArtikel.BasisArtikel.PpsEinheitZuVkEinheit(ZUO.Menge.Convert(ZUO.Auftragsposition.WaWiArtikel.BasisArtikel.PPSEinheit).Wert);
                                                LP.Save();
                                            }
                                        }
                                    }
                                }
                                // After each booked assignment the BOM position takes over the
                                // order position's withdrawn quantity, and a MaterialPosition is
                                // then updated.
                                Zuo.EntnommeneMenge = ZUO.Auftragsposition.Entnahme;
                                if (Zuo is MaterialPosition) {
                                    ((MaterialPosition)Zuo).Update();
                                }
                            }
                        }
                    }
                }
            }
            // Deliverability of documents is refreshed once per changed article, before the
            // commit.
            foreach (Artikel WAWI in geänderteArtikel) {
                WaWi.Artikel.Lagerverwaltung.Lagerverwaltung.UpdateBelegeLieferbarkeit();
            }
            transaction.Commit();
        } catch (Exception ex) {
            // The null check covers a failure inside BeginTransaction itself, when there is
            // nothing to roll back.
            transaction?.Rollback();
            throw ex;
        } finally {
            // Reloads the positions from the database whether the booking committed or rolled
            // back, so the in-memory list matches what is stored.
            Reject();
        }
    }

    /// <summary>
    /// Linear search by ID over the given list only, without descending into deeper levels; null
    /// when absent.
    /// </summary>
    private FertigungsauftragPosition FindFap(ArrayList Positionen, int Posid)
    {
        foreach (FertigungsauftragPosition FAP in Positionen) {
            if (FAP.ID == Posid) {
                return FAP;
            }
        }
        return null;
    }

    /// <summary>
    /// Builds the object data block of shortage messages from the assignment's own fields, one
    /// bullet line per field that is non-empty, non-null or, for the price, non-zero.
    /// </summary>
    private StringBuilder GetEntnahmeZuordnungInformation(EntnahmeEinlagerungZuo ZUO)
    {
        StringBuilder sb = new StringBuilder();
        sb.AppendLine(Sprachtools.Translate(" • Bezeichnung: {0}", ZUO.Bezeichnung));
        if (string.IsNullOrEmpty(ZUO.Serial) == false) {
            sb.AppendLine(Sprachtools.Translate(" • Seriennummer: {0}", ZUO.Serial));
        }
        if (string.IsNullOrEmpty(ZUO.Charge) == false) {
            sb.AppendLine(Sprachtools.Translate(" • Charge: {0}", ZUO.Charge));
        }
        if (string.IsNullOrEmpty(ZUO.Zeichnungsnummer) == false) {
            sb.AppendLine(Sprachtools.Translate(" • Zeichnungsnummer: {0}", ZUO.Zeichnungsnummer));
        }
        if (string.IsNullOrEmpty(ZUO.Version) == false) {
            sb.AppendLine(Sprachtools.Translate(" • Version: {0}", ZUO.Version));
        }
        if (string.IsNullOrEmpty(ZUO.LagerPlatzBezeichnungKomplett) == false) {
            sb.AppendLine(Sprachtools.Translate(" • Lagerplatz: {0} - {1}", ZUO.LagerPlatzNummerKomplett, ZUO.LagerPlatzBezeichnungKomplett));
        }
        if (ZUO.Hersteller != null) {
            sb.AppendLine(Sprachtools.Translate(" • Hersteller: {0}", ZUO.Hersteller.Firmenname));
        }
        if (ZUO.HerstellungsDatum != null) {
            sb.AppendLine(Sprachtools.Translate(" • Herstellungsdatum: {0}", ZUO.HerstellungsDatum.Date.ToShortDateString()));
        }
        if (ZUO.Lieferant != null) {
            sb.AppendLine(Sprachtools.Translate(" • Lieferant: {0}", ZUO.Lieferant.Firmenname));
        }
        if (ZUO.EinkaufsDatum != null) {
            sb.AppendLine(Sprachtools.Translate(" • Einkaufsdatum: {0}", ZUO.EinkaufsDatum.Date.ToShortDateString()));
        }
        if (ZUO.VerfallsDatum != null) {
            sb.AppendLine(Sprachtools.Translate(" • Verfallsdatum: {0}", ZUO.VerfallsDatum.Date.ToShortDateString()));
        }
        if (ZUO.EKP != decimal.Zero) {
            // The price is formatted with the number of decimal places configured for unit prices.
            sb.AppendLine(Sprachtools.Translate(" • EKP: {0}", Format.Einzelpreis(ZUO.EKP, ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS)));
        }
        return sb;
    }

    /// <summary>
    /// Same block as above but from a stock object, whose storage place, manufacturer and supplier
    /// come from the object's own text lookups.
    /// </summary>
    private StringBuilder GetLagereinzelobjektInformation(LagerEinzelobjekt LEO)
    {
        StringBuilder sb = new StringBuilder();
        sb.AppendLine(Sprachtools.Translate(" • Bezeichnung: {0}", LEO.Bezeichnung));
        if (string.IsNullOrEmpty(LEO.Serial) == false) {
            sb.AppendLine(Sprachtools.Translate(" • Seriennummer: {0}", LEO.Serial));
        }
        if (string.IsNullOrEmpty(LEO.Charge) == false) {
            sb.AppendLine(Sprachtools.Translate(" • Charge: {0}", LEO.Charge));
        }
        if (string.IsNullOrEmpty(LEO.Zeichnungsnummer) == false) {
            sb.AppendLine(Sprachtools.Translate(" • Zeichnungsnummer: {0}", LEO.Zeichnungsnummer));
        }
        if (string.IsNullOrEmpty(LEO.Version) == false) {
            sb.AppendLine(Sprachtools.Translate(" • Version: {0}", LEO.Version));
        }
        if (string.IsNullOrEmpty(LEO.GetLagerNummer()) == false) {
            sb.AppendLine(Sprachtools.Translate(" • Lagerplatz: {0} - {1}", LEO.GetLagerNummer(), LEO.GetLager()));
        }
        if (string.IsNullOrEmpty(LEO.HerstellerBezeichnung) == false) {
            sb.AppendLine(Sprachtools.Translate(" • Hersteller: {0}", LEO.HerstellerBezeichnung));
        }
        if (LEO.HerstellungsDatum != null) {
            sb.AppendLine(Sprachtools.Translate(" • Herstellungsdatum: {0}", LEO.HerstellungsDatum.Date.ToShortDateString()));
        }
        if (string.IsNullOrEmpty(LEO.LieferantenBezeichnung) == false) {
            sb.AppendLine(Sprachtools.Translate(" • Lieferant: {0}", LEO.LieferantenBezeichnung));
        }
        if (LEO.EinkaufsDatum != null) {
            sb.AppendLine(Sprachtools.Translate(" • Einkaufsdatum: {0}", LEO.EinkaufsDatum.Date.ToShortDateString()));
        }
        if (LEO.VerfallsDatum != null) {
            sb.AppendLine(Sprachtools.Translate(" • Verfallsdatum: {0}", LEO.VerfallsDatum.Date.ToShortDateString()));
        }
        if (LEO.EKP != decimal.Zero) {
            sb.AppendLine(Sprachtools.Translate(" • EKP: {0}", Format.Einzelpreis(LEO.EKP, ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS)));
        }
        return sb;
    }

    /// <summary>
    /// Turns a requested quantity for one order position into assignments and appends them to
    /// Positionen without saving. A withdrawal splits the quantity over the stock objects at the
    /// storage place, in the order returned for the configured storage strategy. A return splits it
    /// over the objects already assigned to the position. Each assignment references exactly one
    /// stock object.
    /// </summary>
    public void GenerateEntnahmeEinlagerungZuordnung(int lagerplatzid, int auftragID, int fapID, decimal menge, bool istEntnahme)
    {
        Fertigungsauftrag Auftrag = new Fertigungsauftrag(auftragID);
        FertigungsauftragPosition FAP = Auftrag.GetPosition(fapID);
        // The requested amount is taken in the current unit of the position's target quantity.
        WertEinheit beMenge = new WertEinheit(menge, FAP.SollMenge.AktEinheit);
        Entnahmevorschlag EV = null;
        List<EntnahmeEinlagerungZuo> ListE = new List<EntnahmeEinlagerungZuo>();
        BasisArtikel BA = FAP.WaWiArtikel.BasisArtikel;
        PPSEinrichtung PPSEINR = PPSEinrichtung.GetEinrichtung();
        EntnahmevorschlagCollection EVC = EntnahmevorschlagCollection.Load(FAP.TechPosMatzuordnung);
        // Prefers the proposal for the requested storage place; failing that the first proposal is
        // used, but the requested storage place remains in effect unless it is 0.
        if (EVC.Count > 0) {
            foreach (Entnahmevorschlag VORS in EVC) {
                if (VORS.LagerPlatzID == lagerplatzid) {
                    EV = VORS;
                    break;
                }
            }
            if (EV == null) { // kein passender Vorschlag mit Lagerplatz gefunden .. wird der erste entnommen in der Anzahl des gewünschten Lagerplatzes..
                EV = EVC[0];
            }
        } else {
            // Without any proposal an automatic disposition is run and the proposals reloaded; a
            // failed disposition throws.
            if (AutoDispo.Disponieren(Auftrag, FAP, null, true) == false) {
                throw new Exception(Sprachtools.Translate("Es existiert kein gültiger Entnahmevorschlag."));
            }
            EVC = EntnahmevorschlagCollection.Load(FAP.TechPosMatzuordnung);
            EV = EVC[0];
        }
        // The proposal carries the remaining quantity through the splitting loops and is
        // decremented there; this method does not save it.
        EV.ZuEntnehmendeMenge = beMenge;

        // 0 means the proposal's storage place is used.
        if (lagerplatzid == 0) {
            lagerplatzid = EV.LagerPlatzID;
        }

        if (istEntnahme) {
            // Negative stock allowed: objects fill the quantity in order, but the last object in
            // the list takes whatever remains even beyond its stock; e.g. 10 requested from
            // objects holding 4 and 3 gives 4 and 6.
            if (BA.NegativbestandZulassen) {
                LEOList LEOListe = LagerEinzelobjekt.GetLagereinzelobjekte(FAP.WaWiArtikel.ID, LagerManager.GetLagerPlatz(lagerplatzid), LEOTyp.Bestand, PPSEINR.Lagerhaltungsstrategie);
                EV.ZuEntnehmendeMenge.ConvertTo(BA.PPSEinheit);
                if (LEOListe.Count > 0) {
                    for (int i = 0; i <= LEOListe.Count - 1; i++) {
                        if (EV.ZuEntnehmendeMenge.Wert <= decimal.Zero) {
                            break;
                        }
                        LagerEinzelobjekt LEOActual = LEOListe[i];
                        ArrayList LEOActualInList = new ArrayList();
                        LEOActualInList.Add(LEOActual);
                        WertEinheit LEOActualMenge = new WertEinheit(BA.VkEinheitZuPpsEinheit(LEOActual.Menge), BA.PPSEinheit);
                        // Objects without positive stock produce no assignment.
                        if (LEOActualMenge.Wert <= decimal.Zero) {
                            continue;
                        }
                        WertEinheit Menge0 = null;
                        if (i == LEOListe.Count - 1) // Letztes Objekt
                        {
                            Menge0 = new WertEinheit(EV.ZuEntnehmendeMenge); 
                        } else if (LEOActualMenge >= EV.ZuEntnehmendeMenge) {
                            Menge0 = new WertEinheit(EV.ZuEntnehmendeMenge);
                            EV.ZuEntnehmendeMenge.Wert = 0;
                        } else {
                            Menge0 = LEOActualMenge;
                            EV.ZuEntnehmendeMenge -= LEOActualMenge;
                        }
                        EntnahmeEinlagerungZuo EEZU = new EntnahmeEinlagerungZuo(FAP, auftragID, LagerManager.GetLagerPlatz(lagerplatzid).ID, Menge0);
                        EEZU.EntnahmeEinzelobjekte = LEOActualInList;
                        EEZU.IstEntnahme = istEntnahme;
                        ListE.Add(EEZU);
                    }
                } else {
                    // No stock object at the place: an empty object is created and saved there, so
                    // the whole quantity has an object to be booked against.
                    LagerEinzelobjekt LEO = new LagerEinzelobjekt(FAP.WaWiArtikel.ID, lagerplatzid);
                    LEO.SetIsNew = true;
                    LEO.Bezeichnung = FAP.WaWiArtikel.Bezeichnung;
                    LEO.EKFaktorID = BA.EKFaktorID;
                    LEO.SetNullMengeSperrFlag(true);
                    LEO.Menge = 0;
                    LEO.DB = dbConn;
                    LEO.Save();
                    ArrayList LEOActualInList = new ArrayList();
                    LEOActualInList.Add(LEO);
                    EntnahmeEinlagerungZuo EEZU = new EntnahmeEinlagerungZuo(FAP, auftragID, LagerManager.GetLagerPlatz(lagerplatzid).ID, EV.ZuEntnehmendeMenge);
                    EEZU.EntnahmeEinzelobjekte = LEOActualInList;
                    EEZU.IstEntnahme = istEntnahme;
                    ListE.Add(EEZU);
                }
            } else {
                // Negative stock forbidden: objects are consumed in order up to their stock, e.g.
                // 10 from objects of 4 and 8 gives 4 and 6; any part that no object covers
                // produces no assignment.
                LEOList LEOListe = LagerEinzelobjekt.GetLagereinzelobjekte(FAP.WaWiArtikel.ID, LagerManager.GetLagerPlatz(lagerplatzid), LEOTyp.Bestand, PPSEINR.Lagerhaltungsstrategie);
                EV.ZuEntnehmendeMenge.ConvertTo(BA.PPSEinheit);
                foreach (LagerEinzelobjekt LEOActual in LEOListe) {
                    if (EV.ZuEntnehmendeMenge.Wert <= decimal.Zero) {
                        break;
                    }
                    ArrayList LEOActualInList = new ArrayList();
                    LEOActualInList.Add(LEOActual);
                    WertEinheit LEOActualMenge = new WertEinheit(BA.VkEinheitZuPpsEinheit(LEOActual.Menge), BA.PPSEinheit);
                    if (LEOActualMenge.Wert <= decimal.Zero) {
                        continue;
                    }
                    WertEinheit Menge0 = null;
                    if (LEOActualMenge >= EV.ZuEntnehmendeMenge) {
                        Menge0 = new WertEinheit(EV.ZuEntnehmendeMenge);
                        EV.ZuEntnehmendeMenge.Wert = 0;
                    } else {
                        Menge0 = LEOActualMenge;
                        EV.ZuEntnehmendeMenge -= LEOActualMenge;
                    }
                    EntnahmeEinlagerungZuo EEZU = new EntnahmeEinlagerungZuo(FAP, auftragID, LagerManager.GetLagerPlatz(lagerplatzid).ID, Menge0);
                    EEZU.EntnahmeEinzelobjekte = LEOActualInList;
                    EEZU.IstEntnahme = istEntnahme;
                    ListE.Add(EEZU);
                }
            }
        } else {
            // Return: only stock objects already assigned to the position are candidates;
            // containers in that list are ignored.
            LEOList LEOListe = new LEOList();
            foreach (object bestandsobjekt in FAP.LagerEinzelObjekte) {
                if (bestandsobjekt is LagerEinzelobjekt) {
                    LEOListe.Add((LagerEinzelobjekt)bestandsobjekt);
                }
            }
            {
                foreach (LagerEinzelobjekt LEOActual in LEOListe) {
                    // Each object takes back at most what it holds; e.g. returning 5 over objects
                    // of 3 and 4 yields 3 and 2, and the loop stops once nothing remains.
                    if (beMenge.Wert == decimal.Zero) {
                        break;
                    }
                    ArrayList LEOActualInList = new ArrayList();
                    EntnahmeEinlagerungZuo EEZU = new EntnahmeEinlagerungZuo(FAP, auftragID, lagerplatzid, new WertEinheit(0, BA.PPSEinheit));
                    EEZU.IstEntnahme = istEntnahme;
                    WertEinheit LEOActualMenge = new WertEinheit(BA.VkEinheitZuPpsEinheit(LEOActual.Menge), BA.PPSEinheit);
                    if (beMenge > LEOActualMenge) {
                        EEZU.Menge += LEOActualMenge;
                        beMenge -= LEOActualMenge;
                    } else {
                        EEZU.Menge = new WertEinheit(beMenge);
                        beMenge.Wert = decimal.Zero;
                    }
                    LEOActualInList.Add(LEOActual);
                    EEZU.EntnahmeEinzelobjekte = LEOActualInList;
                    ListE.Add(EEZU);
                }
            }
        }

        // Every new assignment is linked to this sheet, the order position and the chosen
        // proposal; Entnahme and Rückgabe only book assignments whose proposal ID is above 0.
        foreach (EntnahmeEinlagerungZuo EEZU in ListE) {
            EEZU.Materialschein = this;
            EEZU.Bezeichnung = FAP.Bezeichnung;
            EEZU.Positionsnummer = FAP.PositionsNummer;
            EEZU.Auftragsposition = FAP;
            EEZU.EntnahmeVorschlagID = EV.ID;
            Positionen.Add(EEZU);
        }
    }

    /// <summary>
    /// Returns null without a current user or connection. An order that already has a sheet gets
    /// the first one found loaded; otherwise a new sheet is created for the order and saved at
    /// once, so it has an ID on return.
    /// </summary>
    public static Materialentnahmeschein GenerateMaterialEntnahmescheinFürAuftragID(int auftragID)
    {
        Materialentnahmeschein meSchein = null;
        if (User.Current == null || User.Current.Datenbankverbindung == null) {
            return meSchein;
        }
        using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT MaterialentnahmescheinID FROM Materialentnahmeschein WHERE AuftragID = " + auftragID.ToString())) {
            if (reader.Read()) {
                return new Materialentnahmeschein(reader.GetInt32("MaterialentnahmescheinID"));
            }
        }
        Fertigungsauftrag Auftrag = new Fertigungsauftrag(auftragID);
        meSchein = new Materialentnahmeschein();
        meSchein.Fertigungsauftrag = Auftrag;
        meSchein.Save();
        return meSchein;
    }

    /// <summary>
    /// Loads all reservations of the article for the order position and returns their summed
    /// quantity through the out parameter; an empty list gives 0.
    /// </summary>
    private List<Lagerplanung> GetReservierungen(int ArtikelID, int FapID, out decimal ReservierteMengeVKEinheit)
    {
        ReservierteMengeVKEinheit = decimal.Zero;
        List<Lagerplanung> LPL = Lagerplanung.LoadLagerplanungen(ArtikelID, FapID);
        foreach (Lagerplanung LP in LPL) {
            ReservierteMengeVKEinheit += LP.Menge;
        }
        return LPL;
    }

    /// <summary>
    /// Walks up to the root order. A root that is not a customer order shows a stop message and
    /// yields null; a customer order yields its document assignments.
    /// </summary>
    private BelegZuordnungCollection KundenUnterauftrag(Fertigungsauftrag FAAuftrag)
    {
        if (FAAuftrag.ParentFAID != 0)
        {
            // Übergeordnetst Auftrag laden...
            return KundenUnterauftrag(new Fertigungsauftrag(Fertigungsauftrag.LoadAbsoluteRootID(FAAuftrag.ParentFAID)));
        }
        else
        {
            if (FAAuftrag.Art != FertigungsauftragArt.Kundenauftrag)
            {
                MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate($"Dieser Fertigungsauftrag ist Unterauftrag eines Lagerauftrags.{Environment.NewLine}Kundenbeistellungen können darin nicht verwendet werden, da diese immer einen speziellen Kunden zugeordnet sind."), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return null;
            }
            return FAAuftrag.BelegZuordnungCollection;
        }
    }

    /// <summary>
    /// Moves stock into the order position; objects already assigned to a position are left as they
    /// are. Without LagerPlusVerkauf serial handling the object is split: a copy holding the booked
    /// quantity is assigned to the position and the source is reduced, e.g. source 10 and booking 3
    /// leave 7 plus a new object of 3. With it, the whole object is assigned.
    /// </summary>
    private void LagereinzelobjektEntnehmen(LagerEinzelobjekt LEO, EntnahmeEinlagerungZuo ZUO)
    {
        if (LEO.FertigungsauftragpositionID != 0) {
            return;
        }
        WertEinheit EntnommenesMenge;
        // Default place of the supplier consignment store; bookings from there are also recorded
        // through Verbrauchsobjekte.
        LagerPlatz KonsignationsLager = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Lieferantenkonsignationslager);
        if (ZUO.Auftragsposition.WaWiArtikel.BasisArtikel.SerienNrVerw != SerienNrVerw.LagerPlusVerkauf) {
            BasisArtikel BA = ZUO.Auftragsposition.WaWiArtikel.BasisArtikel;
            ZUO.Menge.ConvertTo(BA.PPSEinheit);
            LagerEinzelobjekt NeuesLEOH = new LagerEinzelobjekt(LEO);
            NeuesLEOH.FertigungsauftragpositionID = ZUO.Auftragsposition.ID;
            // Stock object quantities are in the sales unit, so the PPS quantity is converted
            // back.
            NeuesLEOH.Menge = BA.PpsEinheitZuVkEinheit(ZUO.Menge.Wert);
            NeuesLEOH.Save();
            LEO.Menge -= NeuesLEOH.Menge;
            // A source object emptied at the consignment place is itself marked as assigned to the
            // position.
            if (LEO.Menge == decimal.Zero && NeuesLEOH.LagerplatzID == KonsignationsLager.ID) {
                LEO.FertigungsauftragpositionID = ZUO.Auftragsposition.ID;
            }
            LEO.Save();
            if (NeuesLEOH.LagerplatzID == KonsignationsLager.ID) {
                new Verbrauchsobjekte(NeuesLEOH, null, false, false);
            }
            EntnommenesMenge = new WertEinheit(ZUO.Menge.Wert, ZUO.Auftragsposition.WaWiArtikel.BasisArtikel.PPSEinheit);
            // The position records the withdrawal with the new and the source object, this sheet
            // and the proposal.
            ZUO.Auftragsposition.Lagerentnahme(EntnommenesMenge, NeuesLEOH, LEO, this, ZUO.EntnahmeVorschlagID, LEOTyp.EntnahmeFürFA);
            ZUO.Auftragsposition.SaveMengen();
        } else {
            LEO.FertigungsauftragpositionID = ZUO.Auftragsposition.ID;
            LEO.Save();
            if (LEO.LagerplatzID == KonsignationsLager.ID) {
                new Verbrauchsobjekte(LEO, null, false, false);
            }
            // The booked amount is the object's whole quantity, converted to the PPS unit.
            EntnommenesMenge = new WertEinheit(ZUO.Auftragsposition.WaWiArtikel.BasisArtikel.VkEinheitZuPpsEinheit(LEO.Menge), ZUO.Auftragsposition.WaWiArtikel.BasisArtikel.PPSEinheit);
            ZUO.Auftragsposition.Lagerentnahme(EntnommenesMenge, LEO, null, this, ZUO.EntnahmeVorschlagID, LEOTyp.EntnahmeFürFA);
            ZUO.Auftragsposition.SaveMengen();
        }
    }

    /// <summary>
    /// Reverses a withdrawal for one assigned stock object. Without LagerPlusVerkauf serial
    /// handling, the quantity goes back to a stock object at the assignment's storage place that
    /// matches serial, batch, drawing, version, dates, price and consignment customer. If none
    /// matches, a new zero object cloned from the returned one receives it. The returned object is
    /// reduced and deleted when empty. With it, the whole object is released back to stock.
    /// </summary>
    private void LagereinzelobjektZurückgeben(LagerEinzelobjekt RückgabeLEO, EntnahmeEinlagerungZuo ZUO)
    {
        LagerPlatz KonsignationsLager = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Lieferantenkonsignationslager);
        if (ZUO.Auftragsposition.WaWiArtikel.BasisArtikel.SerienNrVerw != SerienNrVerw.LagerPlusVerkauf) {
            BasisArtikel BA = ZUO.Auftragsposition.WaWiArtikel.BasisArtikel;
            ZUO.Menge.ConvertTo(BA.PPSEinheit);
            decimal menge = BA.PpsEinheitZuVkEinheit(ZUO.Menge.Wert);
            LEOList LOBJ = LagerEinzelobjekt.Suchen(ZUO.Auftragsposition.WaWiArtikel, RückgabeLEO.Serial, RückgabeLEO.Charge, RückgabeLEO.Zeichnungsnummer, RückgabeLEO.Version, ZUO.Lagerplatz, RückgabeLEO.EinkaufsDatum, RückgabeLEO.HerstellungsDatum, RückgabeLEO.VerfallsDatum, RückgabeLEO.EKP, 0, LEOTyp.Bestand, RückgabeLEO.Verkaufskonsignationskunde);
            LagerEinzelobjekt LEONeu = null;
            if (LOBJ.Count > 0) {
                LEONeu = LOBJ[0];
            } else {
                LEONeu = new LagerEinzelobjekt(RückgabeLEO);
                LEONeu.Set_LagerplatzID(ZUO.LagerplatzID);
                LEONeu.Menge = 0;
            }
            LEONeu.FertigungsauftragpositionID = 0;
            LEONeu.Menge += menge;
            LEONeu.Save();
            if (RückgabeLEO.LagerplatzID == KonsignationsLager.ID) {
                new Verbrauchsobjekte(RückgabeLEO);
            }
            RückgabeLEO.Menge -= menge;
            if (RückgabeLEO.Menge == decimal.Zero) {
                RückgabeLEO.Delete();
            } else {
                RückgabeLEO.Save();
            }
            ZUO.Auftragsposition.NummerobjektEinlagern(LEONeu, menge);
            ZUO.Auftragsposition.SaveMengen();
        } else {
            if (RückgabeLEO.LagerplatzID == KonsignationsLager.ID) {
                new Verbrauchsobjekte(RückgabeLEO);
            }
            RückgabeLEO.FertigungsauftragpositionID = 0;
            RückgabeLEO.Save();
            ZUO.Auftragsposition.NummerobjektEinlagern(RückgabeLEO);
            ZUO.Auftragsposition.SaveMengen();
        }
    }

    /// <summary>
    /// Releases the sheet lock if one exists, and the order lock only when the order is not loaded
    /// in an edit form.
    /// </summary>
    public void LeaveEditmode()
    {
        if (rowLocker != null) {
            rowLocker.LeaveEditmode();
        }
        if (Fertigungsauftrag != null && Fertigungsauftrag.InEditFormGeladen == false) {
            Fertigungsauftrag.LeaveEditmode();
        }
    }

    /// <summary>
    /// Reads the sheet row joined with its order; an ID without a matching joined row leaves the
    /// fields at their defaults. The positions are then loaded and linked to order positions by ID,
    /// which goes through the Fertigungsauftrag getter and so loads the order. Any error is
    /// rethrown with a translated message.
    /// </summary>
    private void Load()
    {
        string query = "SELECT ms.AuftragID,ms.aMaterialentnahmescheinnummer,ms.dateAngelegt,ms.Bearbeiter,f.aAuftragnummer FROM materialentnahmeschein ms, fertigungsauftrag f WHERE ms.AuftragID=f.AuftragID AND MaterialentnahmescheinID=" + materialentnahmescheinID.ToString();
        try {
            using (DataReaderEx rdr = dbConn.getResultReaderEx(query)) {
                while (rdr.Read()) {
                    auftragID = rdr.GetInt32("AuftragID");
                    aMaterialentnahmescheinnummer = rdr.GetString("aMaterialentnahmescheinnummer");
                    dateAngelegt = rdr.GetZephirDate("dateAngelegt");
                    auftragsnummer = rdr.GetString("aAuftragnummer");
                    bearbeiter = new User(user, rdr.GetInt32("Bearbeiter"));
                }
            }
            positionen = EntnahmeEinlagerungZuo.Load(0, materialentnahmescheinID, false);
            foreach (EntnahmeEinlagerungZuo ZUO in positionen) {
                foreach (FertigungsauftragPosition FAP in Fertigungsauftrag.GetAllePositionen()) {
                    if (ZUO.PositionID == FAP.ID) {
                        ZUO.Auftragsposition = FAP;
                        break;
                    }
                }
            }
            rowLocker = CreateDataRowLocker();
        } catch (Exception ex) {
            throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden des Materialentnahmescheines:\n{0}", ex.Message));
        }
    }

    /// <summary>
    /// Tries a customer-supplied withdrawal for each customer of the document assignments in turn
    /// and stops at the first success, saving the position quantities; false when none succeeds or
    /// the collection is empty.
    /// </summary>
    private bool MaterialEntnehmenKBS(EntnahmeEinlagerungZuo ZUO, BelegZuordnungCollection BZuoColl)
    {
        foreach (BelegZuordnung BZuo in BZuoColl) {
            if (ZUO.Auftragsposition.Lagerentnahme(ZUO.Menge, ZUO.Lagerplatz, Geschäftspartner.GeschäftspartnerLaden(BZuo.KundenID), ZUO)) {
                ZUO.Auftragsposition.SaveMengen();
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Getting the sheet lock reloads the sheet so edits start from current data; the result is
    /// whether the order lock was also obtained. A lock held by another user surfaces as a message
    /// naming that user.
    /// </summary>
    public bool QueryEditmode()
    {
        try {
            if (rowLocker.QueryEditmode()) {
                Load();
            }
            if (Fertigungsauftrag.QueryEditmode()) {
                return true;
            }
            return false;
        } catch (EditmodeFailedException ex) {
            throw new ApplicationException(Sprachtools.Translate("Der Bereich kann nicht bearbeitet werden da er bereits von {0} bearbeitet wird", ex.User.VollName));
        }
    }

    /// <summary>
    /// Discards in-memory changes: clears the modified flag and, for a saved sheet, reloads the
    /// positions from the database and relinks them to the order positions; an unsaved sheet keeps
    /// its current list.
    /// </summary>
    public void Reject()
    {
        geändert = false;
        if (IsNew) {
            return;
        }
        positionen = EntnahmeEinlagerungZuo.Load(0, ID, false);
        foreach (EntnahmeEinlagerungZuo ZUO in positionen) {
            foreach (FertigungsauftragPosition FAP in Fertigungsauftrag.GetAllePositionen()) {
                if (ZUO.PositionID == FAP.ID) {
                    ZUO.Auftragsposition = FAP;
                }
            }
        }
    }

    /// <summary>
    /// BDE mode: the open quantity (target minus actual, in the PPS unit, divided by the
    /// stock-to-PPS factor unless that is 0) is compared with the reserved total. If more is
    /// reserved, reservations are walked in load order. Those not larger than the remaining open
    /// quantity are deleted and subtracted from it, and the first larger one is cut to the
    /// remainder before returning. E.g. open 5 with reservations 3 and 4 deletes 3 and cuts 4 to 2.
    /// </summary>
    private void ReservierungenAngleichenBeiBDE(EntnahmeEinlagerungZuo ZUO, Artikel Artikel)
    {
        WertEinheit Menge = new WertEinheit(ZUO.Auftragsposition.SollMenge - ZUO.Auftragsposition.IstMenge);
        if (Menge.AktEinheit != Artikel.BasisArtikel.PPSEinheit && Artikel.VariantenID != 1) { // mit = 1 fallen alte Fälle weg.. 
            Menge.ConvertTo(Artikel.BasisArtikel.PPSEinheit);
        }
        decimal REAE = Artikel.BasisArtikel.FaktorLagerZuPPS == decimal.Zero ? Menge.Wert : Menge.Wert / Artikel.BasisArtikel.FaktorLagerZuPPS;
        List<Lagerplanung> ListeDerReservierungen = GetReservierungen(Artikel.ID, ZUO.Auftragsposition.ID, out decimal MengeReserviert);
        if (REAE < MengeReserviert) {
            if (REAE > decimal.Zero) {
                foreach (Lagerplanung LP in ListeDerReservierungen) {
                    if (REAE <= decimal.Zero) {
                        break;
                    }
                    if (LP.Menge <= REAE) {
                        REAE -= LP.Menge;
                        LP.Delete(LP.LagerplanungsTyp);
                    } else {
                        LP.Menge = REAE;
                        LP.Save();
                        REAE = 0;
                        return;
                    }
                }
            } else {
                // Nothing open: all reservations are deleted in one call or, when there are none,
                // the planning of the variant's base article is updated.
                if (ListeDerReservierungen.Count > 0) {
                    Lagerplanung.DeleteMultipleDatasets(ListeDerReservierungen);
                } else {
                    Lagerplanung.Update_Lagervariante_Basisartikel(Artikel.ID);
                }
            }
        } else {
            // Reserved total not above the open quantity: only the base article planning is
            // updated.
            Lagerplanung.Update_Lagervariante_Basisartikel(Artikel.ID);
        }
    }

    /// <summary>
    /// After a return the open quantity in the stock unit minus the reserved total is the
    /// shortfall, e.g. open 8 and reserved 5 give 3. It is added to the first reservation at the
    /// assignment's storage place. If there is none and the order is not closed, a new reservation
    /// with priority 100 is created and the proposal points at it. A zero or negative difference
    /// changes nothing.
    /// </summary>
    private void ReservierungenAngleichenBeiRückgabe(EntnahmeEinlagerungZuo ZUO, Entnahmevorschlag EV, Artikel Artikel)
    {
        BasisArtikel BA = Artikel.BasisArtikel;
        WertEinheit Menge = new WertEinheit(ZUO.Auftragsposition.SollMenge - ZUO.Auftragsposition.IstMenge);
        if (Menge.AktEinheit != BA.PPSEinheit) {
            Menge.ConvertTo(BA.PPSEinheit);
        }
        decimal REAE = BA.FaktorLagerZuPPS == decimal.Zero ? Menge.Wert : Menge.Wert / BA.FaktorLagerZuPPS;
        List<Lagerplanung> ListeDerReservierungen = GetReservierungen(Artikel.ID, ZUO.Auftragsposition.ID, out decimal MengeReserviert);
        decimal UnterschiedMenge = REAE - MengeReserviert;
        if (UnterschiedMenge > decimal.Zero) {
            foreach (Lagerplanung LP in ListeDerReservierungen) {
                if (LP.LagerPlatz.ID == ZUO.LagerplatzID) {
                    LP.Menge += UnterschiedMenge;
                    LP.Save();
                    UnterschiedMenge = 0;
                    break;
                }
            }
            if (UnterschiedMenge > decimal.Zero) {
                if (ZUO.Auftragsposition.FEAuftrag.Status != FertigungsauftragStatus.Abgeschlossen) {
                    Lagerplanung LP = new Lagerplanung(LagerplanungsTyp.Reserviert);
                    LP.Artikel = Artikel;
                    LP.Menge = UnterschiedMenge;
                    LP.LagerPlatz = ZUO.Lagerplatz;
                    LP.FertigungsauftragID = ZUO.AuftragID;
                    LP.Priorität = 100;
                    LP.MatPosID = ZUO.Materialschein.ID;
                    LP.Erstellt = DateTime.Now;
                    ZephirDate date = ZUO.Auftragsposition.FEAuftrag.EingesteuertAm;
                    // The reservation date is the order's launch date or, without one, its
                    // creation time.
                    LP.Termin = date == null ? LP.Erstellt : date.Date;
                    LP.Belegnummer = ZUO.Auftragsposition.FEAuftrag.VolleNummer;
                    LP.MatPosID = ZUO.Auftragsposition.TechPosMatZuordnungID;
                    LP.Save();
                    EV.ReservID = LP.ID;
                    EV.Save();
                }
            }
        }
    }

    /// <summary>
    /// Rückgabe eines mehrfach kommissionierten Artikels; Bestandsobjekte.
    /// </summary>
    public void Rückgabe()
    {
        // Opens a transaction on the connection itself; all bookings below are committed together
        // or rolled back on error, and Reject reloads the positions afterwards in every case.
        try {
            User.Current.Datenbankverbindung.BeginTransaction();
            List<Artikel> geänderteArtikel = new List<Artikel>();
            foreach (EntnahmeEinlagerungZuo ZUO in Positionen) {
                // Same selection as Entnahme: pending, with a proposal and a non-zero quantity. A
                // position that cannot be resolved, or one without a BOM assignment, ends the
                // whole loop.
                if (!ZUO.WurdeDurchgeführt && ZUO.EntnahmeVorschlagID > 0 && ZUO.Menge.Wert != decimal.Zero) {
                    Entnahmevorschlag EV = new Entnahmevorschlag(ZUO.EntnahmeVorschlagID);
                    if (ZUO.Auftragsposition == null) {
                        FertigungsauftragPosition Pos = FindFap(this.Fertigungsauftrag.HauptPosition.UnterPositionen, ZUO.PositionID);
                        if (Pos == null) {
                            return;
                        }
                        ZUO.Auftragsposition = Pos;
                    }
                    MatZuordnungBase Zuo = EV.GetMatBgPos(ZUO.Auftragsposition.TechPosition);
                    if (Zuo == null) {
                        return;
                    }
                    if (Zuo.VariantenID > 1 && ZUO.Auftragsposition.WaWiArtikel.BasisArtikel.Bestandführung) {
                        Artikel WAWI = ZUO.Auftragsposition.WaWiArtikel;
                        // Stock objects are given back only for articles not managed in
                        // containers; reservations are recalculated in both cases.
                        if (!WAWI.Gebindeverwaltung) {  // Einzelobjekt-Verwaltung
                            foreach (LagerEinzelobjekt LEO in ZUO.EntnahmeEinzelobjekte) {
                                LagereinzelobjektZurückgeben(LEO, ZUO);
                            }
                        }
                        /* Anpassung der Reservierung... Nicht von Entnehmevorschlag, das ist abgeschlossen. Sollte es dazu auch ein Update geben
                         * müssen die Werte auch neu ermittelt werden wegen der Geschichte mit den Staffelpreisen etc. sonst passt die Anzahl nicht.. 
                         */
                        ReservierungenAngleichenBeiRückgabe(ZUO, EV, WAWI);
                        if (!geänderteArtikel.Contains(WAWI)) {
                            geänderteArtikel.Add(WAWI);
                        }
                    } else {
                        // Non-stock items: the quantity is negated and added, which lowers the
                        // actual quantity, e.g. returning 4 from actual 10 leaves 6; the
                        // assignment is saved with the negated value.
                        ZUO.Menge.Wert = -ZUO.Menge.Wert;
                        ZUO.Auftragsposition.IstMenge += ZUO.Menge;
                        ZUO.Auftragsposition.SaveMengen();
                        ZUO.IstEntnahme = true;
                        ZUO.WurdeDurchgeführt = true;
                        ZUO.Eintrag = new FenvitoDate(User.Current.Datenbankverbindung.GetDateTime());
                        ZUO.Bearbeiter = User.Current.ToString();
                        ZUO.Save();
                        if (!geänderteArtikel.Contains(ZUO.Auftragsposition.WaWiArtikel)) {
                            geänderteArtikel.Add(ZUO.Auftragsposition.WaWiArtikel);
                        }
                    }
                    Zuo.EntnommeneMenge = ZUO.Auftragsposition.Entnahme;
                    if (Zuo is MaterialPosition) {
                        ((MaterialPosition)Zuo).Update();
                    }
                }
            }
            foreach (Artikel WAWI in geänderteArtikel) {
                WaWi.Artikel.Lagerverwaltung.Lagerverwaltung.UpdateBelegeLieferbarkeit();
            }
            User.Current.Datenbankverbindung.Commit();
        } catch (Exception ex) {
            User.Current.Datenbankverbindung.Rollback();
            throw ex;
        } finally {
            Reject();
        }
    }

    /// <summary>
    /// Writes only when modified. A new sheet is inserted, its generated ID kept and its lock
    /// created, while an existing one is updated; every assignment is then saved lazily. Flags are
    /// cleared only after success, so a failed save stays pending and is rethrown with a translated
    /// message.
    /// </summary>
    public void Save()
    {
        if (!geändert) {
            return;
        }
        Parameter[] values = { new Parameter("aMaterialentnahmescheinnummer", aMaterialentnahmescheinnummer),
                                        new Parameter("AuftragID", auftragID),
                                        new Parameter("dateAngelegt", dateAngelegt),
                                        new Parameter("Bearbeiter", bearbeiter.ID)};
        try {
            if (neu) {
                materialentnahmescheinID = dbConn.InsertValues_ID("materialentnahmeschein", values);
                rowLocker = CreateDataRowLocker();
            } else {
                dbConn.UpdateValues("materialentnahmeschein", "MaterialentnahmescheinID=" + materialentnahmescheinID.ToString(), values);
            }
            foreach (EntnahmeEinlagerungZuo ZUO in positionen) {
                ZUO.SaveLazy();
            }
        } catch (Exception ex) {
            throw new ApplicationException(Sprachtools.Translate("Fehler beim Speichern des Materialentnahmescheins:\n{0}", ex.Message));
        }
        geändert = false;
        neu = false;
    }

    /// <summary>
    /// Forces the next Save to write the sheet and its assignments.
    /// </summary>
    public void SetModified()
    {
        geändert = true;
    }

    /// <summary>
    /// One-time correction of reservations that exceed open quantities. A marker row in dbwartung
    /// records the run; it is inserted before the work starts, so the correction runs only once
    /// even if it then fails. Every error is swallowed and the progress bar is closed in every
    /// case.
    /// </summary>
    public static void KorrigiereReservierungen()
    {
        DB_Connection DB = User.Current.Datenbankverbindung;
        using (IDataReaderEx reader = DB.getResultReaderEx("SELECT WartungID,aBemerkung FROM dbwartung WHERE aVersion='2.1.02' AND eTyp=2")) {
            if (reader.Read()) {
                return;
            }
        }
        Parameter[] values = { new Parameter("eTyp", 2),
                        new Parameter("Zeitpunkt", User.Current.Datenbankverbindung.GetDateTime()),
                        new Parameter("aVersion", "2.1.02"),
                        new Parameter("aBemerkung", "Korrektur Reservierungen")};
        User.Current.Datenbankverbindung.InsertValues_ID("dbwartung", values);
        // Selects order positions whose summed reservations, linked through proposals and filtered
        // by fixed status, planning type and position type codes, are positive and larger than
        // target minus actual quantity.
        string query = "SELECT DISTINCT positionid FROM ( SELECT SUM(lp.fpmenge) AS fpReserv, fap.positionid, fap.fpSollmenge, fap.fpSollmengeWE, fap.fpIstmenge, fap.fpIstmengeWE FROM lagerplanung lp JOIN fertigungsauftrag f ON f.auftragid = lp.fertigungsauftragid AND f.estatus = 3 AND lp.eplanungstyp = 3 JOIN fertigungsauftragsposition fap ON fap.auftragid = f.auftragid AND lp.variantenid = fap.komponentenid AND fap.etyp = 6 AND lp.variantenid > 1 JOIN entnahmevorschlag ev ON ev.fapid = fap.positionid AND ev.reservid = lp.lagerplanungid GROUP BY fap.PositionID ORDER BY LagerplanungID DESC LIMIT 18446744073709551615) AS t WHERE fpSollmenge - fpIstmenge < fpReserv AND fpReserv > 0";
        try {
            ProgressDialogAsync.StartProgressbar(null, Sprachtools.Translate("Reservierungen werden überprüft..."));
            ArrayList positionen = new ArrayList();
            using (IDataReaderEx reader = DB.getResultReaderEx(query)) {
                while (reader.Read()) {
                    positionen.Add(reader.GetInt32("positionid"));
                }
            }
            foreach (int fapid in positionen) {
                // Per position: each linked reservation, newest first, together with the open
                // quantity inputs and the sales-to-PPS factor, which the query replaces by 1 when
                // it is 0.
                string query2 = " SELECT lp.fpmenge, lp.lagerplanungid, fap.fpSollmenge, fap.fpSollmengeWE, fap.fpIstmenge, fap.fpIstmengeWE, IF (ba.fpfaktorvkzupps = 0, 1, ba.fpfaktorvkzupps) AS fpfaktorvkzupps, ba.ppseinheitid " +
                                    " FROM fertigungsauftragsposition fap " +
                                    " JOIN fertigungsauftrag f ON fap.auftragid = f.auftragid AND fap.positionid = " + fapid.ToString() +
                                    " JOIN lagerplanung lp ON f.auftragid = lp.fertigungsauftragid AND f.estatus = 3 AND lp.eplanungstyp = 3 AND lp.variantenid = fap.komponentenid " +
                                    " JOIN entnahmevorschlag ev ON ev.fapid = fap.positionid AND ev.reservid = lp.lagerplanungid " +
                                    " JOIN varianten v ON v.variantenid = lp.variantenid " +
                                    " JOIN basisartikel ba ON ba.basisartikelid = v.basisartikelid " +
                                    " ORDER BY lagerplanungid DESC";
                decimal mengeReserviert = 0;
                decimal FAPReservierteMenge = 0;
                List<Lagerplanung> ListeDerReservierungen = new List<Lagerplanung>();
                using (IDataReaderEx rdr = DB.getResultReaderEx(query2)) {
                    while (rdr.Read()) {
                        bool versucheNochmal = true;
                        // The open quantity in the stock unit is computed from each row, and the
                        // reservation is collected; a row that fails to read is skipped without
                        // affecting the others.
                        try {
                            if (versucheNochmal) {
                                Einheit PPSEinheit = EinheitenTabelle.GetEinheitByID(rdr.GetInt32("ppseinheitid"));
                                WertEinheit FAPMenge = new WertEinheit(WE.GetWertEinheit(rdr, "fpSollMenge") - WE.GetWertEinheit(rdr, "fpIstMenge"));
                                if (FAPMenge.AktEinheit != PPSEinheit) {
                                    FAPMenge.ConvertTo(PPSEinheit);
                                }
                                FAPReservierteMenge = rdr.GetDecimal("fpfaktorvkzupps") == 0 ? FAPMenge.Wert : FAPMenge.Wert / rdr.GetDecimal("fpfaktorvkzupps");
                                versucheNochmal = false;
                            }
                            ListeDerReservierungen.Add(new Lagerplanung(rdr.GetInt32("lagerplanungid")));
                            mengeReserviert += rdr.GetDecimal("fpMenge");
                        } catch (Exception) {
                        }
                    }
                }
                // Nothing to correct when the open quantity covers the reserved total.
                if (FAPReservierteMenge >= mengeReserviert) {
                    continue;
                }
                // Same trimming as ReservierungenAngleichenBeiBDE, walking the newest reservations
                // first.
                if (FAPReservierteMenge > 0) {
                    foreach (Lagerplanung LP in ListeDerReservierungen) {
                        if (FAPReservierteMenge <= 0) {
                            break;
                        }
                        if (LP.Menge <= FAPReservierteMenge) {
                            FAPReservierteMenge -= LP.Menge;
                            LP.Delete(LP.LagerplanungsTyp);
                        } else {
                            LP.Menge = FAPReservierteMenge;
                            LP.Save();
                            FAPReservierteMenge = 0;
                            break;
                        }
                    }
                } else {
                    // No open quantity left: all reservations of the position are removed in one
                    // DELETE statement built from their IDs.
                    if (ListeDerReservierungen.Count > 0) {
                        string zusatzquery = "DELETE FROM lagerplanung WHERE LagerplanungID IN (" + ListeDerReservierungen[0].ID.ToString();
                        for (int i = 1; i < ListeDerReservierungen.Count; i++) {
                            zusatzquery += "," + ListeDerReservierungen[i].ID.ToString();
                        }
                        User.Current.Datenbankverbindung.nonquery(zusatzquery + ")");
                    }
                }
            }
        } catch (Exception) {
        } finally {
            ProgressDialogAsync.DisposeProgressbar();
        }
    }

    #endregion
}
