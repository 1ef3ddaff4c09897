/*
 * Holds the data of one auxiliary booking line (account, account side, tax key, cost centre and
 * cost carrier, amount, text) and derives its gross and net amounts from the amount and the tax
 * key's rate. The static Kontenvalidierung recomputes the turnover totals of general ledger
 * accounts and personal accounts from the stored booking records and writes any differing totals
 * back to the account rows. It first asks other users to leave, checks a role and asks for a
 * backup confirmation. It then runs each account kind in its own database transaction. Every
 * difference goes into one text report that is shown at the end.
 */
using WindowsControlLibrary;
using System;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul.Base;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Kostenstelle;
using FiBuModul.Sachkonto;
using FiBuModul.Steuerschlüssel;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using CallaTia;
using KontoBase1 = FiBuModul.KontoBase1;

namespace ReWeModul.Buchung.Data
{
    /// <summary>
    /// Only Steuerschlüssel, BruttoBetrag and NettoBetrag contain logic; the other properties
    /// simply wrap their fields. Kontenvalidierung is static and reads no instance state.
    /// </summary>
    public class Hilfskonto
    {
        #region Felder

        private FiBuModul.Kostenstelle.Kostenstelle kostenstelle;
        private FiBuModul.Kostenstelle.Kostenstelle kostenträger;
        private KontoSeite kontoSeite;
        /// <summary>
        /// Backing field of the lazily loaded Steuerschlüssel property; while it is null, the next
        /// read of the property loads a tax key.
        /// </summary>
        private Steuerschlüssel aktSteuerschlüssel;
        private IKontoInterface konto;
        private decimal betrag;
        private int id;
        private string bezeichnung;
        /// <summary>
        /// Defaults to Netto, so Betrag is read as a net amount until the caller changes this.
        /// </summary>
        private BruttoNetto bruttoNetto = BruttoNetto.Netto;
        private string buchungText;

        #endregion

        #region Eigenschaften

        public IKontoInterface Konto
        {
            get { return konto; }
            set { konto = value; }
        }

        public BruttoNetto BruttoNetto
        {
            get { return bruttoNetto; }
            set { bruttoNetto = value; }
        }

        public KontoSeite KontoSeite
        {
            get { return kontoSeite; }
            set { kontoSeite = value; }
        }

        /// <summary>
        /// On the first read after construction, or after null was assigned, the getter loads the
        /// key numbered Steuerschlüssel.NullSchlüsselNummer for the current user and caches it.
        /// Later reads return the cached object until another value is set.
        /// </summary>
        public Steuerschlüssel Steuerschlüssel
        {
            get
            {
                if (aktSteuerschlüssel == null)
                    aktSteuerschlüssel =
                        Steuerschlüssel.SteuerschlüsselLaden(User.Current, Steuerschlüssel.NullSchlüsselNummer);
                return aktSteuerschlüssel;
            }
            set { aktSteuerschlüssel = value; }
        }

        public FiBuModul.Kostenstelle.Kostenstelle Kostenstelle
        {
            get { return kostenstelle; }
            set { kostenstelle = value; }
        }

        public FiBuModul.Kostenstelle.Kostenstelle Kostenträger
        {
            get { return kostenträger; }
            set { kostenträger = value; }
        }

        public decimal Betrag
        {
            get { return betrag; }
            set { betrag = value; }
        }

        /// <summary>
        /// Gross amount. In Brutto mode, Betrag is already gross and is returned unchanged.
        /// Otherwise the tax rate is added onto the net Betrag and the result is rounded with
        /// FMath.Round. If the tax key is null, the rate falls back to 0.
        /// </summary>
        public decimal BruttoBetrag
        {
            get
            {
                return BruttoNetto == BruttoNetto.Brutto
                           ? Betrag
                           : FMath.Round(FMath.NettoSteuernAufschlagen(Betrag, Steuerschlüssel?.Steuersatz ?? 0.0M));
            }
        }

        /// <summary>
        /// Mirror of BruttoBetrag. In Netto mode, Betrag is returned as is. Otherwise the tax is
        /// taken off the gross Betrag with the tax key's rate (0 when no key is present) and the
        /// result is rounded.
        /// </summary>
        public decimal NettoBetrag
        {
            get
            {
                return BruttoNetto == BruttoNetto.Netto
                           ? Betrag
                           : FMath.Round(FMath.BruttoSteuernAbschlagen(Betrag, Steuerschlüssel?.Steuersatz ?? 0.0M));
            }
        }

        public int ID
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// This accessor is private, so code outside the class can neither read nor set the
        /// description.
        /// </summary>
        private string Bezeichnung
        {
            get { return bezeichnung; }
            set { bezeichnung = value; }
        }

        public string BuchungText
        {
            get { return buchungText; }
            set { buchungText = value; }
        }

        #endregion

        #region Kontenvalidierung

        /// <summary>
        /// Interactive repair routine that runs on the UI thread with modal message boxes. The
        /// order is fixed: count users, check the role, confirm a backup, validate general ledger
        /// accounts on request, validate personal accounts on request, then report. Each validation
        /// compares the totals stored on an account with sums recomputed from buchungsvorgang rows.
        /// Only the columns that differ are overwritten.
        /// </summary>
        public static void Kontenvalidierung()
        {
            // Becomes true once either validation has started. The final "no differences found"
            // notice is shown only in that case, so declining both validations ends silently.
            bool ok = false;

            // The current user is read once here and used for the role check, the connection and
            // the FiBu parameters.
            User u = User.Current;

            //Prüfen ob Nutzer alleine Programm nutzt
            int anzahlNutzer = 0;
            // Each entry of the license user list is read as an ArrayList whose third element is
            // collected as a connection ID.
            System.Collections.IList userList = Lizenzen.GetUserList(User.Current.Mandant.Datenbank);
            string ids = "";
            foreach (System.Collections.ArrayList entry in userList)
            {
                // Builds a comma-separated ID list for the SQL IN clause. For example, entries
                // holding 5 and 7 at index 2 produce "5,7,".
                ids += entry[2] + ",";
            }
            // An empty list leaves ids empty, so no query runs and the user count is fixed at 1,
            // which skips the warning.
            if (ids.Length > 0)
            {
                // Removes the trailing comma, so "5,7," becomes "5,7".
                ids = ids.Substring(0, ids.Length - 1);
                // Joins these connections to their users. The number of result rows is taken as
                // the number of active users, including the caller.
                ZephirDataTable table = new ZephirDataTable(User.Current.Datenbankverbindung,
                    "SELECT u.aUsername,CONCAT(u.aVName,' ',u.aName),u.dateEingeloggt,u.UserID,u.CurrentPort FROM User u, DbVerbindungen v WHERE v.ConnID in (" + ids + ") AND u.UserID=v.UserID");
                anzahlNutzer = table.RowCount;
            }
            else
                anzahlNutzer = 1;

            // With more than one user, a confirmation is required. The default button is No
            // (Button2). Answering No returns before any data is touched.
            if (anzahlNutzer > 1)
                if (MessageBox.Show(ZephirBaseForm4.MainWindow,
                        Sprachtools.Translate("Während der Validierung müssen ALLE anderen Nutzer das Programm verlassen. Möchten Sie fortsetzen?"),
                        Sprachtools.S_Achtung,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                    return;

            //Fragen ob Datenbackup durchgeführt wurde
            if (u.IsInRole_FullAccess("40"))
            {
                // Only users with full access for role "40" get this far. Any answer other than
                // Yes to the backup question ends the method without validating anything.
                if (MessageBox.Show(ZephirBaseForm4.MainWindow,
                    Sprachtools.Translate("Haben Sie eine Datensicherung durchgeführt?"),
                    Sprachtools.S_Achtung,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    DB_Connection db = u.Datenbankverbindung;
                    // Shared report buffer for both validations. It is shown at the end only if at
                    // least one account had a difference.
                    System.Text.StringBuilder e = new System.Text.StringBuilder();


                    // Accumulators are declared once and reset for each account inside the loops,
                    // so no totals leak from one account into the next.
                    decimal gesamtSoll = 0;
                    decimal sollAktuellePeriode = 0;
                    decimal sollVorPeriode = 0;
                    decimal sollFolgePeriode = 0;
                    decimal gesamtHaben = 0;
                    decimal habenAktuellePeriode = 0;
                    decimal habenVorPeriode = 0;
                    decimal habenFolgePeriode = 0;
                    decimal soll = 0;
                    decimal haben = 0;
                    BPStatus bpStatus = BPStatus.Kein;
                    // Supplies the chart of accounts ID (SKR) used to select the accounts, and the
                    // fiscal year start and end used to filter periods.
                    FiBuParameter fp = FiBuParameter.GetFibuParameter(u);

                    if (MessageBox.Show(ZephirBaseForm4.MainWindow,
                        Sprachtools.Translate("Möchten Sie die Sachkonten validieren?"),
                        Sprachtools.S_Achtung,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        try
                        {
                            // Marks the validation as started before any work, so an account list
                            // with no differences still produces the completion notice.
                            ok = true;
                            // All general ledger updates share one transaction. Any exception in
                            // the loop rolls back every correction made so far.
                            db.BeginTransaction();
                            ProgressDialogAsyncNew.Instance.StartProgressbar(null, Sprachtools.Translate("Validiere Konten..."));
                            // Only accounts of the chart of accounts configured in the FiBu
                            // parameters are checked.
                            foreach (object konto in db.getSingleColumn_Raw("SELECT SachKontoID FROM sachkonto WHERE SKRNummer=" + fp.SKR.ID))
                            {
                                // Per-account reset. Without it, the sums of the previous account
                                // would be compared against this account's stored values.
                                gesamtSoll = 0;
                                sollAktuellePeriode = 0;
                                sollVorPeriode = 0;
                                sollFolgePeriode = 0;
                                gesamtHaben = 0;
                                habenAktuellePeriode = 0;
                                habenVorPeriode = 0;
                                habenFolgePeriode = 0;

                                // Loads the account with its stored turnover totals, which are the
                                // values being checked against the recomputed sums.
                                SachKonto sachKonto = new SachKonto(Convert.ToInt32(konto));
                                // Returns one row per booking period of this account, grouped by
                                // bv.Konto and period. Bookings with eHerkunft 4 are excluded.
                                // Periods are kept when Jahr*100+Monat lies between the encoded
                                // fiscal year start and end, so year and month compare as one
                                // ordered integer (month 12 encodes as ...12 and the following
                                // January as ...01 of the next year). Because the WHERE clause
                                // tests columns of the joined tables, an account with no matching
                                // bookings yields no rows, and all its recomputed totals stay 0.
                                using (IDataReaderEx reader = db.getResultReaderEx("SELECT SUM(bv.fpUmsatzSoll) AS Soll,SUM(bv.fpUmsatzHaben) AS Haben, bp.eStatus FROM sachkonto sk LEFT JOIN buchungsvorgang bv ON sk.SachKontoID=bv.KontoID AND bv.eKontoArtKonto=" + KontoArt.Sachkonto.ID + " LEFT JOIN buchung bu ON bv.BuchungID=bu.BuchungID LEFT JOIN buchungsperiode bp ON bp.PeriodeID=bu.PeriodeID WHERE sk.SachKontoID=" + sachKonto.ID + " AND sk.SKRNummer=" + fp.SKR.ID + " AND bu.eHerkunft<>" + 4 + " AND bp.Jahr*100+bp.Monat BETWEEN " + (fp.DateBeginnJahr.Year * 100 + fp.DateBeginnJahr.Month) + " AND " + (fp.DateEndeJahr.Year * 100 + fp.DateEndeJahr.Month) + " GROUP BY bv.Konto, bp.PeriodeID"))
                                {
                                    while (reader.Read())
                                    {
                                        // The sums of the current period row; they are added to
                                        // the year totals and to at most one status bucket.
                                        soll = reader.GetDecimal("Soll");
                                        haben = reader.GetDecimal("Haben");
                                        // The period's status decides which period bucket receives
                                        // this row's sums.
                                        bpStatus = BPStatus.GetByID(reader.GetInt32("eStatus"));

                                        // Every row counts toward the year totals, whatever its
                                        // status. Rows whose status is none of the three checked
                                        // below count only here.
                                        gesamtSoll += soll;
                                        gesamtHaben += haben;

                                        // Current, previous and following periods are kept apart,
                                        // because the account stores a separate total for each.
                                        if (bpStatus.ID == BPStatus.Aktuell.ID)
                                        {
                                            sollAktuellePeriode += soll;
                                            habenAktuellePeriode += haben;
                                        }
                                        else if (bpStatus.ID == BPStatus.Vorperiode.ID)
                                        {
                                            sollVorPeriode += soll;
                                            habenVorPeriode += haben;
                                        }
                                        else if (bpStatus.ID == BPStatus.Folgeperiode.ID)
                                        {
                                            sollFolgePeriode += soll;
                                            habenFolgePeriode += haben;
                                        }
                                    }   //while
                                }
                                // Clears the per-row values after reading, so nothing from this
                                // account's last row carries over.
                                soll = 0;
                                haben = 0;
                                bpStatus = BPStatus.Kein;
                                // Stored and recomputed values are compared after rounding to 2
                                // decimals, so tiny fractions do not count as a difference. For
                                // example, 10.004 and 10.001 both round to 10.00 and match, while
                                // 10.006 rounds to 10.01 and does not.
                                if (Math.Round(sachKonto.UmsatzSollJahr, 2) != Math.Round(gesamtSoll, 2) || Math.Round(sachKonto.UmsatzHabenJahr, 2) != Math.Round(gesamtHaben, 2) ||
                                    Math.Round(sachKonto.UmsatzSollAktPeriode, 2) != Math.Round(sollAktuellePeriode, 2) || Math.Round(sachKonto.UmsatzHabenAktPeriode, 2) != Math.Round(habenAktuellePeriode, 2) ||
                                    Math.Round(sachKonto.UmsatzSollVorPeriode, 2) != Math.Round(sollVorPeriode, 2) || Math.Round(sachKonto.UmsatzHabenVorPeriode, 2) != Math.Round(habenVorPeriode, 2) ||
                                    Math.Round(sachKonto.UmsatzSollFolgePeriode, 2) != Math.Round(sollFolgePeriode, 2) || Math.Round(sachKonto.UmsatzHabenFolgePeriode, 2) != Math.Round(habenFolgePeriode, 2)
                                    )
                                {
                                    // Heading line of this account's block in the report, followed
                                    // by a blank line.
                                    e.AppendLine(Sprachtools.Translate("Fehlerhafte Differenzen im aktuellen Jahr in Sachkonto: {0} {1}",
                                                                       sachKonto.KontoNr, sachKonto.Bezeichnung));
                                    e.AppendLine();
                                    // Collects only the columns whose value differs. The update
                                    // below therefore leaves the correct totals of the account
                                    // untouched.
                                    ParameterArray paras = new ParameterArray();
                                    if (Math.Round(sachKonto.UmsatzSollJahr, 2) != Math.Round(gesamtSoll, 2))
                                    {
                                        e.AppendLine(Sprachtools.Translate("\nUmsatz Soll Jahr Konto: {0}  Umsatz Soll Jahr real: {1}",
                                                                            sachKonto.UmsatzSollJahr, gesamtSoll));
                                        // Each check adds one report line showing the stored and
                                        // the real value, plus the sachkonto column that receives
                                        // the recomputed value.
                                        paras.Add(new Parameter("fpumsatzsolljahr", gesamtSoll));
                                    }
                                    if (Math.Round(sachKonto.UmsatzHabenJahr, 2) != Math.Round(gesamtHaben, 2))
                                    {
                                        e.AppendLine(Sprachtools.Translate("\nUmsatz Haben Jahr Konto: {0}  Umsatz Haben Jahr real: {1}",
                                                                            sachKonto.UmsatzHabenJahr, gesamtHaben));
                                        paras.Add(new Parameter("fpumsatzhabenjahr", gesamtHaben));
                                    }
                                    if (Math.Round(sachKonto.UmsatzSollAktPeriode, 2) != Math.Round(sollAktuellePeriode, 2))
                                    {
                                        e.AppendLine(Sprachtools.Translate("\nUmsatz Soll aktuelle Periode Konto: {0}  Umsatz Soll aktuelle Periode real: {1}",
                                                                            sachKonto.UmsatzSollAktPeriode, sollAktuellePeriode));
                                        paras.Add(new Parameter("fpumsatzsollaktperiode", sollAktuellePeriode));
                                    }
                                    if (Math.Round(sachKonto.UmsatzHabenAktPeriode, 2) != Math.Round(habenAktuellePeriode, 2))
                                    {
                                        e.AppendLine(Sprachtools.Translate("\nUmsatz Haben aktuelle Periode Konto: {0}  Umsatz Haben aktuelle Periode real: {1}",
                                                                            sachKonto.UmsatzHabenAktPeriode, habenAktuellePeriode));
                                        paras.Add(new Parameter("fpumsatzhabenaktperiode", habenAktuellePeriode));
                                    }
                                    if (Math.Round(sachKonto.UmsatzSollVorPeriode, 2) != Math.Round(sollVorPeriode, 2))
                                    {
                                        e.AppendLine(Sprachtools.Translate("\nUmsatz Soll Vorperiode Konto: {0}  Umsatz Soll Vorperiode real: {1}",
                                                                            sachKonto.UmsatzSollVorPeriode, sollVorPeriode));
                                        paras.Add(new Parameter("fpumsatzsollvorperiode", sollVorPeriode));
                                    }
                                    if (Math.Round(sachKonto.UmsatzHabenVorPeriode, 2) != Math.Round(habenVorPeriode, 2))
                                    {
                                        e.AppendLine(Sprachtools.Translate("\nUmsatz Haben Vorperiode Konto: {0}  Umsatz Haben Vorperiode real: {1}",
                                                                            sachKonto.UmsatzHabenVorPeriode, habenVorPeriode));
                                        paras.Add(new Parameter("fpumsatzhabenvorperiode", habenVorPeriode));
                                    }
                                    if (Math.Round(sachKonto.UmsatzSollFolgePeriode, 2) != Math.Round(sollFolgePeriode, 2))
                                    {
                                        e.AppendLine(Sprachtools.Translate("\nUmsatz Soll Folgeperiode Konto: {0}  Umsatz Soll Folgeperiode real: {1}",
                                                                            sachKonto.UmsatzSollFolgePeriode, sollFolgePeriode));
                                        paras.Add(new Parameter("fpumsatzsollfolgeperiode", sollFolgePeriode));
                                    }
                                    if (Math.Round(sachKonto.UmsatzHabenFolgePeriode, 2) != Math.Round(habenFolgePeriode, 2))
                                    {
                                        e.AppendLine(Sprachtools.Translate("\nUmsatz Haben Folgeperiode Konto: {0}  Umsatz Haben Folgeperiode real: {1}",
                                                                            sachKonto.UmsatzHabenFolgePeriode, habenFolgePeriode));
                                        paras.Add(new Parameter("fpumsatzhabenfolgeperiode", habenFolgePeriode));
                                    }

                                    // Ends this account's report block with an extra empty line,
                                    // which separates it from the next block.
                                    if (!string.IsNullOrEmpty(e.ToString()) && !string.IsNullOrEmpty(e.ToString()))
                                        e.AppendLine("");

                                    // Writes only the collected columns to the row of this
                                    // account. This step is reached only when at least one of the
                                    // eight comparisons differed.
                                    db.UpdateValues("sachkonto", "SachKontoID =" + sachKonto.ID, (Parameter[])paras);
                                }
                            }   //foreach
                            // The progress bar is closed before the commit. The finally block
                            // closes it again on every path.
                            ProgressDialogAsyncNew.Instance.DisposeProgressbar();
                            // Makes all general ledger corrections permanent at once, after every
                            // account has been processed.
                            db.Commit();
                        }
                        catch (Exception x)
                        {
                            // On any error, the whole general ledger run is rolled back and the
                            // message is shown. The method then returns, so the personal account
                            // step and the report are skipped.
                            db.Rollback();
                            ZephirEvents.Notification(x.Message);
                            return;
                        }
                        finally
                        {
                            // Runs after success and after an error, so the progress dialog never
                            // stays open.
                            ProgressDialogAsyncNew.Instance.DisposeProgressbar();
                        }
                    }

                    // Personal accounts are offered separately. They run even if general ledger
                    // validation was declined.
                    if (MessageBox.Show(ZephirBaseForm4.MainWindow,
                        Sprachtools.Translate("Möchten Sie die Personenkonten validieren?"),
                        Sprachtools.S_Achtung,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        // When Yes is chosen, the lifetime totals (Gesamt) are neither recomputed
                        // nor compared, and only the fiscal-year figures are checked.
                        bool checkOnlyJahr = false;
                        if (MessageBox.Show(ZephirBaseForm4.MainWindow,
                            Sprachtools.Translate("Soll nur das aktuelle Geschäftsjahr validiert werden?"),
                            Sprachtools.S_Achtung,
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                            checkOnlyJahr = true;

                        try
                        {
                            // Uses its own transaction. General ledger corrections committed above
                            // stay in place even if this step rolls back.
                            db.BeginTransaction();
                            ok = true;
                            ProgressDialogAsyncNew.Instance.StartProgressbar(null, Sprachtools.Translate("Validiere Konten..."));
                            gesamtSoll = 0;
                            sollAktuellePeriode = 0;
                            sollVorPeriode = 0;
                            sollFolgePeriode = 0;
                            gesamtHaben = 0;
                            habenAktuellePeriode = 0;
                            habenVorPeriode = 0;
                            habenFolgePeriode = 0;
                            soll = 0;
                            haben = 0;
                            bpStatus = BPStatus.Kein;
                            // Lifetime turnover over all periods. These are filled only when
                            // checkOnlyJahr is false.
                            decimal umsatzGesamtSoll = 0;
                            decimal umsatzGesamtHaben = 0;
                            // Every personal account is checked; unlike general ledger accounts,
                            // there is no chart of accounts filter.
                            foreach (object konto in db.getSingleColumn_Raw("SELECT PersonenKontoID FROM personenkonto"))
                            {
                                umsatzGesamtSoll = 0;
                                umsatzGesamtHaben = 0;
                                gesamtSoll = 0;
                                sollAktuellePeriode = 0;
                                sollVorPeriode = 0;
                                sollFolgePeriode = 0;
                                gesamtHaben = 0;
                                habenAktuellePeriode = 0;
                                habenVorPeriode = 0;
                                habenFolgePeriode = 0;
                                PersonKonto personenkonto = null;
                                // An account whose object cannot be built is skipped without a
                                // report line, and the loop moves on to the next ID.
                                try {  personenkonto = new PersonKonto(Convert.ToInt32(konto)); }
                                catch (Exception) { continue; }

                                // Lifetime totals are gathered only when the whole history is to
                                // be validated.
                                if (!checkOnlyJahr)
                                {
                                    // Same eHerkunft exclusion as the yearly query, but with no
                                    // period filter and no join to buchungsperiode. The sums of
                                    // all returned rows are added up.
                                    using (IDataReaderEx reader = db.getResultReaderEx("SELECT SUM(bv.fpUmsatzSoll) AS Soll,SUM(bv.fpUmsatzHaben) AS Haben FROM personenkonto pk LEFT JOIN buchungsvorgang bv ON pk.PersonenKontoID=bv.KontoID AND bv.eKontoArtKonto=" + personenkonto.KontoArt.ID + " LEFT JOIN buchung bu ON bv.BuchungID=bu.BuchungID WHERE pk.PersonenKontoID=" + personenkonto.ID + " AND bu.eHerkunft<>" + 4 + " GROUP BY bv.Konto"))
                                    {
                                        while (reader.Read())
                                        {
                                            umsatzGesamtSoll += reader.GetDecimal("Soll");
                                            umsatzGesamtHaben += reader.GetDecimal("Haben");
                                        }   //while
                                    }
                                }

                                // Same per-period query as for general ledger accounts, but it
                                // matches bookings by this account's own KontoArt and has no chart
                                // of accounts condition.
                                using (IDataReaderEx reader = db.getResultReaderEx("SELECT SUM(bv.fpUmsatzSoll) AS Soll,SUM(bv.fpUmsatzHaben) AS Haben, bp.eStatus FROM personenkonto pk LEFT JOIN buchungsvorgang bv ON pk.PersonenKontoID=bv.KontoID AND bv.eKontoArtKonto=" + personenkonto.KontoArt.ID + " LEFT JOIN buchung bu ON bv.BuchungID=bu.BuchungID LEFT JOIN buchungsperiode bp ON bp.PeriodeID=bu.PeriodeID WHERE pk.PersonenKontoID=" + personenkonto.ID + " AND bu.eHerkunft<>" + 4 + " AND bp.Jahr*100+bp.Monat BETWEEN " + (fp.DateBeginnJahr.Year * 100 + fp.DateBeginnJahr.Month) + " AND " + (fp.DateEndeJahr.Year * 100 + fp.DateEndeJahr.Month) + " GROUP BY bv.Konto, bp.PeriodeID"))
                                {
                                    while (reader.Read())
                                    {
                                        soll = reader.GetDecimal("Soll");
                                        haben = reader.GetDecimal("Haben");
                                        bpStatus = BPStatus.GetByID(reader.GetInt32("eStatus"));

                                        gesamtSoll += soll;
                                        gesamtHaben += haben;

                                        if (bpStatus.ID == BPStatus.Aktuell.ID)
                                        {
                                            sollAktuellePeriode += soll;
                                            habenAktuellePeriode += haben;
                                        }
                                        else if (bpStatus.ID == BPStatus.Vorperiode.ID)
                                        {
                                            sollVorPeriode += soll;
                                            habenVorPeriode += haben;
                                        }
                                        else if (bpStatus.ID == BPStatus.Folgeperiode.ID)
                                        {
                                            sollFolgePeriode += soll;
                                            habenFolgePeriode += haben;
                                        }
                                    }   //while
                                }
                                soll = 0;
                                haben = 0;
                                bpStatus = BPStatus.Kein;
                                // Same eight year and period comparisons as for general ledger
                                // accounts. The two lifetime comparisons count only when
                                // checkOnlyJahr is false, because otherwise umsatzGesamtSoll and
                                // umsatzGesamtHaben are still 0.
                                if (Math.Round(personenkonto.UmsatzSollJahr, 2) != Math.Round(gesamtSoll, 2) || Math.Round(personenkonto.UmsatzHabenJahr, 2) != Math.Round(gesamtHaben, 2) ||
                                    Math.Round(personenkonto.UmsatzSollAktPeriode, 2) != Math.Round(sollAktuellePeriode, 2) || Math.Round(personenkonto.UmsatzHabenAktPeriode, 2) != Math.Round(habenAktuellePeriode, 2) ||
                                    Math.Round(personenkonto.UmsatzSollVorPeriode, 2) != Math.Round(sollVorPeriode, 2) || Math.Round(personenkonto.UmsatzHabenVorPeriode, 2) != Math.Round(habenVorPeriode, 2) ||
                                    Math.Round(personenkonto.UmsatzSollFolgePeriode, 2) != Math.Round(sollFolgePeriode, 2) || Math.Round(personenkonto.UmsatzHabenFolgePeriode, 2) != Math.Round(habenFolgePeriode, 2) ||
                                    ((Math.Round(personenkonto.UmsatzSollGesamt, 2) != Math.Round(umsatzGesamtSoll, 2) || Math.Round(personenkonto.UmsatzHabenGesamt, 2) != Math.Round(umsatzGesamtHaben, 2)) && !checkOnlyJahr)
                                   )
                                {
                                    e.AppendLine(Sprachtools.Translate("Fehlerhafte Differenzen im aktuellen Jahr in Personenkonto: {0} {1}",
                                                                       personenkonto.KontoNr, personenkonto.Bezeichnung));
                                    e.AppendLine();
                                    ParameterArray paras = new ParameterArray();
                                    // Lifetime differences are reported and corrected only in full
                                    // validation mode, matching the guard in the condition above.
                                    if (Math.Round(personenkonto.UmsatzSollGesamt, 2) != Math.Round(umsatzGesamtSoll, 2) && !checkOnlyJahr)
                                    {
                                        e.AppendLine(Sprachtools.Translate("\nUmsatz Soll Gesamt Konto: {0}  Umsatz Soll Gesamt real: {1}",
                                                                        personenkonto.UmsatzSollGesamt, umsatzGesamtSoll));
                                        // Lifetime totals are written to the fpUmsatzSollGesamt
                                        // and fpUmsatzHabenGesamt columns of personenkonto.
                                        paras.Add(new Parameter("fpUmsatzSollGesamt", umsatzGesamtSoll));
                                    }
                                    if (Math.Round(personenkonto.UmsatzHabenGesamt, 2) != Math.Round(umsatzGesamtHaben, 2)  && !checkOnlyJahr)
                                    {
                                        e.AppendLine(Sprachtools.Translate("\nUmsatz Haben Gesamt Konto: {0}  Umsatz Haben Gesamt real: {1}",
                                                                        personenkonto.UmsatzHabenGesamt, umsatzGesamtHaben));
                                        paras.Add(new Parameter("fpUmsatzHabenGesamt", umsatzGesamtHaben));
                                    }
                                    if (Math.Round(personenkonto.UmsatzSollJahr, 2) != Math.Round(gesamtSoll, 2))
                                    {
                                        e.AppendLine(Sprachtools.Translate("\nUmsatz Soll Jahr Konto: {0}  Umsatz Soll Jahr real: {1}",
                                                                            personenkonto.UmsatzSollJahr, gesamtSoll));
                                        paras.Add(new Parameter("fpumsatzsolljahr", gesamtSoll));
                                    }
                                    if (Math.Round(personenkonto.UmsatzHabenJahr, 2) != Math.Round(gesamtHaben, 2))
                                    {
                                        e.AppendLine(Sprachtools.Translate("\nUmsatz Haben Jahr Konto: {0}  Umsatz Haben Jahr real: {1}",
                                                                            personenkonto.UmsatzHabenJahr, gesamtHaben));
                                        paras.Add(new Parameter("fpumsatzhabenjahr", gesamtHaben));
                                    }
                                    if (Math.Round(personenkonto.UmsatzSollAktPeriode, 2) != Math.Round(sollAktuellePeriode, 2))
                                    {
                                        e.AppendLine(Sprachtools.Translate("\nUmsatz Soll aktuelle Periode Konto: {0}  Umsatz Soll aktuelle Periode real: {1}",
                                                                            personenkonto.UmsatzSollAktPeriode, sollAktuellePeriode));
                                        paras.Add(new Parameter("fpumsatzsollaktperiode", sollAktuellePeriode));
                                    }
                                    if (Math.Round(personenkonto.UmsatzHabenAktPeriode, 2) != Math.Round(habenAktuellePeriode, 2))
                                    {
                                        e.AppendLine(Sprachtools.Translate("\nUmsatz Haben aktuelle Periode Konto: {0}  Umsatz Haben aktuelle Periode real: {1}",
                                                                            personenkonto.UmsatzHabenAktPeriode, habenAktuellePeriode));
                                        paras.Add(new Parameter("fpumsatzhabenaktperiode", habenAktuellePeriode));
                                    }
                                    if (Math.Round(personenkonto.UmsatzSollVorPeriode, 2) != Math.Round(sollVorPeriode, 2))
                                    {
                                        e.AppendLine(Sprachtools.Translate("\nUmsatz Soll Vorperiode Konto: {0}  Umsatz Soll Vorperiode real: {1}",
                                                                            personenkonto.UmsatzSollVorPeriode, sollVorPeriode));
                                        paras.Add(new Parameter("fpumsatzsollvorperiode", sollVorPeriode));
                                    }
                                    if (Math.Round(personenkonto.UmsatzHabenVorPeriode, 2) != Math.Round(habenVorPeriode, 2))
                                    {
                                        e.AppendLine(Sprachtools.Translate("\nUmsatz Haben Vorperiode Konto: {0}  Umsatz Haben Vorperiode real: {1}",
                                                                            personenkonto.UmsatzHabenVorPeriode, habenVorPeriode));
                                        paras.Add(new Parameter("fpumsatzhabenvorperiode", habenVorPeriode));
                                    }
                                    if (Math.Round(personenkonto.UmsatzSollFolgePeriode, 2) != Math.Round(sollFolgePeriode, 2))
                                    {
                                        e.AppendLine(Sprachtools.Translate("\nUmsatz Soll Folgeperiode Konto: {0}  Umsatz Soll Folgeperiode real: {1}",
                                                                            personenkonto.UmsatzSollFolgePeriode, sollFolgePeriode));
                                        paras.Add(new Parameter("fpumsatzsollfolgeperiode", sollFolgePeriode));
                                    }
                                    if (Math.Round(personenkonto.UmsatzHabenFolgePeriode, 2) != Math.Round(habenFolgePeriode, 2))
                                    {
                                        e.AppendLine(Sprachtools.Translate("\nUmsatz Haben Folgeperiode Konto: {0}  Umsatz Haben Folgeperiode real: {1}",
                                                                            personenkonto.UmsatzHabenFolgePeriode, habenFolgePeriode));
                                        paras.Add(new Parameter("fpumsatzhabenfolgeperiode", habenFolgePeriode));
                                    }

                                    if (!string.IsNullOrEmpty(e.ToString()) && !string.IsNullOrEmpty(e.ToString()))
                                        e.AppendLine("");

                                    // Writes only the differing columns to this personal account's
                                    // row. These changes become permanent only with the commit
                                    // after the loop.
                                    db.UpdateValues("personenkonto", "PersonenKontoID =" + personenkonto.ID, (Parameter[])paras);
                                }
                            }   //foreach
                            // Commits all personal account corrections together. Here the progress
                            // bar is closed only by the finally block.
                            db.Commit();
                        }
                        catch (Exception x)
                        {
                            // Rolls back every personal account change and shows the error. The
                            // return skips the report, even if general ledger differences were
                            // collected before.
                            db.Rollback();
                            ZephirEvents.Notification(x.Message);
                            return;
                        }
                        finally
                        {
                            ProgressDialogAsyncNew.Instance.DisposeProgressbar();
                        }

                    }

                    // The report holds text only if some account had a difference. In that case
                    // those accounts have already been updated.
                    if (!String.IsNullOrEmpty(e.ToString()))
                    {
                        using (EventLogWindow window = new EventLogWindow(e.ToString(), Sprachtools.Translate("Fehlerhafte Konten")))
                        {
                            window.ShowDialog(ZephirBaseForm4.MainWindow);
                            // The completion notice appears only after the modal report window has
                            // been closed.
                            ZephirEvents.Notification(Sprachtools.Translate("Die Valdierung ist abgeschlossen. Die Konten sind aktualisiert."));
                        }
                    }
                    else if (ok)
                    {
                        // Reached only when a validation ran and produced no report text.
                        ZephirEvents.Notification(Sprachtools.Translate("Die Valdierung ist abgeschlossen. Es wurden keine fehlerhaften Differenzen gefunden."));
                        return;
                    }
                }
            }
            else
            {
                // Users without the required role get only this warning. The same translated text
                // is used as both the message and the title.
                MessageBox.Show(ZephirBaseForm4.MainWindow,
                    Sprachtools.Translate("Keine Rolle Admin für das Validieren der Sachkonten vorhanden!"),
                    Sprachtools.Translate("Keine Rolle Admin für das Validieren der Sachkonten vorhanden!"),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion
    }
}
