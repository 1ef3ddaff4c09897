/*
 * Builds, loads and stores the header of a VAT advance return together with its list of
 * UStVoranmeldungpositionen items. Two constructors compute the items from posted bookings, one
 * for a month and one for a quarter. Each first inserts or looks up the ustva header row and picks
 * the newest ustpositionen layout year not after the return's year. It then sums the booking lines
 * per return row and column, runs UStVerprobung over the result table and copies each row into an
 * item. A third constructor rebuilds the header and items from stored rows. Save writes only the
 * header, and the static VerprobungsLog is shared state filled by each check run.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using DatabaseLibrary.Base;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;

namespace PeriodenAbschluss
{
    /// <summary>
    /// One return header keyed by uStVAID; the flags isNew, modified and deleted track how the
    /// in-memory object relates to its ustva row.
    /// </summary>
    public class UStVoranmeldung: IDatensatz, IDatabaseRow
    {

        /// <summary>
        /// UStVAID
        /// </summary>
        public int ID { get { return uStVAID; } }
        /// <summary>
        /// True only after a computing constructor has inserted a fresh ustva row; Save, Reject and
        /// the constructors' failure cleanup clear it, and Reject uses it to decide whether the row
        /// must be removed.
        /// </summary>
        public bool IsNew { get { return isNew; } }
        /// <summary>
        /// Marks the header as changed; Save and Reject clear the flag again.
        /// </summary>
        public void SetModified() { modified = true; }
        public bool Modified { get { return modified; } }

        /// <summary>
        /// UStZahllast
        /// </summary>
        public decimal UStZahllast { get { return uStZahllast; } set { uStZahllast = value; } }
        /// <summary>
        /// Anrechung
        /// </summary>
        public decimal Anrechnung { get { return anrechnung; } set { anrechnung = value; } }
        /// <summary>
        /// Periode
        /// </summary>
        public int Periode { get { return periode; } set { periode = value; } }
        /// <summary>
        /// Das Geschäftsjahr der Buchungsperiode
        /// </summary>
        public int Jahr { get { return jahr; } set { jahr = value; }}
        /// <summary>
        /// DatumUStVAAbschluss
        /// </summary>
        public ZephirDate DatumUStVAAbschluss { get { return datumUStVAAbschluss; } set { datumUStVAAbschluss = value; } }
        /// <summary>
        /// DatumUStVAGesendet
        /// </summary>
        public ZephirDate DatumUStVAGesendet { get { return datumUStVAGesendet; } set { datumUStVAGesendet = value; } }
        /// <summary>
        /// Typ der Ustva monatlich-vierteljährlich-jährliche Umsatzsteuer-Voranmeldung
        /// </summary>
        public WindowsControlLibrary. UStVoranmeldungArt Typ { get { return typ; } set { typ=value; } }
        /// <summary>
        /// Eine berichtigte Voranmeldung
        /// </summary>
        public bool Berichtigt { get { return berichtigt; } set { berichtigt = value; } }
        /// <summary>
        /// Widerruf Einzugerm
        /// </summary>
        public bool Widerruf { get { return widerruf; } set { widerruf = value; } }
        /// <summary>
        /// Verrechnung Erstattsbetrag
        /// </summary>
        public bool Verrechnung { get { return verrechnung; } set { verrechnung = value; } }
        /// <summary>
        /// Bei erstattung Nachweis den Vorsteuern beigefügt
        /// </summary>
        public bool BelegeEingereicht { get { return belegeEingereicht; } set { belegeEingereicht = value; } }
        /// <summary>
        /// Bei Berichtigung: Vorsteueranmeldung gemeldet (dies wird benutzt, wenn schon einmal die berichtigte
        /// (bzw. berichtigter Erstattungsantrag) gemeldet wurde)
        /// </summary>
        public bool BerichtigteGemeldet { get { return berichtigteGemeldet; } set { berichtigteGemeldet = value; } }
        /// <summary>
        /// Eine verrechnete Vorsteueranmeldung
        /// </summary>
        public bool Gemeldet { get { return gemeldet; } set { gemeldet = value; } }
        /// <summary>
        /// Der DB Connection
        /// </summary>
        private DB_Connection dbConn;
        /// <summary>
        /// Liste der UStVoranmeldungspositionen
        /// </summary>
        private List<UStVoranmeldungpositionen> uStVAListPos=new List <UStVoranmeldungpositionen>();
        /// <summary>
        /// The items that belong to this header; Delete walks whichever list is held here when it
        /// runs, so a replaced list changes which item rows it removes.
        /// </summary>
        public List <UStVoranmeldungpositionen> UstVAListPos
        {
            get { return uStVAListPos; }
            set { uStVAListPos = value; }
        }
        /// <summary>
        /// Gelöscht
        /// </summary>
        public bool Deleted
        {
            // Set to true by Delete once the item and header deletes ran without an
            // ApplicationException.
            get { return deleted; }
            set { deleted = value; }
        }
        /// <summary>
        /// Der Benutzer
        /// </summary>
        private User user;
        /// <summary>
        /// Umsatzsteuerzahllast
        /// </summary>
        private decimal uStZahllast;
        /// <summary>
        /// Anrechnungsbetrag
        /// </summary>
        private decimal anrechnung;
        /// <summary>
        /// Buchungsperiode
        /// </summary>
        private int periode;
        /// <summary>
        /// Geschaftsjahr
        /// </summary>
        private int jahr;
        /// <summary>
        /// DatumUStVAAbschluss
        /// </summary>
        private ZephirDate datumUStVAAbschluss;
        /// <summary>
        /// DatumUStVAGesendet
        /// </summary>
        private ZephirDate datumUStVAGesendet;
        /// <summary>
        /// Art/Typ der UStVoranmeldung
        /// </summary>
        private FiBuModul.Base.UStVoranmeldungArt typ;
        /// <summary>
        /// Berichtigung einer Voranmeldung
        /// </summary>
        private bool berichtigt;
        /// <summary>
        /// Die lfdn.Nummer der UStVoranmeldung
        /// </summary>
        private int uStVAID ;
        /// <summary>
        ///the Custumer has withdrawn the Permission to make a colection of tax
        /// </summary>
        private bool widerruf;
        /// <summary>
        /// Bei Erstattung:
        /// Der Erstattungsbetrag soll mit noch ausstehenden Steuerschulden des Unternehmers verrechnet werden.
        /// </summary>
        private bool verrechnung;
        /// <summary>
        /// bei Erstattung werden digitale Kopien von Rechnungen eingereicht.
        /// </summary>
        private bool belegeEingereicht;
        /// <summary>
        /// Bei Berichtigung: Vorsteueranmeldung gemeldet (dies wird benutzt, wenn schon einmal die berichtigte
        /// (bzw. berichtigter Erstattungsantrag) gemeldet wurde
        /// </summary>
        private bool berichtigteGemeldet;
        /// <summary>
        /// die UStVoranmeldung wurde gemeldet.
        /// </summary>
        private bool gemeldet;
        /// <summary>
        /// deleted or not
        /// </summary>
        private bool deleted;
        /// <summary>
        /// IsNew or not
        /// </summary>
        private bool isNew;
        /// <summary>
        /// Modified or not
        /// </summary>
        private bool modified;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="User">Der Benutzer</param>
        /// <param name="Periode">Periode des Jahres</param>
        public UStVoranmeldung(User User,FiBuModul.BuchungPeriode Periode, Boolean Berichtigt)
        {
            // The header takes its connection from the user; every query and insert below goes
            // through dbConn, except the layout-year lookup, which uses User.Current.
            user = User;
            dbConn = user.Datenbankverbindung;
            // A computed return starts as modified because its values are not yet saved in full.
            modified = true;
            // The parameter Periode shadows the property here, so this.Periode is needed to store
            // the month number, while Periode.ID further down still means the booking period's
            // key.
            this.Periode = Periode.Monat;
            Jahr = Periode.Jahr;
            // The closing date comes from the connection's GetDate rather than from the local
            // clock.
            DatumUStVAAbschluss = new ZephirDate((user.Datenbankverbindung.GetDate()));
            // A monthly return; Typ is written as eTyp, and its ID filters the lookup of a
            // corrected return.
            Typ = FiBuModul.Base.UStVoranmeldungArt.Monatliche;

            try
            {
                // A new return inserts its header at once so that uStVAID exists before any item
                // is built; a corrected return reuses the header stored for the same month, year
                // and type.
                if (!Berichtigt)
                {
                    uStVAID = dbConn.InsertValues_ID("ustva",
                                                    new Parameter ("dateDatum", DatumUStVAAbschluss),
                                                    new Parameter("Periode",this.Periode),
                                                    new Parameter("Jahr",Jahr),
                                                    new Parameter("eTyp",Typ));
                    // Only this path sets isNew, which arms the cleanup in the catch block.
                    isNew = true;
                }
                else
                {
                    // int.Parse throws if the lookup yields no number; because isNew is still
                    // false then, the catch rethrows without deleting anything.
                    uStVAID=int.Parse(dbConn.gettext( "SELECT UStVAID FROM ustva WHERE Periode=" + this.Periode + 
                                                    " AND Jahr=" + Jahr + " AND eTyp=" +Typ.ID));
                    isNew = false;
                }

                string DBjahr;
                using(DataReaderEx rdr = User.Current.Datenbankverbindung.getResultReaderEx(("SELECT DISTINCT Jahr " +
                    "FROM ustpositionen WHERE Jahr <= "+Jahr+" ORDER BY Jahr DESC LIMIT 1")))
                {
                    // No ustpositionen row for this year or any earlier one means no return layout
                    // exists, so building stops and the catch removes a header that was just
                    // inserted.
                    if (rdr.Rows == 0)
                    {
                        throw new ZephirException(Sprachtools.Translate(
                            "Für das Jahr <= {0} sind keine Umsatzsteuerpositionen vorhanden."
                            , Jahr));
                    }

                    rdr.Read();
                    // DBjahr is the newest layout year not after Jahr; when the return's own year
                    // has no layout rows, the latest earlier year's rows are used.
                    DBjahr=rdr.GetString ("Jahr");
                    // A layout year of 0 is treated like no layout at all.
                    if (DBjahr=="0")
                        {
                        throw new ZephirException (Sprachtools.Translate (
                            "Es sind keine Positions-Daten für eine Umsatzsteuer-Voranmeldung <= {0} vorhanden.",Jahr ));
                    }
                }
                // Sums credit minus debit per ledger account that is flagged for the return,
                // belongs to the active chart of accounts and is mapped to a return row. Only
                // bookings of this period whose origin is not Herkunft.Atlantis count. Only column
                // 1 rows get a tax amount, and each booking line is taxed and rounded to two
                // places before summing, so SumSteuer can differ from the tax on the sum. Grouping
                // by account can yield several rows with the same Kennzahl, which Check_KnZ1 adds
                // up.
                string SQL = "SELECT SUM(bv.fpUmsatzHaben-bv.fpUmsatzSoll) AS Summ, " +
                       "IF(ustpos.UStSpalte=1,SUM(ROUND((bv.fpUmsatzHaben-bv.fpUmsatzSoll)*bv.fpSteuerSatz*0.01,2)),0) " +
                       "AS SumSteuer, ustpos.UStZeile AS UStZeile,ustpos.UStSpalte AS UStSpalte,ustpos.Kennzahl AS Kennzahl " +
                       "FROM buchungsvorgang bv " +
                       "JOIN sachkonto sk ON bv.Konto=sk.Nummer AND sk.bUStVA=1 AND sk.SKRNummer=" + FiBuModul.FiBuParameter.GetFibuParameter().SKR.ID + " " +
                       "JOIN buchung b ON bv.BuchungID=b.BuchungID " +
                       "AND b.eHerkunft<>" + (int)Fenvito.Buchung.Herkunft.Atlantis + " " +
                       "AND b.PeriodeID=" + Periode.ID + " " +
                       "JOIN ustvakontozuordnung uvk ON uvk.SkID=sk.SachkontoID " +
                       "JOIN ustpositionen ustpos ON ustpos.UStID=uvk.UStID AND ustpos.eTyp=0 AND ustpos.UStZeile<>0 AND ustpos.Jahr="
                       + DBjahr + " " +
                       "GROUP BY bv.Konto ORDER BY UStZeile,UstSpalte"; 
                    
                ZephirDataTable datastore = new ZephirDataTable (dbConn, SQL);
                    // The boolean result is discarded here; a failed check shows only in
                    // VerprobungsLog, and the amounts it rewrites are what the loop below copies.
                    UStVerprobung(datastore);

                    datastore.First();
                    while (!datastore.EOF)
                    {
                        // Each item gets the header key as its UStVAID and starts as new, so it
                        // has no stored row until its own Save runs.
                        UStVoranmeldungpositionen tva = new UStVoranmeldungpositionen(ID);
                        tva.Betrag = datastore.GetDecimal("Summ");
                        tva.Kennzahl = datastore.GetInt32("Kennzahl");
                        tva.UStZeile = datastore.GetInt32("UStZeile");
                        tva.UStSpalte = datastore.GetInt32("UStSpalte");
                        // The label joins row and column; for example, row 21 and column 1 give
                        // 21_1.
                        tva.Bezeichnung = datastore.GetString("UStZeile") + "_" + datastore.GetString("UStSpalte");
                        UstVAListPos.Add(tva);
                        datastore.Next();
                    }
            }
            catch (Exception)
            {
                // Removes the header row that this constructor inserted, so a failed build leaves
                // no empty return in ustva; the original exception is then rethrown.
                if (isNew)
                {
                    isNew = false;
                    dbConn.nonquery("DELETE FROM ustva WHERE UStVAID=@UStVAID", new Parameter("UStVAID", uStVAID));
                }
                throw;
            }
        }
        /// <summary>
        /// Builds a quarterly return for quarter Quartal of year Jahr; before anything is written,
        /// it checks that all three months of the quarter are locked and lets the user go on or
        /// stop.
        /// </summary>
        public UStVoranmeldung(User User, int Quartal, int Jahr, Boolean Berichtigt)
        {
            user = User;
            dbConn = user.Datenbankverbindung;
            // Counts the locked booking periods of the quarter; with GROUP BY Quartal no row comes
            // back when none is locked, and the code treats a null result as no locked month.
            string result = dbConn.gettext(string.Format(
                "SELECT COUNT(Monat) FROM buchungsperiode WHERE Jahr={0} AND Quartal={1} AND bGesperrt=1 GROUP BY Quartal",
                Jahr, Quartal));

            // Anything other than exactly three locked months asks for confirmation; a count of 1
            // or null gets its own wording, and every other value is reported as two months.
            if (result != "3")
            {
                string msg = Sprachtools.Translate("Im gewählten Quartal {0} abgeschlossen worden.\rFür eine vierteljährliche Umsatzsteuer-Voranmeldung werden jeweils 3 abgeschlossene Monate (Quartal) benötigt.");
                if(result == null)
                {
                    msg = string.Format(msg, Sprachtools.Translate ("ist noch kein Monat"));
                }
                else if(result == "1")
                {
                    msg = string.Format(msg, Sprachtools.Translate ("ist erst 1 Monat"));
                }
                else
                {
                    msg = string.Format(msg, Sprachtools.Translate ("sind erst 2 Monate"));
                }

                msg += Sprachtools.Translate("\r\rMöchten sie trotzdem mit der Erstellung fortfahren?");

                // The default button is No, so pressing Enter cancels.
                if (MessageBox.Show(WindowsControlLibrary.ZephirBaseForm.MainWindow, msg, "Achtung", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation,
                    MessageBoxDefaultButton.Button2) == DialogResult.No)
                {
                    // Cancelling throws before any header is inserted, so nothing needs to be
                    // rolled back.
                    throw new ZephirRecordNotFoundException();
                }
            }

            modified = true;
            // For a quarterly return Periode holds the quarter number, not a month; together with
            // Jahr and the type it identifies the ustva row.
            Periode = Quartal;
            this.Jahr = Jahr;
            DatumUStVAAbschluss = new ZephirDate((user.Datenbankverbindung.GetDate()));
            Typ = FiBuModul.Base.UStVoranmeldungArt.Vierteljährliche;

            try
            {
                // As in the monthly constructor, a new return inserts its header now and sets
                // isNew, while a corrected one reuses the stored header.
                if (!Berichtigt)
                {
                    uStVAID = dbConn.InsertValues_ID("ustva",
                                                    new Parameter ("dateDatum", DatumUStVAAbschluss),
                                                    new Parameter("Periode",Periode),
                                                    new Parameter("Jahr",Jahr),
                                                    new Parameter("eTyp",Typ));
                    isNew = true;
                }
                else
                {
                    object objUstID = dbConn.getScalar("SELECT UStVaID FROM ustva WHERE Periode=" + Periode +
                                                        " AND Jahr=" + Jahr + " AND eTyp=" + Typ.ID);
                    // A stored header that cannot be found leaves uStVAID at 0 instead of
                    // throwing, and the items are then built with that key.
                    uStVAID = objUstID==null ? 0 : Convert.ToInt32(objUstID);
                    isNew = false;
                }

                string DBjahr;

                // Same layout-year lookup as in the monthly case, keyed on this.Jahr.
                using (DataReaderEx rdr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT DISTINCT Jahr " +
                   "FROM ustpositionen WHERE Jahr <= " + this.Jahr + " ORDER BY Jahr DESC LIMIT 1"))
                {
                    if (rdr.Rows == 0)
                    {
                        throw new ZephirException(Sprachtools.Translate(
                            "Für das Jahr <= {0} sind keine Umsatzsteuerpositionen vorhanden.", this.Jahr));
                    }

                    rdr.Read();
                    DBjahr = rdr.GetString("Jahr");
                    if (DBjahr == "0")
                    {
                        throw new ZephirException(Sprachtools.Translate(
                            "Es sind keine Positions-Daten für eine Umsatzsteuer-Voranmeldung <= {0} vorhanden.", this.Jahr));
                    }
                }

                // Unlike the monthly query, this groups by return row and column, and the column 1
                // tax is taken from the truncated sum: 1000.75 becomes 1000, and 1000 times 19
                // times 0.01 gives 190.00. Lines with a rate of 0 under Kennzahl 89 are taxed at
                // 19. The join on buchungsperiode limits the bookings to the chosen quarter and
                // year.
                string SQL = "SELECT SUM(bv.fpUmsatzHaben-bv.fpUmsatzSoll) AS Summ,"
                        + "IF(ustpos.UStSpalte=1,ROUND(TRUNCATE(SUM(bv.fpUmsatzHaben-bv.fpUmsatzSoll),0)*"
                        +  "IF(bv.fpSteuerSatz=0 AND ustpos.Kennzahl=89,19,bv.fpSteuerSatz)*0.01,2),0) AS SumSteuer,"
                        + "ustpos.UStZeile,ustpos.UStSpalte,ustpos.Kennzahl"
                        + " FROM buchungsvorgang bv "
			//Sachkonto für UStVA in Fibuparameter für die aktive FIBU ID auslesen
                        + "JOIN sachkonto sk ON bv.Konto=sk.Nummer AND sk.bUStVA=1 AND sk.SKRNummer="
                            + FiBuModul.FiBuParameter.GetFibuParameter().SKR.ID + " "
                        + "JOIN buchung b ON bv.BuchungID=b.BuchungID "
                           + "AND b.eHerkunft<>" + (int)Fenvito.Buchung.Herkunft.Atlantis + " "
			//Quartal und jahr
                        + "JOIN buchungsperiode bp "
                           + "ON b.PeriodeID=bp.PeriodeID AND bp.Quartal=" + Quartal + " AND bp.Jahr=" + Jahr + " "
                        + "JOIN ustvakontozuordnung uvk ON uvk.SkID=sk.SachkontoID "
                        + "JOIN ustpositionen ustpos ON ustpos.UStID=uvk.UStID AND ustpos.eTyp=0 AND ustpos.UStZeile<>0 AND ustpos.Jahr="
                        + DBjahr + " "
                        + "GROUP BY ustpos.USTZeile,ustpos.USTSpalte ORDER BY UStZeile,UstSpalte";
                    ZephirDataTable datastore = new ZephirDataTable (dbConn, SQL);

                    // The check runs before the items are copied, so any tax amount it
                    // rewrites in the table reaches UstVAListPos.
                    UStVerprobung(datastore);

                    datastore.First();

                    while (!datastore.EOF)
                    {
                        UStVoranmeldungpositionen tva = new UStVoranmeldungpositionen(ID);
                        tva.Betrag = datastore.GetDecimal("Summ");
                        tva.Kennzahl = datastore.GetInt32("Kennzahl");
                        tva.UStZeile = datastore.GetInt32("UStZeile");
                        tva.UStSpalte = datastore.GetInt32("UStSpalte");
                        tva.Bezeichnung = datastore.GetString("UStZeile") + "_" + datastore.GetString("UStSpalte");
                        UstVAListPos.Add(tva);
                        datastore.Next();
                    }
            }
            catch (Exception)
            {
                // Same cleanup as in the monthly constructor: only a header inserted here is
                // deleted before rethrowing.
                if (isNew)
                {
                    isNew = false;
                    dbConn.nonquery("DELETE FROM ustva WHERE UStVAID=@UStVAID", new Parameter("UStVAID", uStVAID));
                }
                throw;
            }
        }
        /// <summary>
        /// Umsatzsteuerverprobung durchführen:
        /// Bei den Steuersätzen [19%, 7%] kontrollieren,
        /// ob die Steuer richtig gerundet ist, wenn nicht: die
        /// Steuersumme am Steuersatz anpassen.
        /// </summary>
        /// <param name="zdt">Umsatzsteuer-relevante Kontensalden</param>
        public static bool UStVerprobung(ZephirDataTable zdt)
        {
            // errors starts true and each check is and-ed in, so true means all four Kennzahlen
            // passed; &= evaluates every check, so later ones still rewrite and log after an
            // earlier failure.
            bool errors = true;
            // The shared log is reset on every call and keeps only this run's messages.
            VerprobungsLog = "";

            // A null table runs no check and reports true with an empty log.
            if (zdt != null)
            {
                errors &= Check_KnZ1(zdt, "81", 0.19m);
                errors &= Check_KnZ1(zdt, "86", 0.07m);
                errors &= Check_KnZ1(zdt, "89", 0.19m);
                errors &= Check_KnZ1(zdt, "93", 0.07m);
            }

            return errors;
        }
        /// <summary>
        /// Checks one Kennzahl: it sums the base amount and any computed tax over all matching rows
        /// and recomputes the tax from the truncated base. That tax is written into the amount of
        /// the column 2 row of the same return row. It returns false only when a SumSteuer column
        /// exists and its total differs from the column 2 amount read before the rewrite.
        /// </summary>
        private static bool Check_KnZ1(ZephirDataTable zdt, string Kennzahl, decimal Steuersatz)
        {
            // A Kennzahl absent from the table passes.
            if (zdt.Locate("Kennzahl", Kennzahl))
            {
                // Rows loaded from ustvapositionen carry the amount as Summe, while freshly
                // computed rows carry it as Summ.
                string Summen = zdt.HasField("Summe") ? "Summe" : "Summ";
                // The return row of the first match decides where the tax row is looked up, even
                // when later matches lie in other rows.
                string UstZeile = zdt.GetString("UStZeile");
                decimal Betrag = zdt.GetNullsafeDecimal(Summen);
                decimal nettoBetrag;
                // Only computed tables have SumSteuer; for loaded tables the check can rewrite
                // amounts but never fail.
                bool Steuern = zdt.HasField("SumSteuer");
                decimal ergibtSteuer = 0;

                if (Steuern) ergibtSteuer = zdt.GetNullsafeDecimal("SumSteuer");

                while (zdt.LocateNext("Kennzahl", Kennzahl))
                {
                    Betrag += zdt.GetNullsafeDecimal(Summen);
                    if (Steuern) ergibtSteuer += zdt.GetNullsafeDecimal("SumSteuer");
                }

                // The sign and the cents are dropped: -1000.75 and 1000.75 both give a base of
                // 1000, which at 0.19 gives 190.00.
                nettoBetrag = Math.Truncate(Math.Abs(Betrag));
                decimal sollSteuer = 0;

                // The tax of a return row sits in column 2 of the same row; if there is none,
                // sollSteuer stays 0 and nothing is rewritten.
                if (zdt.LocateEx(new string[] { "UStZeile", "UStSpalte" }, new string[] { UstZeile, "2" }))
                {
                    sollSteuer = zdt.GetNullsafeDecimal(Summen);
                    decimal Steuersoll = WindowsControlLibrary.FMath.Round(nettoBetrag * Steuersatz);

                    if (sollSteuer != Steuersoll)
                    {
                        // Overwrites the amount of the located column 2 row, so a stored 190.14
                        // becomes 190.00 in the example above; callers that copy the table
                        // afterwards get this value.
                        zdt[Summen] = Steuersoll;
                    }
                }

                // The comparison uses the column 2 amount as it was before the rewrite above.
                if (Steuern && ergibtSteuer != sollSteuer)
                {
                    if (VerprobungsLog.Length > 0) VerprobungsLog += "\r\n";
                    VerprobungsLog += Sprachtools.Translate(
                        "Die Steuer für die Kennzahl {0} ist möglicherweise fehlerhaft,\r\nder Steuerbetrag ist {1}.\r\n\r\nNetto-Betrag: {2:n2}\r\nSoll-Steuer: {3:n2}\r\nIst-Steuer: {4:n2}",
                        Kennzahl,
                        ergibtSteuer > sollSteuer ?
                            Sprachtools.Translate("zu klein") : Sprachtools.Translate("zu groß"),
                        Betrag, ergibtSteuer, sollSteuer);
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Static and so shared by every instance; it holds only the messages of the last
        /// UStVerprobung call, so it must be read before the next check starts.
        /// </summary>
        public static string VerprobungsLog = "";
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="user">Der Benutzer</param>
        /// <param name="ustvaID">Die ustvaID</param>
        public UStVoranmeldung(User user,int ustvaID)
        {
            // Loads a stored return; the header row is read first, and if it does not exist an
            // ApplicationException is thrown before any item is built.
            this.user = user;
            dbConn = user.Datenbankverbindung;
            uStVAID = ustvaID;
            using (IDataReaderEx rdr = dbConn.getResultReaderEx(
                "SELECT * FROM ustva WHERE UStVAID=" + ustvaID ))
            {
		
                if (!rdr.Read())
                {
                    throw new ApplicationException (Sprachtools.Translate("Die Umsatzsteuervoranmeldung wurde nicht gefunden."));
                }

                Jahr = rdr.GetInt32("Jahr");
                Periode = rdr.GetInt32("Periode");
                DatumUStVAAbschluss = rdr.GetZephirDate("dateDatum");
                Anrechnung = rdr.GetDecimal("fpAnrechnung");
                UStZahllast = rdr.GetDecimal("fpUStZahllast");
                Typ = FiBuModul.Base.UStVoranmeldungArt.GetByID(rdr.GetInt32("eTyp"));
                Berichtigt = rdr.GetBoolean("bBerichtigt");
                Widerruf = rdr.GetBoolean("bWiderrufEinzugerm");
                Verrechnung = rdr.GetBoolean("bVerrechngErstattgsbetrag");
                BelegeEingereicht = rdr.GetBoolean("bBelegeEingereicht");
                BerichtigteGemeldet = rdr.GetBoolean("bBerichtigteGemeldet");
                datumUStVAGesendet = rdr.GetZephirDate("dateGesendet");
                Gemeldet = rdr.GetBoolean("bGemeldet");
            }

            // fpBetrag is aliased to Summe, which makes Check_KnZ1 use that column; the query has
            // no SumSteuer, so the check only adjusts tax amounts here.
            string SQLVK = "SELECT fpBetrag AS Summe,UStZeile,UStSpalte,Kennzahl FROM ustvapositionen WHERE UStVAID=" + this.ID;
            ZephirDataTable tvaData = new ZephirDataTable(dbConn, SQLVK);

            tvaData.First();
            while (!tvaData.EOF)
            {
                // Each stored item row becomes an in-memory item linked to this header.
                UStVoranmeldungpositionen tva = new UStVoranmeldungpositionen(this.ID);
                tva.Betrag = tvaData.GetDecimal("Summe");
                tva.Kennzahl = tvaData.GetInt32("Kennzahl");
                tva.UStZeile = tvaData.GetInt32("UStZeile");
                tva.UStSpalte = tvaData.GetInt32("UStSpalte");
                tva.Bezeichnung = tvaData.GetString("UStZeile") + "_" + tvaData.GetString("UStSpalte");
                UstVAListPos.Add(tva);
                tvaData.Next();
            }

            // Runs after the items are copied, so amounts it rewrites stay in tvaData; without a
            // SumSteuer column it logs nothing and leaves VerprobungsLog empty.
            UStVerprobung(tvaData);

            // A loaded return matches its stored rows, so it starts neither new nor modified.
            isNew = false;
            modified = false;
        }

        /// <summary>
        /// reject..cancel
        /// </summary>
        public void Reject ()
        {
            // Only a header inserted by a computing constructor and never saved is removed; a
            // loaded or saved return just drops its modified flag, and its in-memory values are
            // not reloaded.
            if (isNew)
            {
                isNew = false;
                Delete();
            }
            modified = false;
        }


        /// <summary>
        /// Save
        /// </summary>
        public void Save ()
        {
            // Writes the header row only, by uStVAID; an update is enough even for a new return
            // because the computing constructor already inserted the row. The items in
            // UstVAListPos are not touched here.
            dbConn.UpdateValues ("ustva","UStVAID=" + uStVAID,
                   new Parameter ("fpUStZahllast",UStZahllast),
                   new Parameter ("fpAnrechnung",Anrechnung),
                   new Parameter ("dateDatum",DatumUStVAAbschluss),
                   new Parameter ("dateGesendet",DatumUStVAGesendet),
                   new Parameter ("periode",Periode),
                   new Parameter ("Jahr",Jahr),
                   new Parameter ("eTyp",Typ),
                   new Parameter ("bBerichtigt",Berichtigt),
                   new Parameter ("bWiderrufEinzugerm",Widerruf),
                   new Parameter ("bVerrechngErstattgsbetrag",Verrechnung),
                   new Parameter ("bBelegeEingereicht",BelegeEingereicht));
            modified = false;
            isNew = false;
        }

	/// <summary>
	/// Kill
	/// </summary>
        public void Delete()
        {
            try
            {
                // Each item deletes its own row before the header row goes; an item catches its
                // own ApplicationException, so a failing item does not stop the loop.
                foreach(UStVoranmeldungpositionen uVAPos in UstVAListPos)
                {
                    uVAPos.Delete();
                }
                dbConn.nonquery("DELETE FROM ustva WHERE UStVAID=" + this.ID);
                deleted = true;
            }
            catch (ApplicationException)
            {
                // Only an ApplicationException is caught and marks the return as not deleted; any
                // other exception reaches the caller.
                deleted = false;
            }
        }
        /// <summary>
        /// UStVAListPos löschen
        /// </summary>
        public void UstVAListPosLöschen()
        {
            // Removes every stored item row of this header in one statement; the in-memory
            // UstVAListPos is left as it is.
            dbConn.nonquery("DELETE FROM ustvapositionen WHERE UStVAID="+uStVAID);
        }
    }
}
