/*
 * Imports financial-accounting data from a typed FiBuDataSet into the live database: journal
 * entries (Buchungen), cost centres and cost units, general-ledger accounts, tax keys and payment
 * terms. Each public method walks its DataSet table row by row and shows a progress dialog. Each
 * row runs in its own database transaction, committed on success and rolled back on failure, and
 * errors go to a log file whose name the method returns. Every method calls
 * ZephirEvents.BeginCacheEvents first and ZephirEvents.EndCacheEvents on each of its return paths.
 * ImportiereSachkonto resolves tax keys through the private helper SteuerschlüsselIDFinden.
 */
using WindowsControlLibrary;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul.Base;
using FiBuModul.Buchungsperiode;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Kostenstelle;
using FiBuModul.Sachkonto;
using FiBuModul.Steuerschlüssel;
using FiBuModul.Zahlungsbedingungen;
using Import.DataSetKlassen.FiBu;
using ReWeModul.Buchung.Data;
using ReWeModul.Sitzung;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WährungsModul;

namespace Import.ImportFactorys.FiBu
{
    /// <summary>
    /// Klasse Importiert FibuDaten
    /// </summary>
    public class FiBuImport
    {
        /// <summary>
        /// Importiert Buchungen
        /// </summary>
        /// <param name="FibuDS">DataSet mit Buchungen</param>
        /// <param name="Aktsitzung">Aktuelle Sitzung</param>
        /// <returns>Name der Fehlerdatei</returns>
        public static string ImportiereBuchung(FiBuDataSet FibuDS, Sitzung Aktsitzung)
        {
            // The total is taken before the table is rebuilt below, which keeps the row count the
            // same, so it stays valid as the progress maximum and the "of N" value in the progress
            // text.
            var AnzahlZeilen = FibuDS.Buchung.Rows.Count;
            var AnzahlProgress = 0;
            // The accounting parameters are loaded once and reused for every row. They supply the
            // chart-of-accounts ID for ledger accounts, the opening-balance accounts for
            // carry-forward checks, and the taxation and withholding-tax switches.
            var FibuParameter = FiBuParameter.GetFibuParameter();
            // Collects one entry per failure, including the reason an import was aborted. It is
            // finalised by DateiAbschließen on every return path of this method.
            var Fehlerdatei = new Fehlerdatei("Buchung.log");

            // Event caching stays open for the whole import and must be closed again on each exit.
            // Each early return below repeats the EndCacheEvents call for that reason.
            ZephirEvents.BeginCacheEvents();
            var pd = new ProgressDialog3();
            pd.SetMaximum(AnzahlZeilen);
            pd.Show();
            // Returns the rows sorted descending by the carry-forward flag column, so flagged rows
            // are processed before the ones without the flag. In a descending string sort, "y"
            // comes before "s", "j" and "1", and rows whose flag is null sort to the end.
            var ToProcess = FibuDS.Buchung.Select("", "Kennzeichen Vortrag DESC");
            var newtable = new List<DataRow>();
            // The rows returned by Select still belong to the table and would be lost by
            // Rows.Clear. Their values are therefore copied column by column into new rows that
            // are not yet attached, and those rows are re-added in sorted order.
            foreach (var row in ToProcess)
            {
                var newrow = FibuDS.Buchung.NewRow();
                for (var i = 0; i < FibuDS.Buchung.Columns.Count; i++)
                {
                    newrow[i] = row[i];
                }

                newtable.Add(newrow);
            }

            // After this clear and re-add, the table's row order is the sorted order. The index
            // loop below depends on this to process carry-forward rows first.
            FibuDS.Buchung.Rows.Clear();
            foreach (var r in newtable)
            {
                FibuDS.Buchung.Rows.Add(r);
            }

            // Rows are not removed here on success. The Buchung table is emptied only when the
            // user aborts; after a normal run it still holds every row.
            for (var i = 0; i < FibuDS.Buchung.Rows.Count; i++)
            {
                var Row = (FiBuDataSet.BuchungRow) FibuDS.Buchung.Rows[i];
                // The progress text shows the count before this row is counted. For example, the
                // first row shows "0 von N".
                pd.Text = Sprachtools.Translate("Buchungen erstellen: {0} von {1}", AnzahlProgress, AnzahlZeilen);
                pd.SetText("");
                pd.Increment(1);
                AnzahlProgress++;
                try
                {
                    // Each row gets its own transaction. Every skip path below rolls it back
                    // before `continue`, and the catch block rolls it back on any exception, so a
                    // rejected row leaves no partial writes.
                    User.Current.Datenbankverbindung.BeginTransaction();

                    var blnVortrag = false;

                    // Only "1", "y", "j" and "s" in either case mark a carry-forward row, because
                    // only the "s" test lowercases the value. For example, "S" counts, but "J" and
                    // "Y" do not.
                    if (!Row.IsKennzeichen_VortragNull())
                    {
                        blnVortrag = Row.Kennzeichen_Vortrag == "1" ||
                                     Row.Kennzeichen_Vortrag == "y" ||
                                     Row.Kennzeichen_Vortrag.ToLower() == "s" ||
                                     Row.Kennzeichen_Vortrag == "j";
                    }

                    IKontoInterface KontoSo = null;
                    IKontoInterface KontoHa = null;
                    FiBuModul.Base.KontoArt KontoArtSoll;
                    FiBuModul.Base.KontoArt KontoArtHaben;

                    // Maps the debit account-type code: null, "0" or "s" gives a ledger account;
                    // "1" or "k" gives a customer; "2" or "l" gives a supplier. Any other value
                    // also falls back to a ledger account, so "x" gives a ledger account. The
                    // letters are compared case-insensitively.
                    if (Row.IsKontoart_SollNull() ||
                        Row.Kontoart_Soll == "0" ||
                        Row.Kontoart_Soll.ToLower() == "s")
                        KontoArtSoll = KontoArt.Sachkonto;
                    else if (Row.Kontoart_Soll == "1" ||
                             Row.Kontoart_Soll.ToLower() == "k")
                        KontoArtSoll = KontoArt.Kunde;
                    else if (Row.Kontoart_Soll == "2" ||
                             Row.Kontoart_Soll.ToLower() == "l")
                        KontoArtSoll = KontoArt.Lieferant;
                    else
                        KontoArtSoll = KontoArt.Sachkonto;

                    // The same mapping as for the debit side, applied to the credit account-type
                    // code.
                    if (Row.IsKontoart_HabenNull() ||
                        Row.Kontoart_Haben == "0" ||
                        Row.Kontoart_Haben.ToLower() == "s")
                        KontoArtHaben = KontoArt.Sachkonto;
                    else if (Row.Kontoart_Haben == "1" ||
                             Row.Kontoart_Haben.ToLower() == "k")
                        KontoArtHaben = KontoArt.Kunde;
                    else if (Row.Kontoart_Haben == "2" ||
                             Row.Kontoart_Haben.ToLower() == "l")
                        KontoArtHaben = KontoArt.Lieferant;
                    else
                        KontoArtHaben = KontoArt.Sachkonto;

                    // Ledger accounts are looked up by number within the configured chart of
                    // accounts. Person accounts need a numeric account number: Convert.ToInt32
                    // throws on text such as "A100", and the outer catch then logs the row and
                    // rolls it back.
                    if (KontoArtSoll == KontoArt.Sachkonto)
                        KontoSo = new SachKonto(Row.Konto_Soll, FibuParameter.SKR.ID);
                    else
                        KontoSo = PersonKonto.PersonKontoLaden(User.Current, Convert.ToInt32(Row.Konto_Soll), KontoArtSoll);

                    if (KontoArtHaben == KontoArt.Sachkonto)
                        KontoHa = new SachKonto(Row.Konto_Haben, FibuParameter.SKR.ID);
                    else
                        KontoHa = PersonKonto.PersonKontoLaden(User.Current, Convert.ToInt32(Row.Konto_Haben), KontoArtHaben);

                    //Prüfung auf ugueltige Konten
                    if (!KontoSo.Kontoexistiert || !KontoHa.Kontoexistiert)
                    {
                        //bei Fehler nachfragen ob fehlerhafte Buchung weggelassen werden soll
                        string str = Convert.ToString((i + 1));
                        // This confirmation pattern is shared by every validation failure below.
                        // "Yes" aborts the whole import: it writes a log line, rolls back, closes
                        // caching, the dialog and the log file, empties the Buchung table, and
                        // returns. "No" rolls back and skips only this row, and writes nothing to
                        // the log. The row number shown to the user is one-based (i + 1).
                        if (DialogResult.Yes == MessageBox.Show(ZephirBaseForm4.MainWindow,
                            Sprachtools.Translate(
                                "Bei Buchung Nr.{0} wurde kein Konto gefunden.\nWollen Sie den Import abbrechen? (Wenn nein wird die fehlerhafte Buchung weggelassen)",
                                str), Sprachtools.S_Fehler, MessageBoxButtons.YesNo, MessageBoxIcon.Error))
                        {
                            Fehlerdatei.Hinzufügen(Sprachtools.Translate("Buchungsnummer {0}: Konto wurde nicht gefunden",
                                str));
                            User.Current.Datenbankverbindung.Rollback();
                            ZephirEvents.EndCacheEvents();
                            pd?.CloseDialog(false);
                            Fehlerdatei.DateiAbschließen();
                            // Clearing the table on abort discards the rows not yet processed.
                            // Rows already committed in earlier iterations stay in the database.
                            FibuDS.Buchung.Rows.Clear();
                            return "Buchung.log";
                        }

                        // A skipped row is not written to the error log. Only the abort path
                        // records the reason.
                        User.Current.Datenbankverbindung.Rollback();
                        continue;
                    }

                    //Prüfung Vortragsbuchung
                    if (blnVortrag)
                    {
                        bool vortragsbuchung_fehler = false;

                        // A carry-forward entry is rejected if either account already has
                        // non-carry-forward postings in the current session's fiscal year. Both
                        // accounts are checked before the flag is evaluated.
                        if (KontoSo.AnzahlNichtVortragsbuchungenAktjahr(Aktsitzung.AktPeriode.Geschäftsjahr) > 0)
                            vortragsbuchung_fehler = true;

                        if (KontoHa.AnzahlNichtVortragsbuchungenAktjahr(Aktsitzung.AktPeriode.Geschäftsjahr) > 0)
                            vortragsbuchung_fehler = true;

                        if (vortragsbuchung_fehler)
                        {
                            //bei Fehler nachfragen ob fehlerhafte Buchung weggelassen werden soll
                            var str = Convert.ToString((i + 1));
                            if (DialogResult.Yes == MessageBox.Show(ZephirBaseForm4.MainWindow,
                                Sprachtools.Translate(
                                    "Bei Vortragsbuchung Nr.{0} wurden bereits Buchungen gefunden.\nWollen Sie den Import abbrechen? (Wenn nein wird die Vortragsbuchung weggelassen)",
                                    str), Sprachtools.S_Fehler, MessageBoxButtons.YesNo, MessageBoxIcon.Error))
                            {
                                Fehlerdatei.Hinzufügen(
                                    Sprachtools.Translate("Buchungsnummer {0}: Konto wurde bereits gebucht", str));
                                User.Current.Datenbankverbindung.Rollback();
                                ZephirEvents.EndCacheEvents();
                                pd?.CloseDialog(false);
                                Fehlerdatei.DateiAbschließen();
                                FibuDS.Buchung.Rows.Clear();
                                return "Buchung.log";
                            }

                            User.Current.Datenbankverbindung.Rollback();
                            continue;
                        }
                    }

                    // From here on, the checks work on the entry's assigned debit and credit
                    // accounts rather than on the raw row columns. This matters because the
                    // debit/credit flag below may swap the two sides.
                    var NeuBuchung = new Standardbuchung(User.Current);

                    //Soll/Haben-Kennzeichen bestimmt die Zuordnung der Konten
                    var blnSollHaben = string.IsNullOrEmpty(Row._Kennzeichen_Soll_Haben) ||
                                       Row._Kennzeichen_Soll_Haben.Substring(0, 1).ToLower() == "s" ||
                                       Row._Kennzeichen_Soll_Haben.Substring(0, 1).ToLower() == "d" ||
                                       Row._Kennzeichen_Soll_Haben.Substring(0, 1).ToLower() == "0";

                    // If the debit/credit flag is empty, or starts with "s", "d" or "0" in any
                    // case, the accounts keep their columns: the debit column goes to the debit
                    // side. Any other first character swaps them. For example, "H" or "Haben"
                    // books the debit-column account on the credit side. The same flag later
                    // chooses the side for cost centres and cost units.
                    if (blnSollHaben)
                    {
                        NeuBuchung.KontoSoll = KontoSo;
                        NeuBuchung.KontoHaben = KontoHa;
                    }
                    else
                    {
                        NeuBuchung.KontoSoll = KontoHa;
                        NeuBuchung.KontoHaben = KontoSo;
                    }

                    //Prüfung der Kontokonstellationen
                    var blnKontoStrukturOk = true;
                    // Carry-forward rules: a supplier account must be booked against the
                    // configured supplier opening-balance account, and a customer account against
                    // the customer opening-balance account. At least one side must be flagged as
                    // an opening-balance account.
                    if (blnVortrag)
                    {
                        if (NeuBuchung.KontoSoll.KontoArt == KontoArt.Lieferant)
                            if (!DatensatzToolkit.Vergleich(NeuBuchung.KontoHaben, FibuParameter.SaldenvortragLikonto))
                                blnKontoStrukturOk = false;

                        if (NeuBuchung.KontoHaben.KontoArt == KontoArt.Lieferant)
                            if (!DatensatzToolkit.Vergleich(NeuBuchung.KontoSoll, FibuParameter.SaldenvortragLikonto))
                                blnKontoStrukturOk = false;

                        if (NeuBuchung.KontoSoll.KontoArt == KontoArt.Kunde)
                            if (!DatensatzToolkit.Vergleich(NeuBuchung.KontoHaben, FibuParameter.SaldenvortragKukonto))
                                blnKontoStrukturOk = false;

                        if (NeuBuchung.KontoHaben.KontoArt == KontoArt.Kunde)
                            if (!DatensatzToolkit.Vergleich(NeuBuchung.KontoSoll, FibuParameter.SaldenvortragKukonto))
                                blnKontoStrukturOk = false;

                        // This nested condition fails only when both sides are ledger accounts and
                        // neither of them is the configured ledger opening-balance account. A
                        // ledger account paired with a person account is not rejected by this
                        // test.
                        if (NeuBuchung.KontoHaben.KontoArt == KontoArt.Sachkonto
                            && !DatensatzToolkit.Vergleich(NeuBuchung.KontoSoll, FibuParameter.SaldenvortragSKkonto))
                            if (NeuBuchung.KontoSoll.KontoArt == KontoArt.Sachkonto
                                && !DatensatzToolkit.Vergleich(NeuBuchung.KontoHaben, FibuParameter.SaldenvortragSKkonto)
                            )
                                blnKontoStrukturOk = false;

                        // This check applies in addition to the pairings above. Even a valid
                        // pairing fails if neither account carries the opening-balance flag.
                        if (!NeuBuchung.KontoSoll.Saldenvortragkonto
                            && !NeuBuchung.KontoHaben.Saldenvortragkonto)
                            blnKontoStrukturOk = false;
                    }
                    else //Standardbuchung
                    {
                        // Standard-entry rules: an output-tax account must not be debited against
                        // a supplier, and an input-tax account must not be debited against a
                        // customer. On a person account the mirrored pairings are also rejected,
                        // and at least one side must be a ledger account.
                        if (NeuBuchung.KontoSoll.Funktion == KontoFunktion.Mehrwertst
                            && (NeuBuchung.KontoHaben.KontoArt == KontoArt.Lieferant))
                            blnKontoStrukturOk = false;

                        if (NeuBuchung.KontoSoll.Funktion == KontoFunktion.Personkonto)
                        {
                            if ((NeuBuchung.KontoHaben.Funktion == KontoFunktion.Mehrwertst
                                 && (NeuBuchung.KontoSoll.KontoArt == KontoArt.Lieferant)) ||
                                (NeuBuchung.KontoHaben.Funktion == KontoFunktion.Vorst
                                 && (NeuBuchung.KontoSoll.KontoArt == KontoArt.Kunde)))
                                blnKontoStrukturOk = false;
                        }

                        if (NeuBuchung.KontoSoll.Funktion == KontoFunktion.Vorst &&
                            NeuBuchung.KontoHaben.KontoArt == KontoArt.Kunde)
                            blnKontoStrukturOk = false;

                        // This rejects two person accounts booked against each other, such as
                        // customer against supplier, because neither side is a ledger account.
                        if (NeuBuchung.KontoSoll.KontoArt != KontoArt.Sachkonto &&
                            NeuBuchung.KontoHaben.KontoArt != KontoArt.Sachkonto)
                            blnKontoStrukturOk = false;
                    }

                    //Personenkonten sind bei manueller Buchungsart nicht erlaubt
                    if (Aktsitzung != null &&
                        Aktsitzung.AktPeriode.BuchungsArt == BuchungsArt.nurUmbuchung && NeuBuchung.KontoHaben != null &&
                        NeuBuchung.KontoSoll != null)
                        if (NeuBuchung.KontoSoll is PersonKonto || NeuBuchung.KontoHaben is PersonKonto)
                            blnKontoStrukturOk = false;

                    // The combined structure result also includes the session check just above.
                    // When the current period allows only transfer postings (nurUmbuchung), any
                    // person account on either side is rejected.
                    if (!blnKontoStrukturOk)
                    {
                        //bei Fehler nachfragen ob fehlerhafte Buchung weggelassen werden soll
                        var str = Convert.ToString((i + 1));
                        if (DialogResult.Yes == MessageBox.Show(ZephirBaseForm4.MainWindow,
                            Sprachtools.Translate(
                                "Bei Buchung Nr.{0} ist die Konten-Konstellation nicht erlaubt.\nWollen Sie den Import abbrechen? (Wenn nein wird die fehlerhafte Buchung weggelassen)",
                                str),
                            Sprachtools.S_Fehler, MessageBoxButtons.YesNo, MessageBoxIcon.Error))
                        {
                            Fehlerdatei.Hinzufügen(Sprachtools.Translate(
                                "Buchungsnummer {0}: Konten-Konstellation nicht erlaubt",
                                str.ToString()));
                            User.Current.Datenbankverbindung.Rollback();
                            ZephirEvents.EndCacheEvents();
                            pd?.CloseDialog(false);
                            Fehlerdatei.DateiAbschließen();
                            FibuDS.Buchung.Rows.Clear();
                            return "Buchung.log";
                        }

                        User.Current.Datenbankverbindung.Rollback();
                        continue;
                    }

                    // The `&&` operators bind tighter than `||`. So this rejects a person account
                    // on the credit side against a money account on the debit side, or a person
                    // account on the debit side against a money account on the credit side.
                    if (NeuBuchung.KontoHaben.KontoArt != KontoArt.Sachkonto &&
                        NeuBuchung.KontoSoll.Funktion == KontoFunktion.Geldkonto
                        || NeuBuchung.KontoSoll.KontoArt != KontoArt.Sachkonto &&
                        NeuBuchung.KontoHaben.Funktion == KontoFunktion.Geldkonto)
                    {
                        //bei Fehler nachfragen ob fehlerhafte Buchung weggelassen werden soll
                        string str = Convert.ToString((i + 1));
                        if (DialogResult.Yes == MessageBox.Show(ZephirBaseForm4.MainWindow,
                            Sprachtools.Translate(
                                "Bei Buchung Nr.{0} sind OP-Buchungen nicht erlaubt.\nWollen Sie den Import abbrechen? (Wenn nein wird die Buchung weggelassen)",
                                str),
                            Sprachtools.S_Fehler, MessageBoxButtons.YesNo, MessageBoxIcon.Error))
                        {
                            Fehlerdatei.Hinzufügen(Sprachtools.Translate(
                                "Buchungsnummer {0}: Konten-Konstellation nicht erlaubt",
                                str.ToString()));
                            User.Current.Datenbankverbindung.Rollback();
                            ZephirEvents.EndCacheEvents();
                            pd?.CloseDialog(false);
                            Fehlerdatei.DateiAbschließen();
                            FibuDS.Buchung.Rows.Clear();
                            return "Buchung.log";
                        }

                        User.Current.Datenbankverbindung.Rollback();
                        continue;
                    }

                    // The currency is taken from the credit account when it has a non-zero
                    // currency that differs from the client's currency; otherwise from the debit
                    // account under the same test; otherwise the client's currency is used. An ID
                    // that passes the first test but is not a valid ID falls back to the client's
                    // currency.
                    Währung Währ = null;

                    if (NeuBuchung.KontoHaben.WährungID != 0 &&
                        NeuBuchung.KontoHaben.WährungID != User.Current.Mandant.WährungID)
                    {
                        if (DatensatzToolkit.IsValidID(NeuBuchung.KontoHaben.WährungID))
                            Währ = Währung.GetByID(NeuBuchung.KontoHaben.WährungID);
                        else
                            Währ = User.Current.Mandant.Währung;
                    }
                    else if (NeuBuchung.KontoSoll.WährungID != 0 &&
                             NeuBuchung.KontoSoll.WährungID != User.Current.Mandant.WährungID)
                    {
                        if (DatensatzToolkit.IsValidID(NeuBuchung.KontoSoll.WährungID))
                            Währ = Währung.GetByID(NeuBuchung.KontoSoll.WährungID);
                        else
                            Währ = User.Current.Mandant.Währung;
                    }
                    else
                    {
                        Währ = User.Current.Mandant.Währung;
                    }

                    // The result of Wert1GenauerWert2 decides which stored rate is used. When it
                    // is true, KursmandantenWährung is used as the rate directly; when false, the
                    // reciprocal of FremdwährungsKurs is used. For example, a FremdwährungsKurs of
                    // 0.8 yields a rate of 1.25.
                    var kurs_mw = FMath.Wert1GenauerWert2(Währ.KursmandantenWährung, Währ.FremdwährungsKurs);
                    NeuBuchung.Währung = Währ;
                    var temp_kurs = kurs_mw ? Währ.KursmandantenWährung : Währ.FremdwährungsKurs;
                    if (kurs_mw)
                        NeuBuchung.Kurs = temp_kurs;
                    else
                        NeuBuchung.Kurs = 1 / temp_kurs;

                    // The credit account's payment terms take precedence over the debit account's.
                    // Cash discount is switched on when either discount rate is above zero. If
                    // neither account has payment terms, SkontoEin is left as it is.
                    var Bedingung = NeuBuchung.KontoHaben.Zahlungsbedingung;
                    if (Bedingung == null)
                        Bedingung = NeuBuchung.KontoSoll.Zahlungsbedingung;

                    if (Bedingung != null)
                        NeuBuchung.SkontoEin = Bedingung.SkontoSatz > 0 || Bedingung.SkontoSatz2 > 0;

                    // A zero amount is treated as a validation failure and goes through the same
                    // abort-or-skip prompt as the other checks.
                    if (Row.Betrag == 0)
                    {
                        //bei Fehler nachfragen ob fehlerhafte Buchung weggelassen werden soll
                        string str = Convert.ToString((i + 1));
                        if (DialogResult.Yes == MessageBox.Show(ZephirBaseForm4.MainWindow,
                            Sprachtools.Translate(
                                "Bei Buchung Nr.{0} beträgt der Betrag 0.\nWollen Sie den Import abbrechen? (Wenn nein wird die fehlerhafte Buchung weggelassen)",
                                str), Sprachtools.S_Fehler, MessageBoxButtons.YesNo, MessageBoxIcon.Error))
                        {
                            Fehlerdatei.Hinzufügen(Sprachtools.Translate("Buchungsnummer {0}: Konto wurde nicht gefunden",
                                str.ToString()));
                            User.Current.Datenbankverbindung.Rollback();
                            ZephirEvents.EndCacheEvents();
                            pd?.CloseDialog(false);
                            Fehlerdatei.DateiAbschließen();
                            FibuDS.Buchung.Rows.Clear();
                            return "Buchung.log";
                        }

                        User.Current.Datenbankverbindung.Rollback();
                        continue;
                    }

                    NeuBuchung.Betrag = Row.Betrag;
                    // The rate correction is skipped at exactly 1. Otherwise
                    // KursPrüfenUndKorrigieren may return a different rate for this amount, and
                    // that rate replaces the current one.
                    if (NeuBuchung.Kurs != 1)
                    {
                        var kurs = FMath.KursPrüfenUndKorrigieren(NeuBuchung.Betrag, NeuBuchung.Kurs, true);
                        if (kurs != NeuBuchung.Kurs)
                            NeuBuchung.Kurs = kurs;
                    }

                    // This call must come after both accounts, the amount and the rate are
                    // assigned, and before tmpSteuerschlüssel and tmpSteuerschlüsselArt are read
                    // below.
                    NeuBuchung.SteuerschlüsselPrüfen();

                    Steuerschlüssel StSchl = null;
                    // Without accrual-basis taxation, and for carry-forward entries, the null tax
                    // key is always used. Otherwise the key comes from tmpSteuerschlüssel, where
                    // -1 means no key. When either account is an automatic-tax account, the DATEV
                    // key is set to 0 instead of the key's DATEV ID.
                    if (!FibuParameter.SollBesteuerung)
                    {
                        StSchl = Steuerschlüssel.SteuerschlüsselLaden(User.Current, Steuerschlüssel.NullSchlüsselNummer);
                        NeuBuchung.DatevSchl = StSchl.DatevID;
                    }
                    else
                    {
                        if (blnVortrag)
                        {
                            StSchl = Steuerschlüssel.SteuerschlüsselLaden(User.Current, Steuerschlüssel.NullSchlüsselNummer);
                            NeuBuchung.DatevSchl = StSchl.DatevID;
                        }
                        else
                        {
                            StSchl = NeuBuchung.tmpSteuerschlüssel == -1 ? null : new Steuerschlüssel(User.Current, NeuBuchung.tmpSteuerschlüssel);
                            if (NeuBuchung.KontoSoll.Automatikkonto || NeuBuchung.KontoHaben.Automatikkonto)
                                NeuBuchung.DatevSchl = 0;
                            else
                                NeuBuchung.DatevSchl = StSchl.DatevID;
                        }
                    }

                    // Any path that leaves no tax key falls back to the null key. This guarantees
                    // that the comparison below and AktStSchl have a non-null key.
                    if (StSchl == null)
                        StSchl = Steuerschlüssel.SteuerschlüsselLaden(User.Current, Steuerschlüssel.NullSchlüsselNummer);

                    // A row is rejected when the entry itself determined a null key type but the
                    // key chosen above is not a null key.
                    if (NeuBuchung.tmpSteuerschlüsselArt == SchlüsselArt.NullSchlüssel &&
                        StSchl.Schlüsselart != SchlüsselArt.NullSchlüssel)
                    {
                        //bei Fehler nachfragen ob fehlerhafte Buchung weggelassen werden soll
                        var str = Convert.ToString((i + 1));
                        if (DialogResult.Yes == MessageBox.Show(ZephirBaseForm4.MainWindow,
                            Sprachtools.Translate(
                                "Bei Buchung Nr.{0} ist bei der Konten-Konstellation keine Steuerautomatik möglich.\nWollen Sie den Import abbrechen? (Wenn nein wird die fehlerhafte Buchung weggelassen)",
                                str),
                            Sprachtools.S_Fehler, MessageBoxButtons.YesNo, MessageBoxIcon.Error))
                        {
                            Fehlerdatei.Hinzufügen(Sprachtools.Translate(
                                "Buchungsnummer {0}: Konten-Konstellation nicht erlaubt",
                                str));
                            User.Current.Datenbankverbindung.Rollback();
                            ZephirEvents.EndCacheEvents();
                            pd?.CloseDialog(false);
                            Fehlerdatei.DateiAbschließen();
                            FibuDS.Buchung.Rows.Clear();
                            return "Buchung.log";
                        }

                        User.Current.Datenbankverbindung.Rollback();
                        continue;
                    }

                    // The tax key has to be set before SteuernErmitteln, which derives the tax
                    // amounts from the entry amount using that key.
                    NeuBuchung.AktStSchl = StSchl;
                    NeuBuchung.SteuernErmitteln(NeuBuchung.Betrag);

                    //Quellensteuer
                    if (FibuParameter.Quellensteuermöglich)
                    {
                        // Before the withholding tax is computed, the location, manual account,
                        // rate and key are reset. This way QuellenSteuernErmitteln starts from
                        // empty inputs.
                        NeuBuchung.Quellensteuerbuchen = true;
                        NeuBuchung.Ort = null;
                        NeuBuchung.QStGwStManuellKonto = null;
                        NeuBuchung.QStGwStSteuersatz = 0;
                        NeuBuchung.QStSchlüsselGwSt = null;
                        NeuBuchung.QuellenSteuernErmitteln(false, true);
                    }

                    // DATEV export is active only if every ledger account involved lacks a DATEV
                    // lock. When both sides are ledger accounts, both must be unlocked. When only
                    // the debit side is one, that side alone decides. When only the credit side is
                    // a ledger account, or neither is, DatevAktiv is left unchanged.
                    if (NeuBuchung.KontoHaben is SachKonto && NeuBuchung.KontoSoll is SachKonto)
                        NeuBuchung.DatevAktiv = !((SachKonto) NeuBuchung.KontoSoll).Datevsperre &&
                                                !((SachKonto) NeuBuchung.KontoHaben).Datevsperre;
                    else if (NeuBuchung.KontoSoll is SachKonto)
                        NeuBuchung.DatevAktiv = !((SachKonto) NeuBuchung.KontoSoll).Datevsperre;

                    NeuBuchung.Belegnummer1 = Row.Belegnummer_1;
                    // A carry-forward entry with no document number gets "SV " followed by the
                    // person account number, with the debit side checked first. For example, a
                    // debit customer 10001 gives "SV 10001". If neither side is a person account,
                    // only the prefix remains.
                    if (blnVortrag && string.IsNullOrEmpty(NeuBuchung.Belegnummer1))
                    {
                        NeuBuchung.Belegnummer1 = Sprachtools.Translate("SV ");
                        if (NeuBuchung.KontoSoll is PersonKonto)
                            NeuBuchung.Belegnummer1 = NeuBuchung.Belegnummer1 + NeuBuchung.KontoSoll.KontoNr.ToString();
                        else if (NeuBuchung.KontoHaben is PersonKonto)
                            NeuBuchung.Belegnummer1 = NeuBuchung.Belegnummer1 + NeuBuchung.KontoHaben.KontoNr.ToString();
                    }

                    if (!Row.IsBelegnummer_2Null())
                        NeuBuchung.Belegnummer2 = Row.Belegnummer_2;

                    NeuBuchung.Belegdatum = Row.Belegdatum;
                    // The document date is moved into the current period's year while its day and
                    // month are kept. For example, with period year Y and a document in year Y-3,
                    // dd is 3 and three years are added.
                    var dd = Aktsitzung.AktPeriode.Jahr - NeuBuchung.Belegdatum.Date.Year;
                    NeuBuchung.Belegdatum = NeuBuchung.Belegdatum.AddYears(dd);
                    // The posting date comes from the database connection's clock, truncated to
                    // the date, and not from the local machine.
                    NeuBuchung.BuchungDatum = User.Current.Datenbankverbindung
                        .GetDateTime().Date;
                    NeuBuchung.AusgangBuchText = Row.Buchungstext;
                    NeuBuchung.BuchungText = Row.Buchungstext;
                    if (blnVortrag && string.IsNullOrEmpty(NeuBuchung.BuchungText))
                        NeuBuchung.BuchungText = Sprachtools.Translate("Vortragsbuchung");
                    // The origin value separates imported carry-forward entries from imported
                    // standard entries.
                    NeuBuchung.Herkunft = blnVortrag ? Herkunft.ImportVTB : Herkunft.ImportFibu;
                    NeuBuchung.AktPeriode = Aktsitzung.AktPeriode;
                    NeuBuchung.SitzungID = Aktsitzung.SitzungID;

                    // Cost centres and cost units are only handled when cost accounting is
                    // enabled. A value must be longer than one character: "7" is ignored, while
                    // "70" is used. A non-numeric value throws in Convert.ToInt32, and the row
                    // then fails in the outer catch.
                    if (NeuBuchung.fibuParameter.KSTRechnung)
                    {
                        //Kostenstelle
                        if (!Row.IsKostenstelleNull() && Row.Kostenstelle.Length > 1)
                        {
                            // An unknown number creates and saves a new cost centre named with the
                            // translated word and the number, for example "Kostenstelle 70". This
                            // save happens inside the row's transaction, so it is rolled back if
                            // the row later fails.
                            var SoKST = new Kostenstelle(Convert.ToInt32(Row.Kostenstelle));
                            if (!SoKST.kostenstelleexistiert)
                            {
                                SoKST = new Kostenstelle(User.Current, KstKtrTyp.Kostenstelle);
                                SoKST.Nummer = Convert.ToInt32(Row.Kostenstelle);
                                SoKST.Bezeichnung = Sprachtools.Translate("Kostenstelle") + " " + Row.Kostenstelle;
                                SoKST.Save();
                            }

                            // The cost centre is attached to the debit side when the flag kept the
                            // account order, and to the credit side when the accounts were
                            // swapped.
                            if (blnSollHaben)
                                NeuBuchung.KSTSoll = SoKST;
                            else
                                NeuBuchung.KSTHaben = SoKST;
                        }

                        //Kostenträger
                        if (!Row.IsKostenträgerNull() && Row.Kostenträger.Length > 1)
                        {
                            // The lookup constructor is given the cost-unit type here, whereas the
                            // cost-centre lookup above passes only the number.
                            var SoKT = new Kostenstelle(Convert.ToInt32(Row.Kostenträger), KstKtrTyp.Kostenträger);
                            if (!SoKT.kostenstelleexistiert)
                            {
                                SoKT = new Kostenstelle(User.Current, KstKtrTyp.Kostenträger);
                                SoKT.Nummer = Convert.ToInt32(Row.Kostenträger);
                                SoKT.Bezeichnung = Sprachtools.Translate("Kostenträger") + " " + Row.Kostenträger;
                                SoKT.Save();
                            }

                            if (blnSollHaben)
                                NeuBuchung.KTRSoll = SoKT;
                            else
                                NeuBuchung.KTRHaben = SoKT;
                        }
                    }

                    // Carry-forward entries are posted as opening balances; all other rows are
                    // posted as standard entries. Either call can throw, and the catch then rolls
                    // the row back.
                    if (blnVortrag)
                    {
                        NeuBuchung.SaldenvortragsBuchung();
                    }
                    else
                    {
                        NeuBuchung.StandardBuchungVerbuchen();
                    }

                    // Only rows that passed every check and were posted successfully reach this
                    // commit.
                    User.Current.Datenbankverbindung.Commit();
                }
                catch (Exception ex)
                {
                    // The log line uses the zero-based loop index i. The inner try keeps a failure
                    // while building that line from stopping the import.
                    try
                    {
                        Fehlerdatei.Hinzufügen(Sprachtools.Translate("Buchungsnummer {0}:\n\n", i) + ex.Message);
                    }
                    catch (Exception ex2)
                    {
                        Fehlerdatei.Hinzufügen(Sprachtools.Translate("Buchungsnummer nicht bekannt:\n\n") + ex2.Message);
                    }

                    // After an exception the import continues with the next row and does not ask
                    // the user.
                    User.Current.Datenbankverbindung.Rollback();
                }
            }

            // Normal completion returns the log name whether or not rows failed. Callers have to
            // inspect the file to find out.
            ZephirEvents.EndCacheEvents();
            pd?.CloseDialog(false);
            Fehlerdatei.DateiAbschließen();
            return "Buchung.log";
        }

        /// <summary>
        /// Creates one cost centre or cost unit per row of the Kostenstelle table. Each row is
        /// committed or rolled back separately, failures go to "Kostenstelle.log", and the table is
        /// empty when the method returns.
        /// </summary>
        public static string ImportiereKostenstelle(FiBuDataSet FibuDS)
        {
            var AnzahlZeilen = FibuDS.Kostenstelle.Rows.Count;
            var AnzahlProgress = 0;
            var Fehlerdatei = new Fehlerdatei("Kostenstelle.log");

            ZephirEvents.BeginCacheEvents();
            var pd = new ProgressDialog3();
            pd.SetMaximum(AnzahlZeilen);
            pd.Show();

            // The finally block removes the current row and decrements i. This means index 0 is
            // processed every time and the loop ends once the table is empty, whether the row was
            // saved or not.
            for (var i = 0; i < FibuDS.Kostenstelle.Rows.Count; i++)
            {
                var Row = (FiBuDataSet.KostenstelleRow) FibuDS.Kostenstelle.Rows[i];
                pd.Text = Sprachtools.Translate("Kostenstellen erstellen: {0} von {1}", new object[]
                {
                    AnzahlProgress, AnzahlZeilen
                });
                pd.Increment(1);
                AnzahlProgress++;
                Kostenstelle Kost = null;
                try
                {
                    User.Current.Datenbankverbindung.BeginTransaction();

                    // The type is a cost unit if the column equals the cost-unit enum name in any
                    // case, or "1". Every other value, for example "0" or "Kostenstelle", gives a
                    // cost centre.
                    if (Row._Kostenbreich__Typ_.ToUpper() == KstKtrTyp.Kostenträger.ToString().ToUpper() ||
                        Row._Kostenbreich__Typ_ == "1")
                        Kost = new Kostenstelle(User.Current, KstKtrTyp.Kostenträger);
                    else
                        Kost = new Kostenstelle(User.Current, KstKtrTyp.Kostenstelle);

                    // The required-field check runs after the object is created. A missing number
                    // or name throws, and the row is logged and rolled back.
                    if (Row.IsNummerNull() || Row.IsBezeichnungNull())
                        throw new ApplicationException(
                            Sprachtools.Translate("Sie müssen eine Nummer und eine Bezeichnung angeben"));

                    Kost.Nummer = Row.Nummer;
                    Kost.Bezeichnung = Row.Bezeichnung;

                    if (!Row.IsBeschreibungNull()) Kost.Beschreibung = Row.Beschreibung;
                    if (!Row.IsPlan_gesamtNull()) Kost.PlanGesamt = Row.Plan_gesamt;
                    if (!Row.IsPlan_aktuelles_JahrNull()) Kost.PlanAktJahr = Row.Plan_aktuelles_Jahr;
                    if (!Row.IsPlan_VorjahrNull()) Kost.PlanVorjahr = Row.Plan_Vorjahr;
                    if (!Row.IsEröffnungswertNull()) Kost.Eröffnungswert = Row.Eröffnungswert;
                    if (!Row.IsLohnkostenzuschlagssatzNull()) Kost.LohnkostenZuschlagsSatz = Row.Lohnkostenzuschlagssatz;

                    Kost.Save();

                    User.Current.Datenbankverbindung.Commit();
                }
                catch (Exception ex)
                {
                    try
                    {
                        // Reading a null typed column throws. When the number itself is missing,
                        // the fallback line is written instead, still with the original exception
                        // message.
                        Fehlerdatei.Hinzufügen(Sprachtools.Translate("Kostenstellennummer: ") + Row.Nummer.ToString() +
                                               ": " + ex.Message);
                    }
                    catch (Exception)
                    {
                        Fehlerdatei.Hinzufügen(Sprachtools.Translate("Kostenstellennummer nicht bekannt") +
                                               ": " + ex.Message);
                    }

                    User.Current.Datenbankverbindung.Rollback();
                }
                finally
                {
                    // Rows are removed here whether or not they were saved, so failed rows stay in
                    // the log but do not stay in the DataSet.
                    FibuDS.Kostenstelle.Rows.RemoveAt(i);
                    i--;
                }
            }

            ZephirEvents.EndCacheEvents();
            pd?.CloseDialog(false);
            Fehlerdatei.DateiAbschließen();
            return "Kostenstelle.log";
        }

        /// <summary>
        /// Creates one ledger account per row of the Sachkonto table, with each row in its own
        /// transaction. The account is put into edit mode before its fields are set and taken out
        /// of it in finally. Failures go to "Sachkonto.log", and every row is removed from the
        /// table.
        /// </summary>
        public static string ImportiereSachkonto(FiBuDataSet FibuDS)
        {
            var AnzahlZeilen = FibuDS.Sachkonto.Rows.Count;
            var AnzahlProgress = 0;
            var Fehlerdatei = new Fehlerdatei("Sachkonto.log");

            ZephirEvents.BeginCacheEvents();
            var pd = new ProgressDialog3();
            pd.SetMaximum(AnzahlZeilen);
            pd.Show();

            for (var i = 0; i < FibuDS.Sachkonto.Rows.Count; i++)
            {
                var Row = (FiBuDataSet.SachkontoRow) FibuDS.Sachkonto.Rows[i];
                pd.Text = Sprachtools.Translate("Sachkonto erstellen: {0} von {1}", new object[]
                {
                    AnzahlProgress, AnzahlZeilen
                });
                pd.Increment(1);
                AnzahlProgress++;
                SachKonto Konto = null;

                try
                {
                    User.Current.Datenbankverbindung.BeginTransaction();

                    // Edit mode is entered before any field is set. The finally block leaves it
                    // only if the constructor succeeded, which is why the null-conditional call is
                    // used there.
                    Konto = new SachKonto();
                    Konto.QueryEditmode();

                    if (Row.IsKontonummerNull() || Row.IsBezeichnungNull())
                        throw new ApplicationException(Sprachtools.Translate(
                            "Sie müssen eine Kontonummer und Bezeichnung angeben"));

                    Konto.KontoNr = Row.Kontonummer;
                    Konto.Bezeichnung = Row.Bezeichnung;

                    if (!Row.IsBilanz_1Null()) Konto.Bilanz1ID = Row.Bilanz_1;
                    if (!Row.IsBilanz_2Null()) Konto.Bilanz2ID = Row.Bilanz_2;
                    if (!Row.IsBetriebswirtschaftliche_AuswertungNull()) Konto.BWAID = Row.Betriebswirtschaftliche_Auswertung;
                    if (!Row.IsPlan_JahrNull()) Konto.PlanJahr = Row.Plan_Jahr;
                    if (!Row.IsPlan_MonatNull()) Konto.PlanMonat = Row.Plan_Monat;
                    if (!Row.IsGewinn_und_VerlustrechnungNull()) Konto.GuVID = Row.Gewinn_und_Verlustrechnung;
                    if (!Row.IsBuchungstextNull()) Konto.BuchungsText = Row.Buchungstext;
                    if (!Row.IsDatum_des_letzten_UmsatzesNull())
                        Konto.DatumLtzUmsatz = (ZephirDate) Row.Datum_des_letzten_Umsatzes;
                    if (!Row.IsKontoklasseNull()) Konto.KontoKlasse = Row.Kontoklasse;

                    // A tax key that cannot be resolved is logged, but it does not fail the row.
                    // The account is still saved without that key.
                    try
                    {
                        if (!Row.IsSteuerschlüsselnummerNull())
                            Konto.Steuerschlüssel = new Steuerschlüssel(User.Current,
                                SteuerschlüsselIDFinden(Row.Steuerschlüsselnummer));
                    }
                    catch (Exception e)
                    {
                        Fehlerdatei.Hinzufügen(Sprachtools.Translate("Sachkontonummer: ") + Row.Kontonummer + ": " +
                                               e.Message);
                    }

                    // Save and Commit run only after the tax-key attempt, so a rejected key never
                    // blocks the account itself.
                    Konto.Save();

                    User.Current.Datenbankverbindung.Commit();
                }
                catch (Exception ex)
                {
                    try
                    {
                        Fehlerdatei.Hinzufügen(Sprachtools.Translate("Sachkontonummer ") + Row.Kontonummer + ": " +
                                               ex.Message);
                    }
                    catch (Exception)
                    {
                        Fehlerdatei.Hinzufügen(Sprachtools.Translate("Sachkontonummer nicht bekannt") +
                                               ": " + ex.Message);
                    }

                    User.Current.Datenbankverbindung.Rollback();
                }
                finally
                {
                    // Leaving edit mode happens before the row is removed. It runs on both the
                    // success and the failure path.
                    Konto?.LeaveEditmode();
                    FibuDS.Sachkonto.Rows.RemoveAt(i);
                    i--;
                }
            }

            ZephirEvents.EndCacheEvents();
            pd?.CloseDialog(false);
            Fehlerdatei.DateiAbschließen();
            return "Sachkonto.log";
        }

        /// <summary>
        /// Creates one tax key per row of the Steuerschlüssel table. Number and name are required,
        /// and the key type is mapped from a numeric code. Failures go to "Steuerschlüssel.log",
        /// and every row is removed from the table.
        /// </summary>
        public static string ImportiereSteuerschlüssel(FiBuDataSet FibuDS)
        {
            var AnzahlZeilen = FibuDS.Steuerschlüssel.Rows.Count;
            var AnzahlProgress = 0;
            var Fehlerdatei = new Fehlerdatei("Steuerschlüssel.log");

            ZephirEvents.BeginCacheEvents();
            var pd = new ProgressDialog3();
            pd.SetMaximum(AnzahlZeilen);
            pd.Show();

            for (var i = 0; i < FibuDS.Steuerschlüssel.Rows.Count; i++)
            {
                var Row = (FiBuDataSet.SteuerschlüsselRow) FibuDS.Steuerschlüssel.Rows[i];
                pd.Text = Sprachtools.Translate("Steuerschlüssel erstellen: {0} von {1}", new object[]
                {
                    AnzahlProgress, AnzahlZeilen
                });
                pd.Increment(1);
                AnzahlProgress++;
                Steuerschlüssel StSchl = null;
                try
                {
                    User.Current.Datenbankverbindung.BeginTransaction();

                    StSchl = new Steuerschlüssel(User.Current);

                    if (Row.IsSteuerschlüsselnummerNull() || Row.IsBezeichnungNull())
                        throw new ApplicationException(
                            Sprachtools.Translate("Sie müssen eine Steuerschlüsselnummer und eine Bezeichnung angeben"));

                    StSchl.StSchlNr = Row.Steuerschlüsselnummer;
                    StSchl.Bezeichnung = Row.Bezeichnung;

                    // Code 0 gives output tax and code 1 gives input tax. Any other value, for
                    // example 2, and a missing value both give the null key type.
                    if (!Row.IsSteuerschlüsselartNull())
                        switch (Row.Steuerschlüsselart)
                        {
                            case 0:
                                StSchl.Schlüsselart = SchlüsselArt.Mehrwertsteuer;
                                break;
                            case 1:
                                StSchl.Schlüsselart = SchlüsselArt.Vorsteuer;
                                break;
                            default:
                                StSchl.Schlüsselart = SchlüsselArt.NullSchlüssel;
                                break;
                        }
                    else
                        StSchl.Schlüsselart = SchlüsselArt.NullSchlüssel;

                    // The DATEV ID and the tax rate are optional. When they are missing, the new
                    // key keeps its constructor defaults.
                    if (!Row.IsDatevNull()
                    ) StSchl.DatevID = Row.Datev;
                    if (!Row.IsSteuersatzNull()) StSchl.Steuersatz = Row.Steuersatz;

                    StSchl.Save();
                    User.Current.Datenbankverbindung.Commit();
                }
                catch (Exception ex)
                {
                    try
                    {
                        // This log line separates number and message with "|", whereas the other
                        // import methods use ": ".
                        Fehlerdatei.Hinzufügen(Sprachtools.Translate("Steuerschlüsselnummer: ") +
                                               Row.Steuerschlüsselnummer + "|" + ex.Message);
                    }
                    catch (Exception)
                    {
                        Fehlerdatei.Hinzufügen(Sprachtools.Translate("Steuerschlüsselnummer nicht bekannt") +
                                               ": " + ex.Message);
                    }

                    User.Current.Datenbankverbindung.Rollback();
                }
                finally
                {
                    // The row is removed on both success and failure, the same as in the other
                    // table imports, so the table is empty afterwards.
                    FibuDS.Steuerschlüssel.Rows.RemoveAt(i);
                    i--;
                }
            }

            ZephirEvents.EndCacheEvents();
            pd?.CloseDialog(false);
            Fehlerdatei.DateiAbschließen();
            return "Steuerschlüssel.log";
        }

        /// <summary>
        /// Creates one payment-terms record per row of the Zahlungsbedingung table, and only the
        /// name is required. The record is put into edit mode before its fields are set and taken
        /// out of it in finally. Failures go to "Zahlungsbedingung.log", and every row is removed
        /// from the table.
        /// </summary>
        public static string ImportiereZahlungsbedingung(FiBuDataSet FibuDS)
        {
            var AnzahlZeilen = FibuDS.Zahlungsbedingung.Rows.Count;
            var AnzahlProgress = 0;
            var Fehlerdatei = new Fehlerdatei("Zahlungsbedingung.log");

            ZephirEvents.BeginCacheEvents();
            var pd = new ProgressDialog3();
            pd.SetMaximum(AnzahlZeilen);
            pd.Show();

            for (var i = 0; i < FibuDS.Zahlungsbedingung.Rows.Count; i++)
            {
                var Row = (FiBuDataSet.ZahlungsbedingungRow) FibuDS.Zahlungsbedingung.Rows[i];
                // Unlike the other imports, the progress message is passed to SetText instead of
                // being assigned to the dialog's Text property.
                pd.SetText(Sprachtools.Translate("Zahlungsbedingung erstellen: {0} von {1}", new object[]
                {
                    AnzahlProgress, AnzahlZeilen
                }));
                pd.Increment(1);
                AnzahlProgress++;
                Zahlungsbedingung ZaBed = null;
                try
                {
                    User.Current.Datenbankverbindung.BeginTransaction();

                    ZaBed = new Zahlungsbedingung(User.Current);
                    ZaBed.QueryEditmode();

                    // Every other column is optional and is copied only when it is not null. Unset
                    // fields keep the values of a new record.
                    if (Row.IsBezeichnungNull())
                        throw new ApplicationException(Sprachtools.Translate("Sie müssen eine Bezeichnung angeben"));

                    ZaBed.Bezeichnung = Row.Bezeichnung;

                    if (!Row.IsFixe_TermineNull()) ZaBed.FixeTermine = Row.Fixe_Termine;
                    if (!Row.IsFolgemonatNull()) ZaBed.Folgemonat = Row.Folgemonat;
                    if (!Row.IsBeschreibungNull()) ZaBed.Beschreibung = Row.Beschreibung;
                    if (!Row.IsMatchcodeNull()) ZaBed.Matchcode = Row.Matchcode;
                    if (!Row.IsNetto_TageNull()) ZaBed.NettoTage = Row.Netto_Tage;
                    if (!Row.IsSkonto_Satz_1Null()) ZaBed.SkontoSatz = Row.Skonto_Satz_1;
                    if (!Row.IsSkonto_Satz_2Null()) ZaBed.SkontoSatz2 = Row.Skonto_Satz_2;
                    if (!Row.IsSkonto_TageNull()) ZaBed.SkontoTage = Row.Skonto_Tage;
                    if (!Row.IsSkonto_Tage_2Null()) ZaBed.SkontoTage2 = Row.Skonto_Tage_2;

                    ZaBed.Save();

                    User.Current.Datenbankverbindung.Commit();
                }
                catch (Exception ex)
                {
                    try
                    {
                        Fehlerdatei.Hinzufügen(Sprachtools.Translate("Zahlungsbedingungsbezeichnung ") +
                                               Row.Bezeichnung +
                                               ": " + ex.Message);
                    }
                    catch (Exception)
                    {
                        Fehlerdatei.Hinzufügen(Sprachtools.Translate("Zahlungsbedingungsbezeichnung nicht bekannt") +
                                               ": " + ex.Message);
                    }

                    User.Current.Datenbankverbindung.Rollback();
                }
                finally
                {
                    // Edit mode is left before the row is removed, provided the record was
                    // created.
                    ZaBed?.LeaveEditmode();
                    FibuDS.Zahlungsbedingung.Rows.RemoveAt(i);
                    i--;
                }
            }

            ZephirEvents.EndCacheEvents();
            pd?.CloseDialog(false);
            Fehlerdatei.DateiAbschließen();
            return "Zahlungsbedingung.log";
        }

        /// <summary>
        /// Resolves a tax-key number to its database ID within the chart of accounts set in
        /// FiBuParameter record 1. It throws an ApplicationException when the number is not an
        /// integer or no match is found, and ImportiereSachkonto catches that exception.
        /// </summary>
        private static int SteuerschlüsselIDFinden(string SteuerSchlüsselNummer)
        {
            // Values that do not parse as an int, such as "A1", are rejected before any query
            // runs.
            if (!int.TryParse(SteuerSchlüsselNummer, out _))
                throw new ApplicationException(Sprachtools.Translate("Die angegebene Steuerschlüssel konnte nicht gefunden werden"));

            IList result = null;
            // The parsed value is not used: the original string is placed between double quotes in
            // the WHERE clause. The join limits matches to keys whose chart-of-accounts number
            // equals eSKR of parameter record 1.
            result = User.Current.Datenbankverbindung.getSingleColumn_Raw("SELECT SteuerschluesselID FROM steuerschluessel s " +
                                                                            " JOIN fibuparameter fb ON s.SKRNummer=fb.eSKR " +
                                                                            " AND fb.FiBuParameterID=1" +
                                                                            " WHERE Nummer=\"" + SteuerSchlüsselNummer + "\"");

            // If several keys match, the first returned ID is used. An empty result falls through
            // to the exception below.
            if (result.Count > 0) return int.Parse(result[0].ToString());

            throw new ApplicationException(Sprachtools.Translate("Die angegebene Steuerschlüssel konnte nicht gefunden werden"));
        }
    }
}
