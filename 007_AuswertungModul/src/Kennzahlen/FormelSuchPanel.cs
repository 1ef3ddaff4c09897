/*
 * Computes financial key figures for each booking period in a range and shows them both in a list
 * view and in a DataSet. SucheBeginnen reads the periods between two period IDs and loads the
 * balance data for each one through Bilanzposition.BilanzLaden. It then picks a formula by the ID
 * of the Kennzahlen object. Each formula reads private properties that append a category filter
 * built by GetSuchString to the shared SQL prefix in select, and GetOperand sums fpWert1 for that
 * filter. ListFill turns each period's result and up to three operands into one list view row and
 * one DataTable row. SucheBeginnen must set select, skr and the per-period state before any
 * computed property is read.
 */
using FiBuModul;
using FiBuModul.AuswertungsAufbau.Bilanz;
using FiBuModul.Base;
using FiBuModul.FiBuEinrichtung;
using DatabaseLibrary;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Base;

namespace AuswertungModul
{
    /// <summary>
    /// Panel für das Suchen von Kennzahlen.
    /// </summary>
    public partial class FormelSuchPanel : UserControl
    {
        //Allgemeine Elemente
        private IContainer components;
        /// <summary>
        /// Set through the User setter, which also takes the database connection from it;
        /// SucheBeginnen returns at once while this is null.
        /// </summary>
        protected WindowsControlLibrary.Benutzerverwaltung.User user;
        /// <summary>Der Benutzer</summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual WindowsControlLibrary.Benutzerverwaltung.User User
        {
            set
            {
                // Stores the user and copies its connection into dbConn, so all later queries run
                // on the connection of the user last assigned.
                this.user = value;
                // A null user also clears dbConn, so no sum query can run until another user is
                // assigned.
                if (value != null)
                    this.dbConn = value.Datenbankverbindung;
                else
                    this.dbConn = null;
            }
            // The getter returns User.Current, not the value stored by the setter.
            get { return WindowsControlLibrary.Benutzerverwaltung.User.Current; }
        }
        /// <summary>Die Datenbankverbindung</summary>
        protected DB_Connection dbConn;


        #region Eigenschaften
        /// <summary/>
        public WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView KennzahlFormelListView
        {
            // The list view that ListFill fills, one row per evaluated period.
            get { return this.lvKennzahlFormelListView; }
        }
        /// <summary/>
        public DataSet DataSet
        {
            // Holds the result table only after SucheBeginnen has finished; each new search first
            // empties it and detaches the table.
            get { return this.ds; }
        }
        #endregion
        #region Variablen
        /// <summary>
        /// Replaced by every GetOperand call; holds the result of the most recent sum query.
        /// </summary>
        private DatabaseLibrary.ZephirDataTable zdt;
        private System.Data.DataSet ds;
        private System.Data.DataTable dt;
        /// <summary>
        /// The DataTable row that ListFill is filling; it is reassigned for every result.
        /// </summary>
        private System.Data.DataRow row;
        /// <summary>
        /// Items created for the current period. InitializeVariable recreates this list at the
        /// start of each period, so ListFill adds each item to the list view only once.
        /// </summary>
        private System.Collections.Generic.List<System.Windows.Forms.ListViewItem> list;
        //Kennzahlen
        private decimal eFakt, eDiff, ePlan;

        /// <summary>
        /// Inputs of the current formula, shown in the Operand columns. They are reset to zero for
        /// each period, so operands a formula does not use display as 0.00.
        /// </summary>
        private decimal operand1, operand2, operand3;
        //Abfragen
        private int exc, skr;
        /// <summary>
        /// exception collects the labels of periods whose formula threw, each on a new line;
        /// queryString holds the ad-hoc queries built inside the switch.
        /// </summary>
        private string exception, queryString;
        /// <summary>
        /// periode is the "Monat / Jahr" label of the period being evaluated. select is the SQL
        /// prefix ending in an open "AND (", which each category filter must close.
        /// </summary>
        private string periode, select;
        //Controls
        private System.Windows.Forms.ColumnHeader chNr;
        private System.Windows.Forms.ColumnHeader chMonJahr;
        private System.Windows.Forms.ColumnHeader chDatum;
        private System.Windows.Forms.ColumnHeader chBelegNr;
        private System.Windows.Forms.ColumnHeader chKtoSoll;
        private System.Windows.Forms.ColumnHeader chKtoHaben;
        private System.Windows.Forms.ColumnHeader chBetrag;
        private System.Windows.Forms.ColumnHeader chSteuer;
        private System.Windows.Forms.ColumnHeader chBuchText;
        private System.Windows.Forms.ColumnHeader chStSchl;
        private System.Windows.Forms.ColumnHeader chSitzung;
        private System.Windows.Forms.ColumnHeader chBelegNr2;
        private System.Windows.Forms.ColumnHeader chMoJa;
        private System.Windows.Forms.ColumnHeader chSoll;
        private System.Windows.Forms.GroupBox gbKennzahlen;
        private System.Windows.Forms.ColumnHeader chIst;
        private System.Windows.Forms.ColumnHeader chDifferenz;
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvKennzahlFormelListView;
        private System.Windows.Forms.ColumnHeader chBemerkung;
        /// <summary>
        /// ListFill addresses sub-items through these headers' Index, so the order in which
        /// InitializeComponent adds them to Columns decides where each value lands.
        /// </summary>
        private System.Windows.Forms.ColumnHeader chOperand1;
        private System.Windows.Forms.ColumnHeader chOperand2;
        private System.Windows.Forms.ColumnHeader chOperand3;
        #endregion
        #region IDs
        /// <summary>
        /// Sums fpWert1 over the three fixed-asset categories and flips the sign; a stored sum of
        /// -80,000 is returned as 80,000.
        /// </summary>
        private decimal Anlagevermögen
        {
            get
            {
                string Suchzeichenfolge = select + GetSuchString(new int[] { KontenKategorie.Anlagevermögen_Finanzanlagen.ID, KontenKategorie.Anlagevermögen_Sachanlagen.ID, KontenKategorie.Anlagevermögen_Sonstige.ID }, "s.kategorieID");
                return (-GetOperand(Suchzeichenfolge));
            }

        }
        /// <summary>
        /// Returns the sum for the outstanding-contributions category with its stored sign;
        /// Gesamtkapital subtracts it from Bilanzsumme.
        /// </summary>
        private decimal AusstehendeEinlagenGesamtkapital
        {
            get
            {
                string Suchzeichenfolge = select + GetSuchString(new int[] { KontenKategorie.AustehendeEinlagen.ID }, "s.kategorieID");
                return GetOperand(Suchzeichenfolge);
            }
        }
        /// <summary>
        /// Sums five depreciation and expense categories and flips the sign, so a negative stored
        /// sum is reported as a positive expense. Case 108 subtracts this value from
        /// AußerordentlicherErtrag.
        /// </summary>
        private decimal AußerordentlicherAufwand
        {
            get
            {
                string Suchzeichenfolge = select + GetSuchString
                (new int[] { KontenKategorie.Abschreibungen_Außerplanmäßige.ID, KontenKategorie.Abschreibungen_Steuerliche.ID, KontenKategorie.Aufwendungen_PeriodenfremdeAufwendung.ID, KontenKategorie.Abschreibungen_Finanzanlagen.ID, KontenKategorie.Aufwendungen_AußerordentlicheAufwendung.ID }, "s.kategorieID");
                return (-GetOperand(Suchzeichenfolge));
            }
        }
        /// <summary>
        /// Sums two income categories and keeps their stored sign.
        /// </summary>
        private decimal AußerordentlicherErtrag
        {
            get
            {
                string Suchzeichenfolge = select + GetSuchString(new int[] { KontenKategorie.Erträge_PeriodenfremdeErträge.ID, KontenKategorie.Erträge_AußerordentlicheErträge.ID }, "s.kategorieID");
                return GetOperand(Suchzeichenfolge);
            }
        }
        /// <summary>
        /// Sums the stock-change category; CashFlow and case 112 subtract it.
        /// </summary>
        private decimal Bestandskorrekturen
        {
            get
            {
                string Suchzeichenfolge = select + GetSuchString(new int[] { KontenKategorie.Erträge_Bestandsveränderungen.ID }, "s.kategorieID");
                return GetOperand(Suchzeichenfolge);
            }
        }
        /// <summary>
        /// Built from other properties, so every read runs the queries behind Bilanzsumme,
        /// AusstehendeEinlagenGesamtkapital, Finanzanlagen, SonstigeVermögensgegenstände and
        /// Wertpapiere again. With Gesamtkapital 500,000, Finanzanlagen 50,000, sonstige 20,000 and
        /// Wertpapiere 30,000 it yields 400,000.
        /// </summary>
        private decimal BetriebsbedingtesGesamtkapital
        {
            get
            {
                return (Gesamtkapital - Finanzanlagen - SonstigeVermögensgegenstände - Wertpapiere);
            }
        }
        /// <summary>
        /// Gesamtleistung minus Kosten; both read fresh sums on every access.
        /// </summary>
        private decimal Betriebsergebnis_nachKostensteuern
        {
            get
            {
                return (Gesamtleistung - Kosten);
            }
        }
        /// <summary>
        /// Uses no category list. The literal closes the parenthesis opened by select and sums
        /// every row whose balance position has eSeite 0.
        /// </summary>
        private decimal Bilanzsumme
        {
            get
            {
                string Suchzeichenfolge = select + "b.eSeite = 0)";
                return GetOperand(Suchzeichenfolge);
            }
        }
        /// <summary>
        /// Payment-related income minus payment-related expense minus stock changes; for example,
        /// 120,000 - 90,000 - 5,000 gives 25,000.
        /// </summary>
        private decimal CashFlow
        {
            get
            {
                return (ZahlungsbegleiteterErtrag - ZahlungsbegleiteterAufwand - Bestandskorrekturen);

            }
        }
        /// <summary>
        /// The sum of the capital and reserve categories minus a second sum over the deduction
        /// categories: outstanding contributions, start-up costs, goodwill and own shares. Each
        /// read runs two queries.
        /// </summary>
        private decimal Eigenkapital
        {
            get
            {
                string Suchzeichenfolge = select + GetSuchString(new int[] { KontenKategorie.Kapital_GezeichnetesKapital.ID, KontenKategorie.Kapital_GesetzlicheRücklagen.ID, KontenKategorie.Kapital_FreieRücklagen.ID, KontenKategorie.Kapital_Gewinnrücklagen.ID }, "s.kategorieID");
                string Suchzeichenfolge2 = select + GetSuchString(new int[] { KontenKategorie.AustehendeEinlagen.ID, KontenKategorie.Ingangsetzungsaufwand.ID, KontenKategorie.Anlagevermögen_GeschäftsOderFirmenwert.ID, KontenKategorie.Wertpapiere_EigeneAnteile.ID }, "s.kategorieID");
                return (GetOperand(Suchzeichenfolge) - GetOperand(Suchzeichenfolge2));
            }
        }
        /// <summary>
        /// Gesamtgewinn as a percentage of Eigenkapital, or 0 when Eigenkapital is 0. Eigenkapital
        /// is queried twice per read. For example, 15,000 / 150,000 * 100 gives 10.
        /// </summary>
        private decimal Eigenkapitalrentabilität
        {
            get
            {
                if (Eigenkapital != 0)
                {
                    return ((Gesamtgewinn) / (Eigenkapital) * 100); ;
                }
                else
                {
                    return 0;
                }
            }
        }
        /// <summary>
        /// Sums the financial-asset category with its stored sign, unlike Anlagevermögen, which
        /// negates its sum.
        /// </summary>
        private decimal Finanzanlagen
        {
            get
            {
                string Suchzeichenfolge = select + GetSuchString(new int[] { KontenKategorie.Anlagevermögen_Finanzanlagen.ID }, "s.kategorieID");
                return GetOperand(Suchzeichenfolge);
            }
        }
        /// <summary>
        /// Receivables due within one year plus Vorsteuer. Vorsteuer is nonzero only when input tax
        /// and advance payments exceed the VAT owed.
        /// </summary>
        private decimal Forderungen
        {
            get
            {
                string Suchzeichenfolge = select + GetSuchString(new int[] { KontenKategorie.Forderungen_LaufzeitBis1Jahr.ID }, "s.kategorieID");
                return GetOperand(Suchzeichenfolge) + Vorsteuer;
            }
        }
        /// <summary>
        /// Sums the interest-expense category and flips the sign, so interest costs come out
        /// positive.
        /// </summary>
        private decimal Fremdkapitalzinsen
        {
            get
            {
                string Suchzeichenfolge = select + GetSuchString(new int[] { KontenKategorie.Aufwendungen_Zinsen.ID }, "s.kategorieID");
                return -GetOperand(Suchzeichenfolge);
            }
        }
        /// <summary>
        /// Provisions and liabilities of every maturity, plus the net VAT payable from
        /// Umsatzsteuer, which is never negative.
        /// </summary>
        private decimal GesamteVerbindlichkeiten
        {
            get
            {
                string Suchzeichenfolge = select + GetSuchString(new int[] { KontenKategorie.Rückstellungen_Pensionsrückstellungen.ID, KontenKategorie.Rückstellungen_Steuerrückstellungen.ID, KontenKategorie.Rückstellungen_Sonstige.ID, KontenKategorie.Verbindlichkeiten_LaufzeitBis1Jahr.ID, KontenKategorie.Verbindlichkeiten_Laufzeit1Bis5Jahre.ID, KontenKategorie.Verbindlichkeiten_LaufzeitÜber5Jahre.ID }, "s.kategorieID");
                return GetOperand(Suchzeichenfolge) + Umsatzsteuer;
            }
        }
        /// <summary>
        /// Sums income and expense categories in one query without any sign flip, unlike Kosten or
        /// OrdentlicherAufwand, which negate their expense-only sums. The result is the sum of all
        /// these categories with their stored signs.
        /// </summary>
        private decimal Gesamtgewinn
        {
            get
            {
                string Suchzeichenfolge = select + GetSuchString(new int[] { KontenKategorie.Erträge_Umsatzerlöse.ID, KontenKategorie.Erträge_Bestandsveränderungen.ID, KontenKategorie.Erträge_AußerordentlicheErträge.ID, KontenKategorie.Erträge_PeriodenfremdeErträge.ID, KontenKategorie.Erträge_Sonstige.ID, KontenKategorie.Erträge_Wertpapiere.ID, KontenKategorie.Erträge_Zinserträge.ID, KontenKategorie.Aufwendungen_Materialaufwand.ID, KontenKategorie.Aufwendungen_Personalaufwand.ID, KontenKategorie.Abschreibungen_Sachanlagen.ID, KontenKategorie.Abschreibungen_Umlaufvermögen.ID, KontenKategorie.Aufwendungen_Sonstige.ID, KontenKategorie.Aufwendungen_PeriodenfremdeAufwendung.ID, KontenKategorie.Aufwendungen_AußerordentlicheAufwendung.ID, KontenKategorie.Aufwendungen_Zinsen.ID, KontenKategorie.Aufwendungen_betrieblicheSteuern.ID }, "s.kategorieID");
                return GetOperand(Suchzeichenfolge);
            }
        }
        /// <summary>
        /// Bilanzsumme minus outstanding contributions; every read runs both queries.
        /// </summary>
        private decimal Gesamtkapital
        {
            get
            {
                return (Bilanzsumme - AusstehendeEinlagenGesamtkapital);
            }
        }
        /// <summary>
        /// (Gesamtgewinn + Fremdkapitalzinsen) / Gesamtkapital * 100, or 0 when Gesamtkapital is 0.
        /// Case 206 divides Eigenkapitalrentabilität by this value.
        /// </summary>
        private decimal Gesamtkapitalrentabilität
        {
            get
            {
                if (Gesamtkapital != 0)
                {
                    return ((Gesamtgewinn + Fremdkapitalzinsen) / (Gesamtkapital) * 100);
                }
                else
                {
                    return 0;
                }
            }
        }
        /// <summary>
        /// Revenue, stock changes and other income, with their stored sign kept.
        /// </summary>
        private decimal Gesamtleistung
        {
            get
            {
                string Suchzeichenfolge = select + GetSuchString(new int[] { KontenKategorie.Erträge_Umsatzerlöse.ID, KontenKategorie.Erträge_Bestandsveränderungen.ID, KontenKategorie.Erträge_Sonstige.ID }, "s.kategorieID");
                return GetOperand(Suchzeichenfolge);
            }
        }
        /// <summary>
        /// Six expense categories, including interest and operating taxes, with the sign flipped so
        /// that costs come out positive.
        /// </summary>
        private decimal Kosten
        {
            get
            {
                string Suchzeichenfolge = select + GetSuchString(new int[] { KontenKategorie.Aufwendungen_Materialaufwand.ID, KontenKategorie.Aufwendungen_Personalaufwand.ID, KontenKategorie.Abschreibungen_Sachanlagen.ID, KontenKategorie.Aufwendungen_Sonstige.ID, KontenKategorie.Aufwendungen_Zinsen.ID, KontenKategorie.Aufwendungen_betrieblicheSteuern.ID }, "s.kategorieID");
                return -GetOperand(Suchzeichenfolge);
            }
        }
        /// <summary>
        /// Liabilities due within one year plus tax and other provisions, plus the net VAT payable.
        /// Cases 302 and 305 to 308 read it as an amount, a subtrahend or a divisor.
        /// </summary>
        private decimal KurzfristigeVerbindlichkeiten
        {
            get
            {
                string Suchzeichenfolge = select + GetSuchString(new int[] { KontenKategorie.Verbindlichkeiten_LaufzeitBis1Jahr.ID, KontenKategorie.Rückstellungen_Steuerrückstellungen.ID, KontenKategorie.Rückstellungen_Sonstige.ID }, "s.kategorieID");
                return GetOperand(Suchzeichenfolge) + Umsatzsteuer;
            }
        }
        /// <summary>
        /// Liabilities due after five years plus pension provisions, with the stored sign kept.
        /// </summary>
        private decimal LangfristigesKapital
        {
            get
            {
                string Suchzeichenfolge = select + GetSuchString(new int[] { KontenKategorie.Verbindlichkeiten_LaufzeitÜber5Jahre.ID, KontenKategorie.Rückstellungen_Pensionsrückstellungen.ID }, "s.kategorieID");
                return GetOperand(Suchzeichenfolge);
            }
        }
        /// <summary>
        /// Other securities plus financial accounts; cases 301, 306 and 307 use it.
        /// </summary>
        private decimal LiquideMittel
        {
            get
            {
                string Suchzeichenfolge = select + GetSuchString(new int[] { KontenKategorie.Wertpapiere_Sonstige.ID, KontenKategorie.Finanzkonten.ID }, "s.kategorieID");
                return GetOperand(Suchzeichenfolge);
            }
        }
        /// <summary>
        /// Liabilities due in one to five years; case 308 adds it to the short-term liabilities to
        /// form its divisor.
        /// </summary>
        private decimal MittelfristigeVerbindlichkeiten
        {
            get
            {
                string Suchzeichenfolge = select + GetSuchString(new int[] { KontenKategorie.Verbindlichkeiten_Laufzeit1Bis5Jahre.ID }, "s.kategorieID");
                return GetOperand(Suchzeichenfolge);
            }
        }
        /// <summary>
        /// The same categories as Kosten except operating taxes, with the sign flipped; Steuern
        /// covers that category separately.
        /// </summary>
        private decimal OrdentlicherAufwand
        {
            get
            {
                string Suchzeichenfolge = select + GetSuchString(new int[] { KontenKategorie.Aufwendungen_Materialaufwand.ID, KontenKategorie.Aufwendungen_Personalaufwand.ID, KontenKategorie.Abschreibungen_Sachanlagen.ID, KontenKategorie.Aufwendungen_Sonstige.ID, KontenKategorie.Aufwendungen_Zinsen.ID }, "s.kategorieID");
                return (-GetOperand(Suchzeichenfolge));
            }
        }
        /// <summary>
        /// Three independent property reads, each of which runs its own query.
        /// </summary>
        private decimal OrdentlichesErgebnis_nachSteuern
        {
            get
            {
                return (OrdentlicherErtrag - OrdentlicherAufwand - Steuern);
            }
        }
        /// <summary>
        /// Used by case 201; case 101 computes the same difference inline so that both operands can
        /// be shown.
        /// </summary>
        private decimal OrdentlichesErgebnis_vorSteuern
        {
            get
            {
                return (OrdentlicherErtrag - OrdentlicherAufwand);
            }
        }
        /// <summary>
        /// Six ordinary income categories, including own work capitalised, with the stored sign
        /// kept.
        /// </summary>
        private decimal OrdentlicherErtrag
        {
            get
            {
                string Suchzeichenfolge = select + GetSuchString(new int[] { KontenKategorie.Erträge_Umsatzerlöse.ID, KontenKategorie.Erträge_Bestandsveränderungen.ID, KontenKategorie.Erträge_Eigenleistungen.ID, KontenKategorie.Erträge_Sonstige.ID, KontenKategorie.Erträge_Wertpapiere.ID, KontenKategorie.Erträge_Zinserträge.ID }, "s.kategorieID");
                return GetOperand(Suchzeichenfolge);
            }
        }
        /// <summary>
        /// Sums the other-receivables category; case 203 and BetriebsbedingtesGesamtkapital
        /// subtract it.
        /// </summary>
        private decimal SonstigeVermögensgegenstände
        {
            get
            {
                string Suchzeichenfolge = select + GetSuchString(new int[] { KontenKategorie.Forderungen_Sonstige.ID }, "s.kategorieID");
                return GetOperand(Suchzeichenfolge);
            }
        }
        /// <summary>
        /// Sums the operating-tax expense category with the sign flipped.
        /// </summary>
        private decimal Steuern
        {
            get
            {
                string Suchzeichenfolge = select + GetSuchString(new int[] { KontenKategorie.Aufwendungen_betrieblicheSteuern.ID }, "s.kategorieID");
                return -GetOperand(Suchzeichenfolge);
            }
        }

        /// <summary>
        /// Inventories, receivables of every maturity, prepaid discount and financial accounts,
        /// with the sign flipped. Unlike Forderungen, it adds no Vorsteuer.
        /// </summary>
        private decimal Umlaufvermögen
        {
            get
            {
                string Suchzeichenfolge = select + GetSuchString(new int[] { KontenKategorie.Vorräte.ID, KontenKategorie.Forderungen_LaufzeitBis1Jahr.ID, KontenKategorie.Forderungen_Laufzeit1Bis5Jahre.ID, KontenKategorie.Forderungen_LaufzeitÜber5Jahre.ID, KontenKategorie.Forderungen_Sonstige.ID, KontenKategorie.ARAP_Disagio.ID, KontenKategorie.Finanzkonten.ID }, "s.kategorieID");
                return (-GetOperand(Suchzeichenfolge));
            }

        }
        /// <summary>
        /// Sums the revenue category alone; cases 204 and 205 use it as numerator or divisor.
        /// </summary>
        private decimal Umsatz
        {
            get
            {
                string Suchzeichenfolge = select + GetSuchString(new int[] { KontenKategorie.Erträge_Umsatzerlöse.ID }, "s.kategorieID");
                return GetOperand(Suchzeichenfolge);
            }
        }
        /// <summary>
        /// Net VAT payable: VAT minus input tax minus advance payments, clamped at zero. With 1,000
        /// VAT, 300 input tax and 200 advance payments it returns 500. Vorsteuer returns 0 for the
        /// same data, so at most one of the two properties is positive.
        /// </summary>
        private decimal Umsatzsteuer
        {
            get
            {
                string Suchzeichenfolge = select + GetSuchString(new int[] { KontenKategorie.Umsatzsteuer.ID }, "s.kategorieID");
                string Suchzeichenfolge2 = select + GetSuchString(new int[] { KontenKategorie.Vorsteuer.ID }, "s.kategorieID");
                string Suchzeichenfolge3 = select + GetSuchString(new int[] { KontenKategorie.Umsatzsteuervorauszahlung.ID }, "s.kategorieID");
                decimal Umsatzsteuer = GetOperand(Suchzeichenfolge) - GetOperand(Suchzeichenfolge2) - GetOperand(Suchzeichenfolge3);
                if (Umsatzsteuer > 0)
                    return Umsatzsteuer;
                else
                    return 0;
            }
        }
        /// <summary>
        /// The mirror of Umsatzsteuer: input tax plus advance payments minus VAT, clamped at zero.
        /// With 400 VAT, 700 input tax and 100 advance payments it returns 400.
        /// </summary>
        private decimal Vorsteuer
        {
            get
            {
                string Suchzeichenfolge = select + GetSuchString(new int[] { KontenKategorie.Umsatzsteuer.ID }, "s.kategorieID");
                string Suchzeichenfolge2 = select + GetSuchString(new int[] { KontenKategorie.Vorsteuer.ID }, "s.kategorieID");
                string Suchzeichenfolge3 = select + GetSuchString(new int[] { KontenKategorie.Umsatzsteuervorauszahlung.ID }, "s.kategorieID");
                decimal Vorsteuer = GetOperand(Suchzeichenfolge2) + GetOperand(Suchzeichenfolge3) - GetOperand(Suchzeichenfolge);
                if (Vorsteuer > 0)
                    return Vorsteuer;
                else
                    return 0;
            }
        }
        /// <summary>
        /// Sums the three securities categories, own shares included; the deduction in Eigenkapital
        /// also covers own shares.
        /// </summary>
        private decimal Wertpapiere
        {
            get
            {
                string Suchzeichenfolge = select + GetSuchString(new int[] { KontenKategorie.Wertpapiere_Anteile.ID, KontenKategorie.Wertpapiere_EigeneAnteile.ID, KontenKategorie.Wertpapiere_Sonstige.ID }, "s.kategorieID");
                return GetOperand(Suchzeichenfolge);
            }
        }
        /// <summary>
        /// Expenses that involve payments. Loss absorption is included and depreciation is
        /// excluded, and the sign is flipped so the value comes out positive.
        /// </summary>
        private decimal ZahlungsbegleiteterAufwand
        {
            get
            {
                string Suchzeichenfolge = select + GetSuchString(new int[] { KontenKategorie.Aufwendungen_Materialaufwand.ID, KontenKategorie.Aufwendungen_Personalaufwand.ID, KontenKategorie.Aufwendungen_Sonstige.ID, KontenKategorie.Aufwendungen_Verlustübernahme.ID, KontenKategorie.Aufwendungen_Zinsen.ID, KontenKategorie.Aufwendungen_betrieblicheSteuern.ID }, "s.kategorieID");
                return (-GetOperand(Suchzeichenfolge));
            }
        }
        /// <summary>
        /// Income that involves payments, with the stored sign kept; CashFlow and cases 111 and 112
        /// subtract the matching expense from it.
        /// </summary>
        private decimal ZahlungsbegleiteterErtrag
        {
            get
            {
                string Suchzeichenfolge = select + GetSuchString(new int[] { KontenKategorie.Erträge_Umsatzerlöse.ID, KontenKategorie.Erträge_Sonstige.ID, KontenKategorie.Erträge_PeriodenfremdeErträge.ID, KontenKategorie.Erträge_Wertpapiere.ID, KontenKategorie.Erträge_Zinserträge.ID, KontenKategorie.Erträge_AußerordentlicheErträge.ID }, "s.kategorieID");
                return GetOperand(Suchzeichenfolge);
            }
        }
        #endregion
        /// <summary>
        /// Builds a plain "Field = Val" comparison, with Val inserted as text into the SQL.
        /// </summary>
        private string GetCompString(string Field, string Val, bool Exakt) { return Field + " = " + Val; }
        /// <summary>
        /// Runs the query and returns the fakt column of the first row. A null fakt, as SQL SUM
        /// gives when no row matches, yields 0, and so does an empty result. The plan column is not
        /// read.
        /// </summary>
        private decimal GetOperand(string Query)
        {
            // A new table is created on every call, so each property read costs one database round
            // trip.
            zdt = new ZephirDataTable(dbConn, Query);

            if (zdt.RowCount > 0 && zdt.GetString("fakt") != null)
            {
                return zdt.GetDecimal("fakt");
            }
            return 0;
        }
        /// <summary>
        /// A filter with the IDs joined by OR and no inner parentheses; this is the form every
        /// property uses.
        /// </summary>
        private string GetSuchString(int[] Suchfelder, string Suchzeichenfolge)
        {
            return GetSuchString(Suchfelder, Suchzeichenfolge, false);
        }
        /// <summary>
        /// Returns the closing part of the WHERE clause that select opens. With {3, 7},
        /// "s.kategorieID" and Undverknüpfung false, the result is " s.kategorieID = 3 or
        /// s.kategorieID = 7 )". With true it is "(s.kategorieID = 3 or s.kategorieID = 7))".
        /// </summary>
        private string GetSuchString(int[] Suchfelder, string Suchwort, bool Undverknüpfung)
        {
            string Ausgabe = "";
            if (Undverknüpfung) Ausgabe = Ausgabe + "(";
            else Ausgabe = Ausgabe + " ";
            foreach (int Nummer in Suchfelder)
            {
                Ausgabe = Ausgabe + GetCompString(Suchwort, Nummer.ToString(), false);
                // The separator test compares values, not positions, so the IDs are expected to be
                // distinct: an earlier element equal to the last one gets no " or " after it.
                if (Nummer != Suchfelder[Suchfelder.Length - 1])
                {
                    Ausgabe = Ausgabe + " or ";
                }
            }
            if (Undverknüpfung) Ausgabe = Ausgabe + ")";
            else Ausgabe = Ausgabe + " ";
            // Closes the parenthesis left open by the "AND (" at the end of select; this happens
            // in both modes.
            Ausgabe = Ausgabe + ")";
            return Ausgabe;
        }
        /// <summary>
        /// Called at the start of each period so that values from the previous period never carry
        /// over into the next row. ePlan is assigned only here, so it stays 0 and eDiff = eFakt -
        /// ePlan always equals eFakt.
        /// </summary>
        private void InitializeVariable()
        {
            // A fresh list replaces the previous period's items, which are already in the list
            // view.
            this.list = new List<ListViewItem>(1000);
            this.eFakt = 0;
            this.eDiff = 0;
            this.ePlan = 0;
            this.operand1 = 0;
            this.operand2 = 0;
            this.operand3 = 0;
        }
        /// <summary>
        /// Appends one result to both outputs. The list view row gets the period, the value, three
        /// operands and the remark, with numbers formatted to two decimals. The DataTable row gets
        /// Periode, Soll and Ist, so dt must already have these three columns.
        /// </summary>
        private void ListFill(decimal EPlan, decimal EFakt, decimal EDiff, string Periode, decimal Operand1, decimal Operand2, decimal Operand3, string Bemerkung)
        {
            // NewRow gives a row with dt's schema; it becomes part of the table only at the
            // Rows.Add below.
            this.row = dt.NewRow();
            // The item is created with one empty string per column, so every SubItems index used
            // below exists whatever the column count.
            ListViewItem Item = new ListViewItem(new string[this.lvKennzahlFormelListView.Columns.Count]);

            // Create a new ListViewItem for each row.
            Item.SubItems[chMoJa.Index].Text = this.periode;
            // Index is the position in Columns set by InitializeComponent, not the display order,
            // so user column reordering does not misplace values. "n2" formats with the current
            // culture, for example 1234.5 as 1,234.50 under en-US.
            Item.SubItems[chIst.Index].Text = EFakt.ToString("n2");
            Item.SubItems[chOperand1.Index].Text = Operand1.ToString("n2");
            Item.SubItems[chOperand2.Index].Text = Operand2.ToString("n2");
            Item.SubItems[chOperand3.Index].Text = Operand3.ToString("n2");
            Item.SubItems[chBemerkung.Index].Text = Bemerkung;

            //--- Insert data into DataTable ---
            this.row["Periode"] = Periode;
            // Soll receives ePlan, which is 0 for every row that SucheBeginnen produces.
            this.row["Soll"] = EPlan;
            this.row["Ist"] = EFakt;

            //--- Insert data in ListView and DataTable ---
            list.Add(Item);
            // The DataTable gets the raw decimals, without the text formatting used in the list
            // view.
            this.dt.Rows.Add(this.row);
            // Add the ListViewItem to the ListView.
            this.lvKennzahlFormelListView.BeginUpdate();
            // list holds only the current period's items because InitializeVariable recreates it.
            // A ListViewItem that is already in a list view cannot be added again, so the list
            // must be reset before the next period's ListFill.
            foreach (ListViewItem liv in list)
            {
                this.lvKennzahlFormelListView.Items.Add(liv);
            }
            // BeginUpdate and EndUpdate keep the view from redrawing for each added item.
            this.lvKennzahlFormelListView.EndUpdate();
        }

        /// <summary/>
        public void SucheBeginnen(Kennzahlen Kennzahlen, int PeriodeVon, int PeriodeBis, GeschaeftsJahr Jahr)
        {
            // Without a user or a key figure, the method returns before clearing anything, so the
            // previous results stay visible.
            if (this.user == null || Kennzahlen == null) return;
            // The list view and the table rows are cleared so that each search shows only the
            // requested range.
            this.lvKennzahlFormelListView.Items.Clear();
            this.dt.Rows.Clear();
            // The table is detached here because it is added back at the end, and
            // DataTableCollection.Add throws for a table that already belongs to a DataSet; this
            // allows repeated searches on the same panel.
            this.ds.Tables.Clear();
            this.exc = 0;
            this.exception = "";
            // Jahr must not be null. Its first period is the lower bound passed to BilanzLaden for
            // every period in the range.
            int erstePeriodeID = Jahr.ErstePeriodeID;
            // The chart-of-accounts ID from the accounting parameters restricts every sum to
            // accounts with that SKRNummer.
            skr = FiBuModul.FiBuEinrichtung.FiBuParameter.GetFibuParameter().SKR.ID;
            // Sums fpWert1 as fakt and fpWert2 as plan over kontenauswertung, joined to
            // bilanzaufbau by position and to sachkonto by account. The trailing "AND (" must be
            // closed by each filter appended to it.
            this.select = "SELECT SUM(k.fpWert1) as fakt, SUM(k.fpWert2) AS plan FROM kontenauswertung k LEFT JOIN bilanzaufbau b ON b.Bilanzpositionid = k.positionid LEFT JOIN sachkonto s ON s.SachkontoID=k.SachkontoID WHERE s.SKRNummer = " + skr + " AND (";
            // The evaluation area of the current user's setup is passed to BilanzLaden for each
            // period.
            AuswertungsBereich ab = AuswertungEinrichtung.GetEinrichtung(WindowsControlLibrary.Benutzerverwaltung.User.Current).AuswertungsBereich;
            // Both period bounds are inclusive. Rows arrive in the order the database returns
            // them, since the query has no ORDER BY.
            using (IDataReaderEx reader = dbConn.getResultReaderEx("select periodeid, monat, jahr from buchungsperiode where periodeid >= " + PeriodeVon + " and periodeid<= " + PeriodeBis, new Parameter[0]))
            {
                while (reader.Read())
                {
                    // Resets operands, results and the item list before the period is evaluated.
                    this.InitializeVariable();
                    // The label is the month and year joined by " / "; both ListFill outputs use
                    // it.
                    this.periode = reader.GetString("monat") + " / " + reader.GetString("jahr");
                    // Called with the year's first period and the current one before any property
                    // read, so every sum in this iteration is taken after the load for that
                    // period.
                    Bilanzposition.BilanzLaden(erstePeriodeID, reader.GetInt32("periodeid"), ab);
                    // Only the formula evaluation is guarded; a failure in BilanzLaden or the
                    // reader ends the whole search.
                    try
                    {
                        // An ID without a matching case adds no row for that period.
                        switch (Kennzahlen.ID)
                        {
                            // Ordinary income minus ordinary expense; the same difference goes in
                            // as both value and difference.
                            case 101:

                                this.operand1 = this.OrdentlicherErtrag;
                                this.operand2 = this.OrdentlicherAufwand;
                                this.ListFill(this.ePlan,
                                               this.operand1 - this.operand2,
                                               this.operand1 - this.operand2,
                                               this.periode, this.operand1,
                                               this.operand2, 0, ""); break;
                            // Like 101, but taxes are also subtracted, and they are shown as the
                            // third operand.
                            case 102:
                                this.operand1 = this.OrdentlicherErtrag;
                                this.operand2 = this.OrdentlicherAufwand;
                                this.operand3 = this.Steuern;
                                this.ListFill(this.ePlan,
                                             this.operand1 - this.operand2 - this.operand3,
                                             this.operand1 - this.operand2 - this.operand3,
                                             this.periode, this.operand1,
                                             this.operand2, this.operand3, ""); break;
                            // The total profit as a single amount; eDiff equals eFakt because
                            // ePlan is 0.
                            case 103:
                                this.operand1 = this.Gesamtgewinn;
                                this.eFakt = this.operand1;
                                this.eDiff = this.eFakt - this.ePlan;
                                this.ListFill(this.ePlan, this.eFakt, this.eDiff, this.periode, this.operand1, 0, 0, "");
                                break;
                            // Profit as a percentage of equity, or 0 when equity is 0; for
                            // example, 20,000 / 100,000 * 100 gives 20.
                            case 104:
                                this.operand1 = this.Gesamtgewinn;
                                this.operand2 = this.Eigenkapital;

                                this.ListFill(this.ePlan,
                                              (this.operand2 != 0) ? this.operand1 / this.operand2 * 100 : 0,
                                              (this.operand2 != 0) ? this.operand1 / this.operand2 * 100 : 0,
                                              this.periode, this.operand1, this.operand2, 0, ""); break;
                            // Profit plus interest on borrowed capital, shown as an amount rather
                            // than as a ratio.
                            case 105:
                                this.operand1 = this.Gesamtgewinn;
                                this.operand2 = this.Fremdkapitalzinsen;
                                this.ListFill(this.ePlan,
                                              this.operand1 + this.operand2,
                                              this.operand1 + this.operand2,
                                              this.periode, this.operand1, this.operand2, 0, ""); break;
                            // Total capital computed inline so that both the balance sum and the
                            // outstanding contributions appear as operands.
                            case 106:
                                this.operand1 = this.Bilanzsumme;
                                this.operand2 = this.AusstehendeEinlagenGesamtkapital;
                                this.eFakt = this.operand1 - this.operand2;
                                this.eDiff = this.eFakt - this.ePlan;
                                this.ListFill(this.ePlan, this.eFakt, this.eDiff, this.periode, this.operand1, this.operand2, 0, "");
                                break;
                            // (Profit + interest) / total capital * 100, or 0 when total capital
                            // is 0; for example, (20,000 + 5,000) / 500,000 * 100 gives 5.
                            case 107:
                                this.operand1 = this.Gesamtgewinn;
                                this.operand2 = this.Fremdkapitalzinsen;
                                this.operand3 = this.Gesamtkapital;

                                this.ListFill(this.ePlan,
                                             (this.operand3 != 0) ? (this.operand1 + this.operand2) / this.operand3 * 100 : 0,
                                              (this.operand3 != 0) ? (this.operand1 + this.operand2) / this.operand3 * 100 : 0,
                                              this.periode, this.operand1, this.operand2, this.operand3, ""); break;
                            // Extraordinary income minus extraordinary expense.
                            case 108:
                                this.operand1 = this.AußerordentlicherErtrag;
                                this.operand2 = this.AußerordentlicherAufwand;
                                this.eFakt = this.operand1 - this.operand2;
                                this.eDiff = this.eFakt - this.ePlan;
                                this.ListFill(this.ePlan, this.eFakt, this.eDiff, this.periode, this.operand1, this.operand2, 0, ""); break;
                            // Other, securities and interest income minus loss absorption, both
                            // read by ad-hoc queries; the loss sum is negated so it comes out
                            // positive.
                            case 109:
                                this.queryString = this.select + GetSuchString(new int[] { KontenKategorie.Erträge_Sonstige.ID, KontenKategorie.Erträge_Wertpapiere.ID, KontenKategorie.Erträge_Zinserträge.ID }, "s.kategorieID");
                                this.operand1 = this.GetOperand(this.queryString);
                                this.queryString = this.select + GetSuchString(new int[] { KontenKategorie.Aufwendungen_Verlustübernahme.ID }, "s.kategorieID");
                                this.operand2 = -this.GetOperand(this.queryString);
                                this.eFakt = this.operand1 - this.operand2;
                                this.eDiff = this.eFakt - this.ePlan;
                                this.ListFill(this.ePlan, this.eFakt, this.eDiff, this.periode, this.operand1, this.operand2, 0, ""); break;
                            // Gesamtleistung minus Kosten, the same difference as
                            // Betriebsergebnis_nachKostensteuern, with both parts shown.
                            case 110:
                                this.operand1 = this.Gesamtleistung;
                                this.operand2 = this.Kosten;
                                this.ListFill(this.ePlan,
                                              this.operand1 - this.operand2,
                                              this.operand1 - this.operand2,
                                              this.periode, this.operand1, this.operand2, 0, ""); break;
                            // Payment-related income minus payment-related expense, without the
                            // stock-change correction that case 112 adds.
                            case 111:
                                this.operand1 = this.ZahlungsbegleiteterErtrag;
                                this.operand2 = this.ZahlungsbegleiteterAufwand;
                                this.ListFill(this.ePlan,
                                              this.operand1 - this.operand2,
                                              this.operand1 - this.operand2,
                                              this.periode, this.operand1, this.operand2, 0, ""); break;
                            // The same result as the CashFlow property, but with its three parts
                            // shown as operands.
                            case 112:
                                this.operand1 = this.ZahlungsbegleiteterErtrag;
                                this.operand2 = this.ZahlungsbegleiteterAufwand;
                                this.operand3 = this.Bestandskorrekturen;
                                this.ListFill(this.ePlan,
                                             this.operand1 - this.operand2 - this.operand3,
                                             this.operand1 - this.operand2 - this.operand3,
                                             this.periode, this.operand1, this.operand2, this.operand3, ""); break;
                            // Ad-hoc income and expense sets; the expense set leaves out
                            // depreciation, interest and taxes.
                            case 113:
                                this.queryString = this.select + GetSuchString(new int[] { KontenKategorie.Erträge_Umsatzerlöse.ID, KontenKategorie.Erträge_Bestandsveränderungen.ID, KontenKategorie.Erträge_Wertpapiere.ID, KontenKategorie.Erträge_Sonstige.ID }, "s.kategorieID");
                                this.operand1 = this.GetOperand(this.queryString);
                                this.queryString = this.select + GetSuchString(new int[] { KontenKategorie.Aufwendungen_Materialaufwand.ID, KontenKategorie.Aufwendungen_Personalaufwand.ID, KontenKategorie.Aufwendungen_Sonstige.ID }, "s.kategorieID");
                                this.operand2 = -this.GetOperand(this.queryString);
                                this.ListFill(this.ePlan,
                                               this.operand1 - this.operand2,
                                               this.operand1 - this.operand2,
                                               this.periode, this.operand1, this.operand2, 0, ""); break;
                            // Gesamtleistung minus an ad-hoc expense set of material, depreciation
                            // of all kinds and other expenses.
                            case 114:
                                this.operand1 = this.Gesamtleistung;
                                this.queryString = this.select + GetSuchString(new int[] { KontenKategorie.Aufwendungen_Materialaufwand.ID, KontenKategorie.Abschreibungen_Sachanlagen.ID, KontenKategorie.Abschreibungen_Umlaufvermögen.ID, KontenKategorie.Abschreibungen_Finanzanlagen.ID, KontenKategorie.Aufwendungen_Sonstige.ID }, "s.kategorieID");
                                this.operand2 = -this.GetOperand(this.queryString);
                                this.ListFill(this.ePlan,
                                             this.operand1 - this.operand2,
                                             this.operand1 - this.operand2,
                                             this.periode, this.operand1, this.operand2, 0, ""); break;
                            // Ordinary result before tax as a percentage of total capital. eDiff
                            // is set to 0 together with eFakt when the divisor is 0.
                            case 201:
                                this.operand1 = this.OrdentlichesErgebnis_vorSteuern;
                                this.operand2 = this.Gesamtkapital;
                                this.eFakt = (this.operand2 != 0) ? this.operand1 / this.operand2 * 100 : 0;
                                this.eDiff = (this.operand2 != 0) ? this.eFakt - this.ePlan : 0;
                                this.ListFill(this.ePlan, this.eFakt, this.eDiff, this.periode, this.operand1, this.operand2, 0, "");

                                break;
                            // Like 201, but with the after-tax result.
                            case 202:
                                this.operand1 = this.OrdentlichesErgebnis_nachSteuern;
                                this.operand2 = this.Gesamtkapital;
                                this.eFakt = (this.operand2 != 0) ? this.operand1 / this.operand2 * 100 : 0;
                                this.eDiff = (this.operand2 != 0) ? this.eFakt - this.ePlan : 0;
                                this.ListFill(this.ePlan, this.eFakt, this.eDiff, this.periode, this.operand1, this.operand2, 0, "");

                                break;
                            // The same value as BetriebsbedingtesGesamtkapital, computed inline so
                            // that its parts appear as operands. Other receivables and securities
                            // are combined into the third operand.
                            case 203:
                                this.operand1 = this.Gesamtkapital;
                                this.operand2 = this.Finanzanlagen;
                                this.operand3 = this.SonstigeVermögensgegenstände + this.Wertpapiere;
                                this.eFakt = this.operand1 - this.operand2 - this.operand3;
                                this.eDiff = this.eFakt - this.ePlan;
                                this.ListFill(this.ePlan, this.eFakt, this.eDiff, this.periode, this.operand1, this.operand2, this.operand3, "");

                                break;
                            // Revenue as a percentage of the operational total capital, or 0 when
                            // that capital is 0.
                            case 204:
                                this.operand1 = this.Umsatz;
                                this.operand2 = this.BetriebsbedingtesGesamtkapital;
                                this.eFakt = (this.operand2 != 0) ? this.operand1 / this.operand2 * 100 : 0;
                                this.eDiff = (this.operand2 != 0) ? this.eFakt - this.ePlan : 0;
                                this.ListFill(this.ePlan, this.eFakt, this.eDiff, this.periode, this.operand1, this.operand2, 0, "");


                                break;
                            // Operating result as a percentage of revenue; for example, 30,000 /
                            // 600,000 * 100 gives 5.
                            case 205:
                                this.operand1 = this.Betriebsergebnis_nachKostensteuern;
                                this.operand2 = this.Umsatz;
                                this.eFakt = (this.operand2 != 0) ? this.operand1 / this.operand2 * 100 : 0;
                                this.eDiff = (this.operand2 != 0) ? this.eFakt - this.ePlan : 0;
                                this.ListFill(this.ePlan, this.eFakt, this.eDiff, this.periode, this.operand1, this.operand2, 0, "");

                                break;
                            // The ratio of two percentages, not multiplied by 100, with each
                            // percentage already 0 for a zero divisor. For example, 10 / 4 gives
                            // 2.5.
                            case 206:
                                this.operand1 = this.Eigenkapitalrentabilität;
                                this.operand2 = this.Gesamtkapitalrentabilität;

                                this.ListFill(this.ePlan,
                                              (this.operand2 != 0L) ? this.operand1 / this.operand2 : 0,
                                              (this.operand2 != 0L) ? this.operand1 / this.operand2 : 0,
                                               this.periode, this.operand1, this.operand2, 0, ""); break;
                            // 301, 302, 303 and 309 show a single amount, with that amount also as
                            // operand 1.
                            case 301:
                                this.operand1 = this.LiquideMittel;
                                this.eFakt = this.operand1;
                                this.eDiff = this.eFakt - this.ePlan;
                                this.ListFill(this.ePlan, this.eFakt, this.eDiff, this.periode, this.operand1, 0, 0, ""); break;
                            case 302:
                                this.operand1 = this.KurzfristigeVerbindlichkeiten;
                                this.eFakt = this.operand1;
                                this.eDiff = this.eFakt - this.ePlan;
                                this.ListFill(this.ePlan, this.eFakt, this.eDiff, this.periode, this.operand1, 0, 0, ""); break;
                            case 303:
                                this.operand1 = this.GesamteVerbindlichkeiten;
                                this.eFakt = this.operand1;
                                this.eDiff = this.eFakt - this.ePlan;
                                this.ListFill(this.ePlan, this.eFakt, this.eDiff, this.periode, this.operand1, 0, 0, ""); break;
                            // Total liabilities divided by CashFlow, without the factor 100;
                            // 200,000 and 50,000 give 4.
                            case 304:
                                this.operand1 = this.GesamteVerbindlichkeiten;
                                this.operand2 = this.CashFlow ;

                                this.ListFill(this.ePlan,
                                              (this.operand2 != 0) ? this.operand1 / this.operand2 : 0,
                                              (this.operand2 != 0) ? this.operand1 / this.operand2 : 0,
                                               this.periode, this.operand1, this.operand2, 0, ""); break;
                            // The value is short-term liabilities minus current assets. The
                            // Operand 1 column receives the liabilities and Operand 2 the assets,
                            // the reverse of the order in which they are read.
                            case 305:
                                this.operand1 = this.Umlaufvermögen;
                                this.operand2 = this.KurzfristigeVerbindlichkeiten;
                                this.eFakt = this.operand2 - this.operand1;
                                this.eDiff = this.eFakt - this.ePlan;
                                this.ListFill(this.ePlan, this.eFakt, this.eDiff, this.periode, this.operand2, this.operand1, 0, ""); break;
                            // Liquid funds as a percentage of short-term liabilities.
                            case 306:
                                this.operand1 = this.LiquideMittel;
                                this.operand2 = this.KurzfristigeVerbindlichkeiten;

                                this.ListFill(this.ePlan,
                                             (this.operand2 != 0) ? this.operand1 / this.operand2 * 100 : 0,
                                             (this.operand2 != 0) ? this.operand1 / this.operand2 * 100 : 0,
                                              this.periode, this.operand1, this.operand2, 0, ""); break;
                            // Forderungen already contains any positive Vorsteuer, so operand 1
                            // includes input-tax credit.
                            case 307:
                                this.operand1 = this.LiquideMittel + this.Forderungen;
                                this.operand2 = this.KurzfristigeVerbindlichkeiten;

                                this.ListFill(this.ePlan,
                                              (this.operand2 != 0) ? this.operand1 / this.operand2 * 100 : 0,
                                              (this.operand2 != 0) ? this.operand1 / this.operand2 * 100 : 0,
                                               this.periode, this.operand1, this.operand2, 0, ""); break;
                            // The divisor is the sum of short-term and medium-term liabilities,
                            // and only that sum is checked for zero.
                            case 308:
                                this.operand1 = this.Umlaufvermögen;
                                this.operand2 = this.KurzfristigeVerbindlichkeiten;
                                this.operand3 = this.MittelfristigeVerbindlichkeiten;

                                this.ListFill(this.ePlan,
                                             (this.operand2 + this.operand3 != 0) ? this.operand1 / (this.operand2 + this.operand3) * 100 : 0,
                                             (this.operand2 + this.operand3 != 0) ? this.operand1 / (this.operand2 + this.operand3) * 100 : 0,
                                             this.periode, this.operand1, this.operand2, this.operand3, ""); break;
                            // Long-term capital as a single amount.
                            case 309:
                                this.operand1 = this.LangfristigesKapital;
                                this.eFakt = this.operand1;
                                this.eDiff = this.eFakt - this.ePlan;
                                this.ListFill(this.ePlan, this.eFakt, this.eDiff, this.periode, this.operand1, 0, 0, ""); break;
                            case 310:
                                this.queryString = " select sum(fpWert1) as fakt, sum(fpWert2) as plan from kontenauswertung where positionID = 2111 " +
                                      " or positionID = 2121 " +
                                      " or positionID = 2131 " +
                                      " or positionID = 2132" +
                                      " or positionID = 2133" +
                                      " or positionID = 2134" +
                                      " or positionID = 2312 " +
                                      " or positionID = 2313" +
                                      " or positionID = 2321" +
                                      " or positionID = 2331 " +
                                      " or positionID = 2341 " +
                                      " or positionID = 2351 " +
                                      " or positionID = 2361 " +
                                      " or positionID = 2371" +
                                      " or positionID = 2382 " +
                                      " or positionID = 2383" +
                                      " or positionID = 2384";
                                // (Eigenkapital + LangfristigesKapital) / Anlagevermögen * 100, or
                                // 0 when Anlagevermögen is 0; for example, (300,000 + 100,000) /
                                // 500,000 * 100 gives 80.
                                this.operand1 = this.Eigenkapital;
                                this.operand2 = this.LangfristigesKapital;
                                this.operand3 = this.Anlagevermögen;

                                this.ListFill(this.ePlan,
                                              (this.operand3 != 0) ? (this.operand1 + this.operand2) / this.operand3 * 100 : 0,
                                              (this.operand3 != 0) ? (this.operand1 + this.operand2) / this.operand3 * 100 : 0,
                                              this.periode, this.operand1, this.operand2, this.operand3, ""); break;
                            // Equity as a percentage of total capital.
                            case 311:
                                this.operand1 = this.Eigenkapital;
                                this.operand2 = this.Gesamtkapital;

                                this.ListFill(this.ePlan,
                                               (this.operand2 != 0) ? this.operand1 / this.operand2 * 100 : 0,
                                               (this.operand2 != 0) ? this.operand1 / this.operand2 * 100 : 0,
                                               this.periode, this.operand1, this.operand2, 0, ""); break;

                        }
                    }
                    catch (Exception)
                    {
                        // Any exception in a formula still yields a row for the period, with zero
                        // operands and a translated remark. eFakt and eDiff keep whatever the case
                        // set before the failure, which is 0 if it failed early. The loop then
                        // moves on to the next period.
                        this.ListFill(this.ePlan, this.eFakt, this.eDiff, this.periode, 0, 0, 0, Sprachtools.Translate("Die Kennzahl kann nicht ermittelt werden"));
                        // The failure count and the period list let the caller see how many
                        // periods could not be evaluated.
                        this.exc += 1;
                        this.exception = this.exception + "\n" + this.periode;
                    }

                }
            }

            // add table on DataSet
            this.ds.Tables.Add(this.dt);
        }

        /// <summary>
        /// Gibt die verwendeten Ressourcen frei.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds the designer-created components and is disposed only on an explicit
            // Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base call must run on both paths so the control itself is released.
            base.Dispose(disposing);
        }
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbKennzahlen = new System.Windows.Forms.GroupBox();
            this.lvKennzahlFormelListView = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chMoJa = new System.Windows.Forms.ColumnHeader();
            this.chIst = new System.Windows.Forms.ColumnHeader();
            this.chBemerkung = new System.Windows.Forms.ColumnHeader();
            this.chOperand1 = new System.Windows.Forms.ColumnHeader();
            this.chOperand2 = new System.Windows.Forms.ColumnHeader();
            this.chOperand3 = new System.Windows.Forms.ColumnHeader();
            this.chSoll = new System.Windows.Forms.ColumnHeader();
            this.chDifferenz = new System.Windows.Forms.ColumnHeader();
            this.chNr = new System.Windows.Forms.ColumnHeader();
            this.chMonJahr = new System.Windows.Forms.ColumnHeader();
            this.chDatum = new System.Windows.Forms.ColumnHeader();
            this.chBelegNr = new System.Windows.Forms.ColumnHeader();
            this.chKtoSoll = new System.Windows.Forms.ColumnHeader();
            this.chKtoHaben = new System.Windows.Forms.ColumnHeader();
            this.chBetrag = new System.Windows.Forms.ColumnHeader();
            this.chSteuer = new System.Windows.Forms.ColumnHeader();
            this.chBuchText = new System.Windows.Forms.ColumnHeader();
            this.chStSchl = new System.Windows.Forms.ColumnHeader();
            this.chSitzung = new System.Windows.Forms.ColumnHeader();
            this.chBelegNr2 = new System.Windows.Forms.ColumnHeader();
            this.gbKennzahlen.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbKennzahlen
            // 
            this.gbKennzahlen.Controls.Add(this.lvKennzahlFormelListView);
            this.gbKennzahlen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbKennzahlen.Location = new System.Drawing.Point(0, 0);
            this.gbKennzahlen.Name = "gbKennzahlen";
            this.gbKennzahlen.Size = new System.Drawing.Size(448, 488);
            this.gbKennzahlen.TabIndex = 0;
            this.gbKennzahlen.TabStop = false;
            this.gbKennzahlen.Text = "Kennzahlwerte";
            // 
            // lvKennzahlFormelListView
            // 
            this.lvKennzahlFormelListView.AllowColumnReorder = true;
            this.lvKennzahlFormelListView.BackColor = System.Drawing.Color.Beige;
            this.lvKennzahlFormelListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chMoJa,
            this.chIst,
            this.chBemerkung,
            this.chOperand1,
            this.chOperand2,
            this.chOperand3,
            this.chSoll,
            this.chDifferenz});
            this.lvKennzahlFormelListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvKennzahlFormelListView.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvKennzahlFormelListView.FullRowSelect = true;
            this.lvKennzahlFormelListView.GridLines = true;
            this.lvKennzahlFormelListView.HideSelection = false;
            this.lvKennzahlFormelListView.Location = new System.Drawing.Point(3, 16);
            this.lvKennzahlFormelListView.MultiSelect = true;
            this.lvKennzahlFormelListView.Name = "lvKennzahlFormelListView";
            this.lvKennzahlFormelListView.Protected = true;
            this.lvKennzahlFormelListView.Size = new System.Drawing.Size(442, 469);
            this.lvKennzahlFormelListView.TabIndex = 1;
            this.lvKennzahlFormelListView.UseCompatibleStateImageBehavior = false;
            this.lvKennzahlFormelListView.View = System.Windows.Forms.View.Details;
            // 
            // chMoJa
            // 
            this.chMoJa.Text = "Mon/Jahr";
            this.chMoJa.Width = 65;
            // 
            // chIst
            // 
            this.chIst.Text = "Wert";
            this.chIst.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chIst.Width = 98;
            // 
            // chBemerkung
            // 
            this.chBemerkung.Text = "Bemerkung";
            this.chBemerkung.Width = 126;
            // 
            // chOperand1
            // 
            this.chOperand1.Text = "Operand 1";
            this.chOperand1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chOperand1.Width = 73;
            // 
            // chOperand2
            // 
            this.chOperand2.Text = "Operand 2";
            this.chOperand2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chOperand2.Width = 76;
            // 
            // chOperand3
            // 
            this.chOperand3.Text = "Operand 3";
            this.chOperand3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chSoll
            // 
            this.chSoll.Text = "Soll";
            this.chSoll.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chSoll.Width = 97;
            // 
            // chDifferenz
            // 
            this.chDifferenz.Text = "Differenz";
            this.chDifferenz.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chDifferenz.Width = 100;
            // 
            // chNr
            // 
            this.chNr.Text = "Nr.";
            this.chNr.Width = 30;
            // 
            // chMonJahr
            // 
            this.chMonJahr.Text = "Mon/Jahr";
            this.chMonJahr.Width = 65;
            // 
            // chDatum
            // 
            this.chDatum.Text = "BelegDat.";
            this.chDatum.Width = 70;
            // 
            // chBelegNr
            // 
            this.chBelegNr.Text = "Belegnummer 1";
            this.chBelegNr.Width = 65;
            // 
            // chKtoSoll
            // 
            this.chKtoSoll.Text = "Kto. Soll";
            this.chKtoSoll.Width = 65;
            // 
            // chKtoHaben
            // 
            this.chKtoHaben.Text = "Kto.Haben";
            this.chKtoHaben.Width = 65;
            // 
            // chBetrag
            // 
            this.chBetrag.Text = "Betrag";
            this.chBetrag.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chBetrag.Width = 70;
            // 
            // chSteuer
            // 
            this.chSteuer.Text = "Steuer";
            this.chSteuer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chSteuer.Width = 55;
            // 
            // chBuchText
            // 
            this.chBuchText.Text = "Buchungstext";
            this.chBuchText.Width = 100;
            // 
            // chStSchl
            // 
            this.chStSchl.Text = "StSchl";
            this.chStSchl.Width = 50;
            // 
            // chSitzung
            // 
            this.chSitzung.Text = "Sitzung";
            this.chSitzung.Width = 48;
            // 
            // chBelegNr2
            // 
            this.chBelegNr2.Text = "Belegnummer 2";
            // 
            // FormelSuchPanel
            // 
            this.Controls.Add(this.gbKennzahlen);
            this.Name = "FormelSuchPanel";
            this.Size = new System.Drawing.Size(448, 488);
            this.gbKennzahlen.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

    }

}
