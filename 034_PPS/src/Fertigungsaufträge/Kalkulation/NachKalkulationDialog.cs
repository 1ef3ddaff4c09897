/*
 * Shows the post-calculation of a production order. For every work step of its technology it puts
 * planned costs from the pre-calculation beside actual costs, taken from reported quantities, time
 * reports, stock lots, subassemblies and subcontract invoices, and colours each actual value red,
 * green or yellow. Init checks the pre-calculation and may offer to create a new one. It then
 * picks the quantity tier, turns the surcharge percentages into factors and calls InitTreeView,
 * retrying once if that fails. InitTreeView builds the tree and calls AppendRessourcenItem, which
 * groups the order's history reports per staff member or machine and stores the actual setup and
 * processing sums in the parent rows' Tags for InitTreeView to read back. The order, the factor
 * fields and the tier quantity must be set before InitTreeView runs, and the totals it leaves in
 * fields feed the summary boxes and the surplus-quantity checkbox handler.
 */
using WindowsControlLibrary;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls.TreeListView;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Strukturen;
using WindowsControlLibrary.Belege;
using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Technologien.Kalkulation;
using PPS.Planung.Technologien.Kalkulation2;
using PPS.Planung.Technologien.Kalkulation.Datenklassen;
using PPS.Planung.Technologien.PositionenUndCollections;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using PPS.Ressourcen.Maschinen;
using PPS.Ressourcen.Mitarbeiter;
using PPS.Ressourcen.Pool;
using PPS.Einrichtung;
using PPS.Fertigungsaufträge.Enum;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Belege.Base;
using WaWi.Belege.Allgemein;
using WindowsControlLibrary.SpecialControls.Einheiten;
using PPS.Fertigungsaufträge.Fremdleistung;



namespace PPS.Fertigungsaufträge.Kalkulation
{
    /// <summary>
    /// Zusammenfassung für NachKalkulationDialog.
    /// </summary>
    public class NachKalkulationDialog : WindowsControlLibrary.Base.ZephirDialog
    {
        /// <summary>
        /// The order being post-calculated. Its positions, history, sub-orders and pre-calculation
        /// are read by every method below, so it must be set before InitTreeView,
        /// AppendRessourcenItem or GesamtAusschuss are called.
        /// </summary>
        private Fertigungsauftrag auftrag;
        /// <summary>
        /// Static, so one font object serves every instance of the dialog. It marks group rows,
        /// totals and the six summary boxes.
        /// </summary>
        private static Font fontBoldItalic = new Font("Arial", 12, FontStyle.Bold, GraphicsUnit.Pixel);
        /// <summary>
        /// The on-budget colour. The yellow checks compare BackColor against this same field, so a
        /// row counts as green only if it was given exactly this value.
        /// </summary>
        private Color colorGreen = Color.FromArgb(0, 192, 0);
        /// <summary>
        /// Planned total over all work steps. InitTreeView zeroes it at its start and adds each
        /// step's planned sum. It is shown in dtbGesamtSoll and divided by the tier quantity for
        /// the planned unit cost.
        /// </summary>
        private decimal kostenGesamtAuftragSoll;
        /// <summary>
        /// Actual total over all work steps, built the same way as the planned total. It is divided
        /// by the reported good quantity for the actual unit cost.
        /// </summary>
        private decimal kostenGesamtAuftragIst;
        /// <summary>
        /// Text of the actual unit-cost box saved when the surplus checkbox is checked, and written
        /// back when it is unchecked.
        /// </summary>
        private string tmpStückIst;
        /// <summary>
        /// Text of the unit-cost difference box, saved and restored together with tmpStückIst.
        /// </summary>
        private string tmpStückDiff;
        /// <summary>
        /// Lower bound of the chosen quantity tier, set in Init. InitTreeView divides the planned
        /// total by it, so it must be set first and must not be 0 when both quantities in that
        /// check are non-zero.
        /// </summary>
        private decimal sollMengeAusVorkalkulation;
        /// <summary>
        /// Material surcharge as a multiplier, for example 1.15 for 15 percent. It applies to both
        /// planned and actual material and subassembly costs.
        /// </summary>
        private decimal materialFaktor;
        /// <summary>
        /// Labour surcharge as a multiplier. It applies to staff rates in the planned resource sums
        /// and to every staff row AppendRessourcenItem builds.
        /// </summary>
        private decimal lohnFaktor;
        /// <summary>
        /// Machine surcharge as a multiplier. It is used the same way as lohnFaktor, but for
        /// machines and machine pools.
        /// </summary>
        private decimal maschineFaktor;
        /// <summary>
        /// Subcontract surcharge as a multiplier. It applies to planned subcontract cost and to the
        /// actual subcontract cost in the work-step total.
        /// </summary>
        private decimal fremdleistungFaktor;
        /// <summary>
        /// Currency symbol appended to every cost text. It stays "?" when Init stops early for lack
        /// of a current user, matching the designer text of the currency labels.
        /// </summary>
        private string wkz = "?"; //warenkennzeichen
        private User user;
        /// <summary>
        /// Zero placeholder for the surplus box, built in Init from the quantity-decimals setting.
        /// It is restored by the checkbox handler when the box is unchecked.
        /// </summary>
        private string mehrMengenNullen;
        /// <summary>
        /// Designer container for components. Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.GroupBox groupBox2;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox dtbGesamtSoll;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox dtbGesamtIst;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox dtbStückSoll;
        public WindowsControlLibrary.SpecialControls.DecimalTextBox dtbStückIst;
        private System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// Tree of work steps. Each top-level row is one technology position, with rows for fixed
        /// costs, resources, materials, subassemblies or subcontract receipts below it.
        /// </summary>
        private NachKalkulationTreeView tlvNachKalkulation;
        private System.Windows.Forms.ColumnHeader chEmpty;
        private System.Windows.Forms.ColumnHeader chNummer;
        private System.Windows.Forms.ColumnHeader chBezeichnung;
        private System.Windows.Forms.ColumnHeader chBeschreibung;
        private System.Windows.Forms.ColumnHeader chKostenSoll;
        private System.Windows.Forms.ColumnHeader chKostenIst;
        private WindowsControlLibrary.BaseControls.ZephirLabel label1;
        private WindowsControlLibrary.BaseControls.ZephirLabel label2;
        private WindowsControlLibrary.BaseControls.ZephirLabel label3;
        private WindowsControlLibrary.BaseControls.ZephirLabel label4;
        private WindowsControlLibrary.BaseControls.ZephirLabel label5;
        private WindowsControlLibrary.BaseControls.ZephirLabel label6;
        private WindowsControlLibrary.BaseControls.ZephirLabel label7;
        private WindowsControlLibrary.BaseControls.ZephirLabel label8;
        private WindowsControlLibrary.BaseControls.ZephirLabel label9;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox dtbGesamtDifferenz;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox dtbStückDifferenz;
        private WindowsControlLibrary.BaseControls.ZephirLabel label10;
        private WindowsControlLibrary.BaseControls.ZephirLabel label11;
        private WindowsControlLibrary.BaseControls.ZephirLabel label12;
        private WindowsControlLibrary.BaseControls.ZephirLabel label13;
        private WindowsControlLibrary.BaseControls.ZephirLabel label14;
        private WindowsControlLibrary.BaseControls.ZephirLabel label15;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbIstMenge;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbDifferenz;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbSollMenge;
        private WindowsControlLibrary.BaseControls.ZephirLabel laMehrMenge;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbMehrMenge;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbMehrMenge;
        private WindowsControlLibrary.BaseControls.ZephirLabel laVK;
        private WindowsControlLibrary.BaseControls.ZephirButton buVorkalk;
        private ColumnHeader chZeitSoll;
        private ColumnHeader chZeitIst;
        private ZephirLabel laGesamtAusschuss;
        private ZephirLabel laGesamtProduziert;
        private TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer1;

        /// <summary>
        /// automatisch decides whether the OK button is shown and whether the second button reads
        /// "Abbrechen" or "Schließen". All other setup happens in Init, which can throw
        /// ApplicationException, so a caller must expect construction to fail.
        /// </summary>
        public NachKalkulationDialog(Fertigungsauftrag auftrag, bool automatisch)
        {
            Init(auftrag, automatisch);
        }

        /// <summary>
        /// Throws ApplicationException when the order has no usable pre-calculation, no positions,
        /// or still does not match the pre-calculation after a second attempt. It returns normally
        /// only after the tree and summary boxes are filled, or right after InitializeComponent
        /// when no user is logged in.
        /// </summary>
        private void Init(Fertigungsauftrag auftrag, bool automatisch)
        {
            // Must run first: every control used below is created here, including the OK and
            // cancel buttons of the base dialog that are configured further down.
            InitializeComponent();

            // With no current user the dialog keeps its designer defaults, so the labels show "?"
            // and the tree stays empty.
            if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
                return;

            this.user = WindowsControlLibrary.Benutzerverwaltung.User.Current;
            // One settings object supplies the decimal places for prices and quantities used
            // throughout this method.
            ZephirEinrichtung zephirEinrichtung = ZephirEinrichtung.GetEinrichtung();
            // Takes the currency symbol if it is not empty, otherwise the currency's short name.
            // Example: an empty symbol with a short name set gives that short name on all cost
            // texts.
            wkz = user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez;
            // These six labels sit next to the planned, actual and difference boxes for total and
            // unit cost.
            label11.Text = wkz;
            label10.Text = wkz;
            label6.Text = wkz;
            label5.Text = wkz;
            label4.Text = wkz;
            label3.Text = wkz;

            // "n" plus the price-decimals setting replaces the designer's "n4". Example: a setting
            // of 2 gives "n2", so 1234.5 shows with two decimals and group separators.
            dtbGesamtSoll.Format = "n" + zephirEinrichtung.EinzelpreiseNKS_PPS;
            dtbGesamtIst.Format = "n" + zephirEinrichtung.EinzelpreiseNKS_PPS;
            dtbGesamtDifferenz.Format = "n" + zephirEinrichtung.EinzelpreiseNKS_PPS;
            dtbStückSoll.Format = "n" + zephirEinrichtung.EinzelpreiseNKS_PPS;
            dtbStückIst.Format = "n" + zephirEinrichtung.EinzelpreiseNKS_PPS;
            dtbStückDifferenz.Format = "n" + zephirEinrichtung.EinzelpreiseNKS_PPS;
            // Stored before anything else reads this.auftrag. The title uses it on the next line,
            // and InitTreeView reads it throughout.
            this.auftrag = auftrag;
            this.Text = Sprachtools.Translate("Nachkalkulation von {0}", this.auftrag.VolleNummer);
            //wenn es der Automatische Aufruf nach Eintrag der Rückmeldung ist
            //gibt es zwei Buttons: eine normalen max. eine Inventur OK buton zum übernehmen der Ist-Stückkosten als neuen Inventurwert

            this.OkButton.Visible = automatisch;
            this.AbbrechenButton.Text = automatisch ? Sprachtools.Translate("Abbrechen") : Sprachtools.Translate("Schließen");

            // The scrap and produced-quantity labels are only shown for closed orders. Their texts
            // are still computed further down either way.
            this.laGesamtAusschuss.Visible = this.auftrag.Status == FertigungsauftragStatus.Abgeschlossen;
            this.laGesamtProduziert.Visible = this.auftrag.Status == FertigungsauftragStatus.Abgeschlossen;
            // An empty string means no error. On a second pass it still holds the message
            // InitTreeView returned, so the prompt below asks again even when a pre-calculation
            // with tiers exists.
            string errorMsg = "";
            // The chosen quantity tier. It is reset to null after a failed pass, and the laVK text
            // after the loop reads it.
            KalkMengenStaffel kstemp = null;
            // At most two passes: if the first InitTreeView reports a changed order, kstemp is
            // reset and the loop runs again; a second failure leaves errorMsg set and the throw
            // after the loop fires.
            for (int bb = 0; bb < 2; bb++)
            {
                // Neither branch fires when a pre-calculation with tiers exists, which leaves
                // errorMsg as it was.
                if (auftrag.Vorkalkulation == null)
                {
                    errorMsg = Sprachtools.Translate("Der Fertigungsauftrag besitzt keine Vorkalkulation und kann somit nicht nachkalkuliert werden!");
                }
                else if (auftrag.Vorkalkulation.KalkulationCollection.Count == 0)
                {
                    errorMsg = Sprachtools.Translate("Für die Vorkalkulation sind keine Mengenstaffeln definiert! Kann Nachkalkulation nicht öffnen.");
                }

                // Any message at this point, from a missing pre-calculation, an empty tier list or
                // a failed InitTreeView, leads either to an exception or to the offer below.
                if (errorMsg != "")
                {
                    // A closed order is never offered a new pre-calculation; the dialog refuses to
                    // open instead.
                    if (auftrag.Status == FertigungsauftragStatus.Abgeschlossen)
                        throw new ApplicationException(errorMsg);

                    // Yes tries to create a new pre-calculation from current values. No throws
                    // "Kalkulation abgebrochen" and the dialog does not open.
                    if (MessageBox.Show(this, errorMsg + "\r\n" + Sprachtools.Translate("Soll jetzt einen neue Vorkalkulation mit den aktuellen Werten angelegt werden?"),
                        Sprachtools.Translate("Nachkalkulation"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // Filled by CreateVorkalkulation through ref. An empty string after
                        // success means nothing is shown.
                        string msg = "";
                        bool fehler = false;
                        // On failure msg is overwritten with a fixed error text, so any detail
                        // CreateVorkalkulation returned in msg is not shown.
                        if (!Fertigungsauftrag.CreateVorkalkulation(auftrag, ref msg))
                        {
                            fehler = true;
                            msg = Sprachtools.Translate("FEHLER - Abbruch der Kalkulation\r\n\r\n");
                        }

                        // A successful creation can still return a message; it is shown as a
                        // notification, and only the failure case aborts.
                        if (msg.Length > 0)
                        {
                            // The notification is sent between BeginCacheEvents and
                            // EndCacheEvents, and the dialog is passed when the cache is ended.
                            ZephirEvents.BeginCacheEvents();
                            ZephirEvents.Notification(msg);
                            ZephirEvents.EndCacheEvents(this);

                            // The failure text is shown first, and only then does the exception
                            // abort construction.
                            if (fehler)
                                throw new ApplicationException(Sprachtools.Translate("Kalkulation abgebrochen."));
                        }
                    }
                    else
                        throw new ApplicationException(Sprachtools.Translate("Kalkulation abgebrochen."));
                }

                // Re-checked after the optional creation, since the user may have created a
                // pre-calculation that still has no quantity tiers.
                if (auftrag.Vorkalkulation == null || auftrag.Vorkalkulation.KalkulationCollection.Count == 0)
                    throw new ApplicationException(Sprachtools.Translate("Die Nachkalkulation kann wegen Fehlern in der Vorkalkulation nicht geöffnet werden."));

                // LetztePosition supplies the order quantity for the tier choice and the planned,
                // actual and surplus quantities of the summary, so an order without it cannot be
                // shown.
                if (auftrag.LetztePosition == null)
                    throw new ApplicationException(Sprachtools.Translate("Der Fertigungsauftrag hat keine Positionen!"));

                // Picks the first quantity tier whose MengeAb reaches the order's total quantity.
                // If none does, the loop ends with the last tier, so kstemp is never null here
                // while the collection has entries. Example: tiers 10, 50, 100 and a total of 60
                // give 100; a total of 200 gives 100 as well.
                foreach (KalkMengenStaffel kms in auftrag.Vorkalkulation.KalkulationCollection)
                {
                    kstemp = kms;
                    if (kms.MengeAb >= auftrag.LetztePosition.MengeGesamt)
                        break;
                }

                // Always true here, because an empty tier list was rejected above and the loop
                // assigns a tier on its first step.
                if (kstemp != null)
                {
                    // The tier's lower bound, not the order quantity, becomes the divisor for the
                    // planned unit cost further down.
                    this.sollMengeAusVorkalkulation = kstemp.MengeAb.Wert;
                    // The calculator is run for the chosen tier before InitTreeView reads planned
                    // values from the pre-calculation.
                    Kalkulator.KalkulierenOptional(kstemp, this.auftrag.Vorkalkulation, false, null, null, true);
                }

                // Surcharge percentages become multipliers. Example: FaktorMaterial 15 gives (15 +
                // 100) / 100 = 1.15, and 0 gives 1.
                this.materialFaktor = (auftrag.Vorkalkulation.FaktorMaterial + 100) / 100;
                // Machine, labour and subcontract surcharges follow the same rule. A negative
                // percentage lowers the factor: -10 gives 0.9.
                this.maschineFaktor = (auftrag.Vorkalkulation.FaktorRessourcen + 100) / 100;
                this.lohnFaktor = (auftrag.Vorkalkulation.FaktorPersonal + 100) / 100;
                this.fremdleistungFaktor = (auftrag.Vorkalkulation.FaktorFremdleistung + 100) / 100;
                // InitTreeView returns an empty string on success and a message when a work step
                // has no matching pre-calculation entry. It empties the tree and the totals first,
                // so a second pass does not add onto what the first pass already added.
                errorMsg = this.InitTreeView(this.auftrag.GetAllePositionen(), this.auftrag.Technologie.Positioncollection, tlvNachKalkulation.Items, kstemp);

                // Success leaves the loop with kstemp still set, which the laVK text below needs.
                if (errorMsg == "")
                    break;
                else
                    kstemp = null;
            }

            // Reached with a message only after the second pass also failed. The message is
            // InitTreeView's text about a changed order.
            if (errorMsg != "")
            {
                throw new ApplicationException(errorMsg);
            }

            // Expands every level so all rows are visible at once, then fits the columns to the
            // filled content.
            this.tlvNachKalkulation.ExpandAll();
            this.tlvNachKalkulation.SetColumnAutoSize();
            // kstemp is only non-null here because the loop either broke with a tier or the throw
            // above ran.
            this.laVK.Text = Sprachtools.Translate("Sollmenge in Vorkalkulation: ") + kstemp.MengeAb.ToString("n" + zephirEinrichtung.MengenAngabenNKS_PPS);
            // GesamtAusschuss is computed again for the produced-quantity label below. It has no
            // side effects, so both calls give the same value.
            this.laGesamtAusschuss.Text = Sprachtools.Translate("Errechneter Gesamtausschuss: ") + this.GesamtAusschuss().ToString("n" + zephirEinrichtung.MengenAngabenNKS_PPS);
            // Produced quantity is taken as the planned quantity of the last position plus the
            // computed scrap.
            this.laGesamtProduziert.Text = Sprachtools.Translate("Tatsächlich produzierte Menge: ") + (auftrag.LetztePosition.SollMenge + this.GesamtAusschuss()).ToString("n" + zephirEinrichtung.MengenAngabenNKS_PPS);

            // Builds a zero placeholder with a comma separator for 0 to 4 decimal places; any
            // other setting leaves mehrMengenNullen null and the box shows only the unit.
            if (zephirEinrichtung.MengenAngabenNKS_PPS == 0)
                this.mehrMengenNullen = "0";
            else if (zephirEinrichtung.MengenAngabenNKS_PPS == 1)
                this.mehrMengenNullen = "0,0";
            else if (zephirEinrichtung.MengenAngabenNKS_PPS == 2)
                this.mehrMengenNullen = "0,00";
            else if (zephirEinrichtung.MengenAngabenNKS_PPS == 3)
                this.mehrMengenNullen = "0,000";
            else if (zephirEinrichtung.MengenAngabenNKS_PPS == 4)
                this.mehrMengenNullen = "0,0000";

            // The placeholder and the order's planned unit are joined with a space. Example: 2
            // decimals and a unit showing as "Stk" give "0,00 Stk".
            this.tbMehrMenge.Text = this.mehrMengenNullen + " " + this.auftrag.Sollmenge.AktEinheit;



            // With no surplus quantity the checkbox is locked and unhooked, so the unit cost
            // always stays based on the actual quantity alone. Otherwise checking it here runs the
            // handler once and shows the surplus-inclusive unit cost at start.
            if (auftrag.Mehrmenge.Wert == 0)
            {
                this.cbMehrMenge.Protected = true;
                this.cbMehrMenge.CheckedChanged -= new System.EventHandler(this.cbMehrMenge_CheckedChanged);
            }
            else
            {
                this.cbMehrMenge.Checked = true;
            }

        }

        /// <summary>
        /// befüllt die Nachkalkulationsliste
        /// </summary>
        /// <param name="faps">FAP-Liste zu der dieser TreeView gehört</param>
        /// <param name="tpc">TechnologiePositionsCollection</param>
        /// <param name="tlvic">Oberste Items im TreeView (AGs)</param>
        /// <param name="kms">Mengenstaffel aus Vorkalkulation mit dem die Sollzeiten ermittelt wurden</param>
        private string InitTreeView(ArrayList faps, TechnologiepositionCollection tpc, TreeListViewItemCollection tlvic, KalkMengenStaffel kms)
        {
            // Sorting stays off so the fixed order of work steps and of the rows within each one
            // is kept.
            tlvic.Sortable = false;
            // A second pass in Init starts again from an empty tree and zero totals.
            tlvic.Clear();
            this.kostenGesamtAuftragSoll = 0;
            this.kostenGesamtAuftragIst = 0;

            // Holds only the work-step positions of the order. The base-quantity search below goes
            // through it in order and stops at the first match.
            ArrayList arrayList = new ArrayList();
            // Only work-step positions are candidates for the match on Arbeitsgang.ID below.
            foreach (FertigungsauftragPosition fap in faps)
            {
                if (fap.Typ == FAPositionsTyp.Arbeitsgang)
                    arrayList.Add(fap);
            }

            // One top-level row per technology position, built fresh in each iteration and added
            // to the tree at the end of the iteration.
            TreeListViewItem ag;
            // Technology order decides the row order in the tree, because sorting is off.
            foreach (TechnologiePosition techPos in tpc)
            {

                // Running planned and actual sums of this work step. Fixed costs, the resource,
                // material and subassembly groups or the subcontract part are added in turn, and
                // the sums then go into the order totals.
                decimal kostenArbeitsGangSoll = 0;
                decimal kostenArbeitsGangIst = 0;
                // Colours of the sub-groups, recorded as each group is finished. A group that is
                // not built keeps the default Color, which is neither red nor yellow, so it never
                // turns the work step yellow.
                Color colorResourcen = new Color();
                Color colorMaterial = new Color();
                Color colorBG = new Color();
                Color colorFremdleistung = new Color();
                // The string array has one entry per column, so every SubItems index used below
                // exists.
                ag = new TreeListViewItem(new string[this.tlvNachKalkulation.Columns.Count], false);
                ag.Items.Sortable = false;
                ag.SubItems[this.chEmpty.Index].Text = Sprachtools.Translate("Arbeitsgang");
                ag.SubItems[this.chEmpty.Index].Font = fontBoldItalic;
                ag.SubItems[this.chNummer.Index].Text = techPos.Arbeitsgang.Nummer;
                ag.SubItems[this.chBezeichnung.Index].Text = techPos.Arbeitsgang.Bezeichnung;
                // Looks up the pre-calculation entry by technology position ID. A null result
                // means the order was changed after the pre-calculation was made.
                KalkAGGrundlagen kAG = this.FindAGGrundlagen(techPos.PosID, this.auftrag.Vorkalkulation);

                // Returning a message instead of throwing lets Init offer a fresh pre-calculation
                // and try once more.
                if (kAG == null)
                    return Sprachtools.Translate("Der Fertigungsauftrag wurde nach der Vorkalkulation verändert. Bitte aktualisieren Sie die Vorkalkulation.");

                // Both base quantities start at 1 so that, if the block below throws, fixed costs
                // fall back to one times the pre-calculated value.
                decimal basismengeVariabel = 1;
                decimal basismengeFix = 1;
                // Any failure here, including a missing position or a zero BearbeitungsMenge, is
                // swallowed and the defaults or partial values are kept.
                try
                {
                    // The loop takes the first work-step position with the same Arbeitsgang ID.
                    // When several positions share a work step, all of them use that first one.
                    FertigungsauftragPosition fap = null;
                    for (int ii = 0; ii < arrayList.Count; ii++)
                    {
                        FertigungsauftragPosition f = (FertigungsauftragPosition)arrayList[ii];
                        if (f.TechPosition.Arbeitsgang.ID == techPos.Arbeitsgang.ID)
                        {
                            fap = f;
                            break;
                        }
                    }

                    // A missing position throws into the empty catch, so both base quantities stay
                    // at 1.
                    if (fap != null)
                    {
                        // The planned quantity of the work step is the base for planned fixed
                        // costs.
                        basismengeFix = fap.MengeAGSoll;
                    }
                    else
                    {
                        throw new ApplicationException("fap.TechPosition.Arbeitsgang.ID != techPos.Arbeitsgang.ID");
                    }

                    // Actual base in whole processing lots: good, scrap, rework and extra
                    // quantity, divided by the lot size and rounded up, times MengeVar. Example:
                    // 95 + 3 + 0 + 2 = 100 with a lot of 30 gives ceil(3.33) = 4, times MengeVar.
                    basismengeVariabel = techPos.MengeVar * Math.Ceiling((fap.IstMengeKorrigiert.Wert + fap.Ausschuss.Wert + fap.Nacharbeit.Wert + fap.MehrarbeitKorrigiert.Wert) / techPos.BearbeitungsMenge.Wert);
                    // MengeFix is added only when some quantity was reported, so an unstarted step
                    // keeps an actual base of 0.
                    if (basismengeVariabel > 0)
                        basismengeVariabel += techPos.MengeFix;
                }
                catch { }

                // For steps that cannot be done in-house the actual base is tied to the planned
                // base, so fixed costs show no variance.
                if (!techPos.Arbeitsgang.CanEigen)
                {
                    basismengeVariabel = basismengeFix;
                }

                //AG fixe Kosten
                TreeListViewItem agFix = new TreeListViewItem(new string[this.tlvNachKalkulation.Columns.Count], false);
                agFix.Items.Sortable = false;
                agFix.SubItems[this.chBezeichnung.Index].Text = Sprachtools.Translate("fixe Kosten");
                // Example: FixeKosten 2 with a planned base of 100 and an actual base of 120 gives
                // 200 planned against 240 actual, so the actual cell turns red.
                decimal agFixSoll = kAG.FixeKosten * basismengeFix;
                decimal agFixIst = kAG.FixeKosten * basismengeVariabel;

                // The price-decimals setting is read again for every formatted cost, so all rows
                // use the same format as the summary boxes.
                agFix.SubItems[this.chKostenSoll.Index].Text = Sprachtools.Translate("{0} {1}", agFixSoll.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS), this.wkz);
                agFix.SubItems[this.chKostenIst.Index].Text = Sprachtools.Translate("{0} {1}", agFixIst.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS), this.wkz);



                // The tolerance 0.00005 stops decimal remainders from colouring an equal value
                // red. The same tolerance is used for every soll/ist comparison below.
                if (agFixIst > agFixSoll + (decimal)0.00005)
                {
                    agFix.SubItems[this.chKostenIst.Index].BackColor = Color.Red;
                }
                else
                {
                    agFix.SubItems[this.chKostenIst.Index].BackColor = this.colorGreen;
                }

                // The fixed-cost row is the first child of the work step, whether the step is
                // in-house or subcontracted.
                ag.Items.Add(agFix);

                // Fixed costs enter the work-step sums in both branches. Only the sub-groups below
                // differ.
                kostenArbeitsGangIst += agFixIst;
                kostenArbeitsGangSoll += agFixSoll;

                // A work step is either in-house (resources, materials, subassemblies) or
                // subcontracted; the two branches are exclusive.
                if (kAG.KalkFremdleistung == null)
                {
                    #region AG-Ressourcen
                    // Resource group row. Its planned and actual values are set only after the
                    // setup and processing rows below are complete.
                    TreeListViewItem agRes = new TreeListViewItem(new string[this.tlvNachKalkulation.Columns.Count], false);
                    agRes.Items.Sortable = false;
                    agRes.SubItems[this.chEmpty.Index].Text = Sprachtools.Translate("Ressourcen");
                    agRes.SubItems[this.chEmpty.Index].Font = fontBoldItalic;
                    agRes.SubItems[this.chKostenSoll.Index].Font = fontBoldItalic;
                    agRes.SubItems[this.chKostenIst.Index].Font = fontBoldItalic;

                    // Planned setup and processing sums over all resources of the step, with each
                    // rate scaled by its surcharge factor.
                    decimal kostenRüsten = 0;
                    decimal kostenBearbeiten = 0;
                    // Planned setup and processing costs come from the pre-calculation, with
                    // labour and machine rates scaled by their surcharge factors; tools get no
                    // factor. A resource with no matching entry makes
                    // FindKalkResGrundlageByEigenleistungRessource throw.
                    foreach (EigenleistungRessourcen elr in techPos.Arbeitsgang.Eigenleistung.Ressourcen)
                    {
                        KalkResGrundlagen krg = this.FindKalkResGrundlageByEigenleistungRessource(elr, kAG.KalkRessourcen);
                        // Staff, labour pools and staff groups use the labour factor. A resource
                        // may count toward setup, processing or both.
                        if (elr.Ressource is Arbeitskraft || elr.Ressource is Lohnpool || elr.Ressource is ArbeitskraftGruppe)
                        {
                            if (elr.Einrichter)
                                kostenRüsten += krg.KostenRüsten * lohnFaktor;

                            if (elr.Bearbeiter)
                                kostenBearbeiten += krg.KostenBearbeiten * lohnFaktor;
                        }
                        else if (elr.Ressource is Maschine || elr.Ressource is Maschinenpool)
                        {
                            if (elr.Einrichter)
                                kostenRüsten += krg.KostenRüsten * maschineFaktor;

                            if (elr.Bearbeiter)
                                kostenBearbeiten += krg.KostenBearbeiten * maschineFaktor;
                        }
                        else if (elr.Ressource is PPS.Ressourcen.Werkzeug.Werkzeug)
                        {
                            if (elr.Einrichter)
                                kostenRüsten += krg.KostenRüsten;

                            if (elr.Bearbeiter)
                                kostenBearbeiten += krg.KostenBearbeiten;
                        }
                    }

                    // Setup row. The planned cost is set here, while the actual cost and time come
                    // from AppendRessourcenItem and from the tool rows added below.
                    TreeListViewItem agRüsten = new TreeListViewItem(new string[this.tlvNachKalkulation.Columns.Count], false);
                    agRüsten.Items.Sortable = false;
                    agRüsten.SubItems[this.chEmpty.Index].Text = Sprachtools.Translate("Rüsten");
                    agRüsten.SubItems[this.chEmpty.Index].Font = fontBoldItalic;
                    agRüsten.SubItems[this.chKostenSoll.Index].Text = Sprachtools.Translate("{0} {1}", kostenRüsten.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS), this.wkz);
                    agRüsten.SubItems[this.chKostenSoll.Index].Font = fontBoldItalic;
                    // Processing row, built the same way as the setup row. Its processing label is
                    // translated in the PPS domain.
                    TreeListViewItem agBearbeiten = new TreeListViewItem(new string[this.tlvNachKalkulation.Columns.Count], false);
                    agBearbeiten.Items.Sortable = false;
                    agBearbeiten.SubItems[this.chEmpty.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.TranslateDom(WindowsControlLibrary.Globalization.Domain.PPS, "Bearbeiten");
                    agBearbeiten.SubItems[this.chEmpty.Index].Font = fontBoldItalic;
                    agBearbeiten.SubItems[this.chKostenSoll.Index].Text = Sprachtools.Translate("{0} {1}", kostenBearbeiten.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS), this.wkz);
                    agBearbeiten.SubItems[this.chKostenSoll.Index].Font = fontBoldItalic;

                    // Must run before the tool rows and the colour checks: it sets the Tag of the
                    // setup and processing parents to their actual cost sums, which are cast to
                    // decimal below and would fail if left unset.
                    this.AppendRessourcenItem(techPos, ArbeitsgangStatus.Rüstzeit, agRüsten.Items, agBearbeiten.Items);

                    // Tool rows are added only when both bases are positive; this also keeps
                    // basismengeFix from being a zero divisor at the scaling below.
                    if (basismengeVariabel > 0 && basismengeFix > 0)
                    {
                        // Tools are not in the history reports that AppendRessourcenItem reads, so
                        // their actual costs are derived here from the pre-calculation and added
                        // to the parents' running Tags.
                        foreach (EigenleistungRessourcen elr in techPos.Arbeitsgang.Eigenleistung.Ressourcen)
                        {
                            #region Werkzeug Rüsten
                            // A tool marked both as setter and as processor gets one row under
                            // setup and one under processing.
                            if (elr.Ressource.StrukturTyp == StrukturTyp.Werkzeuge && elr.Einrichter)
                            {
                                TreeListViewItem w = new TreeListViewItem(new string[this.tlvNachKalkulation.Columns.Count], false);
                                w.Items.Sortable = false;
                                w.SubItems[this.chNummer.Index].Text = elr.Ressource.Nummer;
                                w.SubItems[this.chBezeichnung.Index].Text = elr.Ressource.Bezeichnung;
                                w.SubItems[this.chBezeichnung.Index].Font = fontBoldItalic;
                                w.SubItems[this.chKostenIst.Index].Font = fontBoldItalic;
                                w.Tag = elr.Ressource;

                                // The tool's actual setup cost is fixed cost plus the
                                // pre-calculated setup cost, added onto the parent's running Tag.
                                decimal fixeKosten = NachKalkulation.GetFixeKostenForRessource(techPos, elr.Ressource, false);

                                TreeListViewItem wFix = new TreeListViewItem(new string[this.tlvNachKalkulation.Columns.Count], false);
                                wFix.Items.Sortable = false;
                                wFix.SubItems[this.chBezeichnung.Index].Text = Sprachtools.Translate("fixe Kosten");
                                wFix.SubItems[this.chKostenIst.Index].Text = Sprachtools.Translate("{0} {1}", fixeKosten.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS), this.wkz);
                                wFix.Tag = fixeKosten;

                                decimal istKostenRüsten = this.FindKalkResGrundlageByEigenleistungRessource(elr, kAG.KalkRessourcen).KostenRüsten;

                                TreeListViewItem wVar = new TreeListViewItem(new string[this.tlvNachKalkulation.Columns.Count], false);
                                wVar.Items.Sortable = false;
                                wVar.SubItems[this.chBezeichnung.Index].Text = Sprachtools.Translate("Rüsten");
                                wVar.SubItems[this.chKostenIst.Index].Text = Sprachtools.Translate("{0} {1}", istKostenRüsten.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS), this.wkz);
                                wVar.Tag = istKostenRüsten;

                                // Example: fixed cost 5 and pre-calculated setup cost 12 give 17
                                // on the tool row and add 17 to the setup parent.
                                decimal varFix = istKostenRüsten + fixeKosten;

                                w.SubItems[this.chKostenIst.Index].Text = Sprachtools.Translate("{0} {1}", varFix.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS), this.wkz);
                                w.Tag = varFix;


                                w.Items.Add(wFix);
                                w.Items.Add(wVar);

                                agRüsten.Items.Add(w);

                                // The cast holds because AppendRessourcenItem has set this Tag to
                                // a decimal. Each tool row raises the running sum by its own
                                // value.
                                decimal varFix2 = (decimal)agRüsten.Tag + varFix;

                                agRüsten.SubItems[this.chKostenIst.Index].Text = Sprachtools.Translate("{0} {1}", varFix2.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS), this.wkz);
                                agRüsten.Tag = varFix2;

                            }
                            #endregion

                            #region Werkzeug Bearbeiten
                            if (elr.Ressource.StrukturTyp == StrukturTyp.Werkzeuge && elr.Bearbeiter)
                            {
                                TreeListViewItem w = new TreeListViewItem(new string[this.tlvNachKalkulation.Columns.Count], false);
                                w.Items.Sortable = false;
                                w.SubItems[this.chNummer.Index].Text = elr.Ressource.Nummer;
                                w.SubItems[this.chBezeichnung.Index].Text = elr.Ressource.Bezeichnung;
                                w.SubItems[this.chBezeichnung.Index].Font = fontBoldItalic;
                                w.SubItems[this.chKostenIst.Index].Font = fontBoldItalic;
                                w.Tag = elr.Ressource;

                                // Pre-calculated processing cost of the tool. The fixed part is
                                // taken out and the rest is scaled to the actual base below.
                                decimal istKostenBearbeiten = this.FindKalkResGrundlageByEigenleistungRessource(elr, kAG.KalkRessourcen).KostenBearbeiten;

                                decimal fixeKostenBearbeiten = NachKalkulation.GetFixeKostenForRessource(techPos, elr.Ressource, false);
                                // Fixed cost is taken out before scaling so that only the variable
                                // part follows the quantity. Example: 50 total, 10 fixed, bases
                                // 120 and 100 give (50 - 10) * 120 / 100 = 48.
                                istKostenBearbeiten -= fixeKostenBearbeiten;

                                istKostenBearbeiten = istKostenBearbeiten * basismengeVariabel / basismengeFix;

                                TreeListViewItem wVar = new TreeListViewItem(new string[this.tlvNachKalkulation.Columns.Count], false);
                                wVar.Items.Sortable = false;
                                wVar.SubItems[this.chBezeichnung.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.TranslateDom(WindowsControlLibrary.Globalization.Domain.PPS, "Bearbeiten");
                                wVar.SubItems[this.chKostenIst.Index].Text = Sprachtools.Translate("{0} {1}", istKostenBearbeiten.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS), this.wkz);
                                wVar.Tag = istKostenBearbeiten;

                                // Unlike the setup case, the processing tool row shows only the
                                // scaled variable part and has no fixed-cost child row.
                                w.SubItems[this.chKostenIst.Index].Text = Sprachtools.Translate("{0} {1}", istKostenBearbeiten.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS), this.wkz);
                                w.Tag = istKostenBearbeiten;

                                w.Items.Add(wVar);

                                agBearbeiten.Items.Add(w);

                                // Adds the tool's scaled processing cost onto the sum
                                // AppendRessourcenItem left in the processing parent's Tag.
                                decimal istKostenBearbeiten2 = (decimal)agBearbeiten.Tag + istKostenBearbeiten;

                                agBearbeiten.SubItems[this.chKostenIst.Index].Text = Sprachtools.Translate("{0} {1}", istKostenBearbeiten2.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS), this.wkz);

                                agBearbeiten.Tag = istKostenBearbeiten2;
                            }
                            #endregion
                        }
                    }



                    // Red when actual exceeds planned beyond the tolerance, green otherwise; the
                    // else-if covers every remaining case.
                    if ((decimal)agRüsten.Tag > kostenRüsten + (decimal)0.00005)
                    {
                        agRüsten.SubItems[this.chKostenIst.Index].BackColor = Color.Red;
                    }
                    else if ((decimal)agRüsten.Tag <= kostenRüsten + (decimal)0.00005)
                    {
                        agRüsten.SubItems[this.chKostenIst.Index].BackColor = this.colorGreen;
                    }



                    // Processing is compared the same way against its planned sum, using the same
                    // tolerance.
                    if ((decimal)agBearbeiten.Tag > kostenBearbeiten + (decimal)0.00005)
                    {
                        agBearbeiten.SubItems[this.chKostenIst.Index].BackColor = Color.Red;
                    }
                    else if ((decimal)agBearbeiten.Tag <= kostenBearbeiten + (decimal)0.00005)
                    {
                        agBearbeiten.SubItems[this.chKostenIst.Index].BackColor = this.colorGreen;
                    }


                    #region AG-Zeit
                    // Without a time object the time columns of these rows stay empty, and the
                    // actual time total below is not computed.
                    if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt != null)
                    {
                        // Planned setup time is taken as it is, while planned processing time is
                        // scaled by the planned base quantity on the next line.
                        WertEinheit ts = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TS;
                        // Planned processing time is the maximum time per unit scaled by the
                        // planned quantity; setup time is not scaled.
                        WertEinheit tpMax = techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPMax * basismengeFix;

                        // Missing times become zero in the unit with ID 12 so the sums below do
                        // not fail on null.
                        if (ts == null)
                            ts = new WertEinheit(0, EinheitenTabelle.GetEinheitByID(12));

                        if (tpMax == null)
                            tpMax = new WertEinheit(0, EinheitenTabelle.GetEinheitByID(12));

                        // Each time cell keeps its WertEinheit in the Tag alongside the text, so
                        // sums can be built later from values rather than text.
                        agRüsten.SubItems[this.chZeitSoll.Index].Text = WertEinheit.Time2String(ts, PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
                        agRüsten.SubItems[this.chZeitSoll.Index].Tag = ts;
                        agRüsten.SubItems[this.chZeitSoll.Index].Font = fontBoldItalic;
                        agBearbeiten.SubItems[this.chZeitSoll.Index].Text = WertEinheit.Time2String(tpMax, PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
                        agBearbeiten.SubItems[this.chZeitSoll.Index].Tag = tpMax;
                        agBearbeiten.SubItems[this.chZeitSoll.Index].Font = fontBoldItalic;

                        // The resource group's planned time is setup plus processing, formatted up
                        // to the configured largest time unit.
                        agRes.SubItems[this.chZeitSoll.Index].Text = WertEinheit.Time2String(tpMax + ts, PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
                        agRes.SubItems[this.chZeitSoll.Index].Tag = tpMax + ts;
                        agRes.SubItems[this.chZeitSoll.Index].Font = fontBoldItalic;

                        // The work step's planned time equals that of its resource group.
                        // Materials and subassemblies carry no time.
                        ag.SubItems[this.chZeitSoll.Index].Text = WertEinheit.Time2String(tpMax + ts, PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
                        ag.SubItems[this.chZeitSoll.Index].Tag = tpMax + ts;
                        ag.SubItems[this.chZeitSoll.Index].Font = fontBoldItalic;


                        // Actual time is summed from the parent rows, whose Tags
                        // AppendRessourcenItem set earlier; values of another unit category are
                        // skipped.
                        WertEinheit varWE = new WertEinheit(0, EinheitenTabelle.GetEinheitByID(11));
                        // Each parent's time Tag holds the longest single resource time, as set by
                        // AppendRessourcenItem, and the two are added here.
                        WertEinheit tmp = agRüsten.SubItems[this.chZeitIst.Index].Tag as WertEinheit;
                        if (tmp != null && tmp.AktEinheit.Kategorie == EinheitKategorie.Zeit)
                            varWE += tmp;
                        tmp = agBearbeiten.SubItems[this.chZeitIst.Index].Tag as WertEinheit;
                        if (tmp != null && tmp.AktEinheit.Kategorie == EinheitKategorie.Zeit)
                            varWE += tmp;

                        agRes.SubItems[this.chZeitIst.Index].Text = WertEinheit.Time2String(varWE, PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
                        agRes.SubItems[this.chZeitIst.Index].Tag = varWE;
                        agRes.SubItems[this.chZeitIst.Index].Font = fontBoldItalic;

                        ag.SubItems[this.chZeitIst.Index].Text = WertEinheit.Time2String(varWE, PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
                        ag.SubItems[this.chZeitIst.Index].Tag = varWE;
                        ag.SubItems[this.chZeitIst.Index].Font = fontBoldItalic;


                    }
                    #endregion

                    // Setup and processing become the children of the resource group, in that
                    // order.
                    agRes.Items.Add(agRüsten);
                    agRes.Items.Add(agBearbeiten);
                    // Planned resource cost is the sum of the factored setup and processing sums.
                    agRes.SubItems[this.chKostenSoll.Index].Text = Sprachtools.Translate("{0} {1}", (kostenBearbeiten + kostenRüsten).ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS), this.wkz);

                    // Actual resource cost is the two parent Tags, which include staff and machine
                    // reports and tool rows.
                    agRes.SubItems[this.chKostenIst.Index].Text = Sprachtools.Translate("{0} {1}", ((decimal)agBearbeiten.Tag + (decimal)agRüsten.Tag).ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS), this.wkz);

                    if ((decimal)agBearbeiten.Tag + (decimal)agRüsten.Tag > (kostenBearbeiten + kostenRüsten) + (decimal)0.00005)
                    {
                        agRes.SubItems[this.chKostenIst.Index].BackColor = Color.Red;
                    }
                    else if ((decimal)agBearbeiten.Tag + (decimal)agRüsten.Tag <= (kostenBearbeiten + kostenRüsten) + (decimal)0.00005)
                    {
                        agRes.SubItems[this.chKostenIst.Index].BackColor = this.colorGreen;
                    }

                    // Yellow flags a group that is on budget overall while setup or processing
                    // alone overran.
                    if (agRes.SubItems[this.chKostenIst.Index].BackColor == this.colorGreen)
                    {
                        if (agRüsten.SubItems[this.chKostenIst.Index].BackColor == Color.Red || agBearbeiten.SubItems[this.chKostenIst.Index].BackColor == Color.Red)
                        {
                            agRes.SubItems[this.chKostenIst.Index].BackColor = Color.Yellow;
                        }
                    }

                    // Recorded for the work-step yellow check. Yellow here counts as well as red.
                    colorResourcen = agRes.SubItems[this.chKostenIst.Index].BackColor;

                    // The resource group enters the work-step sums with its planned sums and with
                    // the actual values from the parents' Tags.
                    kostenArbeitsGangSoll += kostenRüsten + kostenBearbeiten;
                    kostenArbeitsGangIst += (decimal)agBearbeiten.Tag + (decimal)agRüsten.Tag;
                    ag.Items.Add(agRes);
                    #endregion

                    #region AG-Materialien
                    // Material group row. Its sums are built from the material positions that have
                    // a pre-calculation entry.
                    TreeListViewItem agMat = new TreeListViewItem(new string[this.tlvNachKalkulation.Columns.Count], false);
                    agMat.Items.Sortable = false;
                    agMat.SubItems[this.chEmpty.Index].Text = Sprachtools.Translate("Materialien");
                    agMat.SubItems[this.chEmpty.Index].Font = fontBoldItalic;

                    decimal kostenMaterialienSoll = 0;
                    decimal kostenMaterialienIst = 0;

                    // A material position with no matching pre-calculation entry is skipped
                    // entirely and adds nothing to either sum.
                    foreach (MaterialPosition matPos in techPos.MaterialCollection)
                    {
                        // Actual material cost for a direct item is the reported quantity in the
                        // pre-calculation unit times its purchase price; otherwise it is the sum
                        // of the stock lots' quantity times price per purchase unit.
                        FertigungsauftragPosition matFap = Fertigungsauftrag.FindMatBgFapByMatPos(matPos, this.auftrag.GetAllePositionen());
                        // Stock lots booked to the material's order position. They are used only
                        // when the material is not a direct article.
                        ArrayList einzelEKs = matFap.LagerEinzelObjekte;
                        KalkMatGrundlagen kMatGrundlage = this.FindKalkMatGrundlageByMatPos(matPos, kAG.KalkMaterialien);
                        if (kMatGrundlage != null)
                        {

                            #region Preise ermitteln


                            bool bEKInVK;
                            // Returns a conversion factor and reports through the out flag whether
                            // the purchase price is given in the sales unit. The flag picks the
                            // conversion used below.
                            decimal ekManuelleEKEK = (kMatGrundlage.GetEKLzuVK(out bEKInVK));
                            decimal kostenMatIstSumme;
                            kostenMatIstSumme = 0;
                            // Planned material cost comes directly from the pre-calculation entry.
                            decimal kostenMatSollSumme = kMatGrundlage.Kosten;

                            if (matPos.IsDirektArtikel)
                            {
                                // Example: 12 reported in the pre-calculation unit at an EK of 3
                                // gives 36 before the material factor.
                                kostenMatIstSumme = matFap.IstMengeKorrigiert.Convert(kMatGrundlage.MengeFix.AktEinheit).Wert * kMatGrundlage.EK;

                            }
                            else
                            {
                                foreach (LagerEinzelobjekt lEinzelobjekt in einzelEKs)
                                {
                                    // Example: a lot of 50 at an EKP of 20 per EKMenge of 10 gives
                                    // 50 * 20 / 10 = 100. An EKMenge of 0 throws here, outside the
                                    // try below.
                                    decimal tmpKostenMaterial = lEinzelobjekt.Menge * lEinzelobjekt.EKP / matPos.Artikel.BasisArtikel.EKMenge;
                                    kostenMatIstSumme += tmpKostenMaterial;

                                }
                            }
                            // The factor goes on both sides, so the comparison below stays like
                            // for like.
                            kostenMatIstSumme *= this.materialFaktor;
                            kostenMatSollSumme *= this.materialFaktor;


                            // Turns the cost into the production unit by dividing through the
                            // conversion factors. NullSicher replaces factors that are zero or
                            // negative with 1, and a null article in the chain leaves the
                            // unconverted value.
                            try
                            {
                                // When the purchase price is stated in the sales unit, the factor
                                // returned by GetEKLzuVK is used in place of the purchase-to-stock
                                // factor; if that factor is zero the division throws, and this
                                // catch does not handle it.
                                if (bEKInVK)
                                    kostenMatIstSumme = kostenMatIstSumme / (ekManuelleEKEK * NullSicher(matFap.WaWiArtikel.BasisArtikel.FaktorLagerZuPPS));
                                else
                                {
                                    // Example: 100 with a purchase-to-stock factor of 2 and a
                                    // stock-to-production factor of 5 gives 100 / (2 * 5) = 10.
                                    // Factors of 0 or less count as 1.
                                    kostenMatIstSumme = kostenMatIstSumme / (NullSicher(matFap.WaWiArtikel.BasisArtikel.FaktorEkZuLagerZurBerechnung) * NullSicher(matFap.WaWiArtikel.BasisArtikel.FaktorLagerZuPPS));
                                }
                            }
                            catch (NullReferenceException)
                            {

                            }

                            #endregion
                            // One row per material, showing planned and actual cost in bold.
                            TreeListViewItem matErg = new TreeListViewItem(new string[this.tlvNachKalkulation.Columns.Count], false);
                            matErg.Items.Sortable = false;
                            matErg.SubItems[this.chNummer.Index].Text = matPos.PrintNummer;
                            matErg.SubItems[this.chBezeichnung.Index].Text = matPos.PrintBezeichnung;
                            matErg.SubItems[this.chKostenSoll.Index].Text = Sprachtools.Translate("{0} {1}", kostenMatSollSumme.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS), this.wkz);
                            matErg.SubItems[this.chKostenSoll.Index].Font = fontBoldItalic;
                            matErg.SubItems[this.chKostenIst.Index].Text = Sprachtools.Translate("{0} {1}", kostenMatIstSumme.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS), this.wkz);
                            matErg.SubItems[this.chKostenIst.Index].Font = fontBoldItalic;

                            // Each material row is compared on its own, with the same tolerance as
                            // the other groups.
                            if (kostenMatIstSumme > kostenMatSollSumme + (decimal)0.00005)
                            {
                                matErg.SubItems[this.chKostenIst.Index].BackColor = Color.Red;
                            }
                            else if (kostenMatIstSumme <= kostenMatSollSumme + (decimal)0.00005)
                            {
                                matErg.SubItems[this.chKostenIst.Index].BackColor = this.colorGreen;
                            }

                            // Material sums enter the group totals after the factor has been
                            // applied on both sides.
                            kostenMaterialienSoll += kostenMatSollSumme;
                            kostenMaterialienIst += kostenMatIstSumme;

                            agMat.Items.Add(matErg);
                        }
                    }

                    agMat.SubItems[this.chKostenSoll.Index].Text = Sprachtools.Translate("{0} {1}", kostenMaterialienSoll.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS), this.wkz);
                    agMat.SubItems[this.chKostenSoll.Index].Font = fontBoldItalic;
                    agMat.SubItems[this.chKostenIst.Index].Text = Sprachtools.Translate("{0} {1}", kostenMaterialienIst.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS), this.wkz);
                    agMat.SubItems[this.chKostenIst.Index].Font = fontBoldItalic;

                    if (kostenMaterialienIst > kostenMaterialienSoll + (decimal)0.00005)
                    {
                        agMat.SubItems[this.chKostenIst.Index].BackColor = Color.Red;
                    }
                    else if (kostenMaterialienIst <= kostenMaterialienSoll + (decimal)0.00005)
                    {
                        agMat.SubItems[this.chKostenIst.Index].BackColor = this.colorGreen;
                    }

                    // Recorded for the work-step yellow check. Only red matters for materials.
                    colorMaterial = agMat.SubItems[this.chKostenIst.Index].BackColor;

                    // The material group adds to the work-step sums whether or not any rows were
                    // built. With no rows it adds 0.
                    kostenArbeitsGangSoll += kostenMaterialienSoll;
                    kostenArbeitsGangIst += kostenMaterialienIst;

                    ag.Items.Add(agMat);
                    #endregion AG-Materialien

                    #region AG-Baugruppen
                    // Subassembly group row, built the same way as the material group but with
                    // costs scaled by the share produced.
                    TreeListViewItem agBG = new TreeListViewItem(new string[this.tlvNachKalkulation.Columns.Count], false);
                    agBG.Items.Sortable = false;
                    agBG.SubItems[this.chEmpty.Index].Text = Sprachtools.Translate("Baugruppen");
                    agBG.SubItems[this.chEmpty.Index].Font = fontBoldItalic;

                    decimal kostenBGSoll = 0;
                    decimal kostenBGIst = 0;

                    foreach (BaugruppenPosition bgPos in techPos.BaugruppenCollection)
                    {
                        // The order position for the subassembly is found by the same lookup the
                        // material rows use.
                        FertigungsauftragPosition bgFap = Fertigungsauftrag.FindMatBgFapByMatPos(bgPos, this.auftrag.GetAllePositionen());
                        // A subassembly with no pre-calculation entry, matched by number only, is
                        // left out.
                        KalkBgGrundlagen kBGGrundlage = this.FindKalkBgGrundlageByBgPos(bgPos, kAG.KalkBaugruppen);
                        if (kBGGrundlage != null)
                        {
                            decimal kostenBGIstSumme = 0;
                            decimal kostenBGSollSumme = kBGGrundlage.Kosten;

                            string ugZ = "";
                            // The description shows where a subassembly came from: taken from
                            // stock, or the sub-order whose parent material position matches this
                            // position.
                            if (kBGGrundlage.Baugruppenbezugsart == BaugruppenBezugsArt.Lagerentnahme)
                            {
                                // The text is used as it is and is not translated, unlike the
                                // other row labels.
                                ugZ = "Lagerentnahme ";
                            }
                            else
                            {
                                foreach (Fertigungsauftrag uafertigungsauftrag in auftrag.UnterAufträge)
                                {
                                    // Stops at the first sub-order whose parent material position
                                    // matches. If none matches, ugZ stays empty.
                                    if (uafertigungsauftrag.ParentMatPosID == bgFap.TechPosMatZuordnungID)
                                    {
                                        ugZ = "UA" + uafertigungsauftrag.AuftragNummer + ": ";
                                        break;
                                    }
                                }
                            }

                            // Actual subassembly cost scales planned cost by the share produced.
                            // Example: 8 of 10 at 200 gives 160. A planned quantity of 0 leaves
                            // the actual cost at 0.
                            if (bgFap.SollMenge.Wert != 0)
                                kostenBGIstSumme = (bgFap.IstMengeKorrigiert.Wert / bgFap.SollMenge.Wert * kBGGrundlage.Kosten);

                            // The material factor also applies to subassemblies, on both sides of
                            // the comparison.
                            kostenBGIstSumme *= materialFaktor;
                            kostenBGSollSumme *= materialFaktor;

                            TreeListViewItem agErg = new TreeListViewItem(new string[this.tlvNachKalkulation.Columns.Count], false);
                            // The description reads "<source><actual> von <planned>", with
                            // quantities in the quantity-decimals format.
                            agErg.SubItems[this.chBeschreibung.Index].Text = ugZ + bgFap.IstMengeKorrigiert.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) + " von " + bgFap.SollMenge.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);
                            agErg.Items.Sortable = false;
                            agErg.SubItems[this.chNummer.Index].Text = bgPos.Nummer;
                            agErg.SubItems[this.chBezeichnung.Index].Text = bgPos.Bezeichnung;
                            agErg.SubItems[this.chKostenSoll.Index].Text = Sprachtools.Translate("{0} {1}", kostenBGSollSumme.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS), this.wkz);
                            agErg.SubItems[this.chKostenSoll.Index].Font = fontBoldItalic;
                            agErg.SubItems[this.chKostenIst.Index].Text = Sprachtools.Translate("{0} {1}", kostenBGIstSumme.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS), this.wkz);
                            agErg.SubItems[this.chKostenIst.Index].Font = fontBoldItalic;
                            if (kostenBGIstSumme > kostenBGSollSumme + (decimal)0.00005)
                            {
                                agErg.SubItems[this.chKostenIst.Index].BackColor = Color.Red;
                            }
                            else if (kostenBGIstSumme <= kostenBGSollSumme + (decimal)0.00005)
                            {
                                agErg.SubItems[this.chKostenIst.Index].BackColor = this.colorGreen;
                            }

                            kostenBGSoll += kostenBGSollSumme;
                            kostenBGIst += kostenBGIstSumme;

                            agBG.Items.Add(agErg);
                        }
                    }

                    // Group sums for planned and actual subassembly cost, shown bold on the group
                    // row.
                    agBG.SubItems[this.chKostenSoll.Index].Text = Sprachtools.Translate("{0} {1}", kostenBGSoll.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS), this.wkz);
                    agBG.SubItems[this.chKostenSoll.Index].Font = fontBoldItalic;
                    agBG.SubItems[this.chKostenIst.Index].Text = Sprachtools.Translate("{0} {1}", kostenBGIst.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS), this.wkz);
                    agBG.SubItems[this.chKostenIst.Index].Font = fontBoldItalic;

                    if (kostenBGIst > kostenBGSoll + (decimal)0.00005)
                    {
                        agBG.SubItems[this.chKostenIst.Index].BackColor = Color.Red;
                    }
                    else if (kostenBGIst <= kostenBGSoll + (decimal)0.00005)
                    {
                        agBG.SubItems[this.chKostenIst.Index].BackColor = this.colorGreen;
                    }

                    // Recorded for the work-step yellow check. Only red matters for subassemblies.
                    colorBG = agBG.SubItems[this.chKostenIst.Index].BackColor;

                    // Subassemblies are the last in-house group added to the work step.
                    kostenArbeitsGangSoll += kostenBGSoll;
                    kostenArbeitsGangIst += kostenBGIst;

                    ag.Items.Add(agBG);
                    #endregion AG-Baugruppen
                }
                else
                {
                    #region AG-Fremdleistung
                    // Subcontract row. Its children are one invoice row per invoice and one
                    // open-quantity row per assigned order.
                    TreeListViewItem agFle = new TreeListViewItem(new string[this.tlvNachKalkulation.Columns.Count], false);
                    agFle.SubItems[this.chNummer.Index].Text = kAG.KalkFremdleistung.ArtikelNummer;
                    agFle.SubItems[this.chBezeichnung.Index].Text = kAG.KalkFremdleistung.ArtikelBezeichnung;
                    agFle.SubItems[this.chKostenSoll.Index].Text = Sprachtools.Translate("{0} {1}", kAG.KalkFremdleistung.Kosten.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS), this.wkz);
                    agFle.SubItems[this.chEmpty.Index].Text = Sprachtools.Translate("Belege");
                    agFle.SubItems[this.chEmpty.Index].Font = fontBoldItalic;

                    agFle.SubItems[this.chKostenSoll.Index].Font = fontBoldItalic;

                    // Found by technology position ID. The subcontract assignments are read from
                    // this position.
                    FertigungsauftragPosition fap = this.auftrag.FindFapByTechPosID(techPos.ID);
                    decimal fremdBestellzuordPosKosten = 0;
                    // Planned subcontract cost always enters the total with its factor, even when
                    // no orders are assigned.
                    kostenArbeitsGangSoll += kAG.KalkFremdleistung.Kosten * fremdleistungFaktor;
                    // Without any assigned order no receipt rows are added and actual cost stays
                    // 0; the row is not added to the tree, so only the work step shows the planned
                    // sum.
                    if (fap.Fremdleistungen.Count != 0)
                    {
                        decimal FremdBestellmengezuordnung = 0;
                        // Each assigned order adds its invoiced amounts and the value of its still
                        // open quantity to the actual cost.
                        foreach (Fremdleistung.Fremdleistung fl in fap.Fremdleistungen)
                        {
                            decimal wevolltot = 0;

                            decimal kostenNachFremdPot = 0;
                            decimal kostenNachFremdAls = 0;

                            // Cache is cleared so that invoice amounts are read fresh.
                            fl.ClearCache();
                            // Total quantity ordered across all assigned orders. It is compared
                            // with the planned quantity for the yellow case below.
                            FremdBestellmengezuordnung += fl.BestellArtikelPosition.Menge;

                            // Open-quantity row for this order. It shows "-" as cost unless some
                            // ordered quantity is not yet covered by invoices.
                            TreeListViewItem agOffeneMenge = new TreeListViewItem(new string[this.tlvNachKalkulation.Columns.Count], false);
                            agOffeneMenge.SubItems[this.chNummer.Index].Text = Sprachtools.Translate("BE") + fl.BestellArtikelPosition.Beleg.BelegNummer;
                            agOffeneMenge.SubItems[this.chBezeichnung.Index].Text = Sprachtools.Translate("noch offene Mengen * Preis aus Bestellung");
                            agOffeneMenge.SubItems[this.chKostenIst.Index].Text = "-";
                            // The described open quantity comes from the order position's
                            // InRechnung value, while the cost below uses the summed invoice
                            // quantities.
                            agOffeneMenge.SubItems[this.chBeschreibung.Index].Text = (fl.BestellArtikelPosition.Menge - fl.BestellArtikelPosition.InRechnung).ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS)
                                                        + " " + auftrag.Sollmenge.AktEinheit.Bezeichnung + " * " + (fl.BestellArtikelPosition.EinzelPreis / fl.BestellArtikelPosition.BasisArtikel.EKMenge).ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) + " "
                                                        + fl.BestellArtikelPosition.Beleg.Währung.WKZ;

                            // Invoiced amounts count at their net total; the invoice rows carry
                            // the invoice's own currency symbol, not the company currency.
                            foreach (FolgeArtikelPosition fap32 in BelegSuche.FolgeBelegPositionenFinden(fl.BestellArtikelPosition.ID, BelegTyp.ReimportFremdleistung))
                            {
                                // Invoiced quantity and net amount of this order, summed over its
                                // follow-up receipts.
                                wevolltot += fap32.Menge;
                                kostenNachFremdPot += fap32.GesamtPreisNetto;

                                TreeListViewItem agFremdleistungsOP = new TreeListViewItem(new string[this.tlvNachKalkulation.Columns.Count], false);
                                agFremdleistungsOP.SubItems[this.chNummer.Index].Text = Sprachtools.Translate("RE") + fap32.Beleg.BelegNummer;
                                agFremdleistungsOP.SubItems[this.chBezeichnung.Index].Text = Sprachtools.Translate("Menge in Rechnungen");
                                agFremdleistungsOP.SubItems[this.chKostenIst.Index].Text = Sprachtools.Translate("{0} {1}", fap32.GesamtPreisNetto.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS), fap32.Beleg.Währung.WKZ);
                                agFremdleistungsOP.SubItems[this.chBeschreibung.Index].Text = fap32.Menge.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS)
                                                            + auftrag.Sollmenge.AktEinheit.Bezeichnung + " * " + (fap32.EinzelPreis).ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) + " "
                                                            + fap32.Beleg.Währung.WKZ;

                                // Invoice rows are added before the order's open-quantity row, so
                                // each order's invoices come first under the subcontract row.
                                agFle.Items.Add(agFremdleistungsOP);
                            }
                            // Quantity ordered but not yet invoiced is valued at the order price
                            // per purchase unit. Example: 100 ordered, 60 invoiced, 2.50 per unit
                            // gives 40 * 2.50 = 100.
                            if (wevolltot < fl.BestellArtikelPosition.Menge)
                            {
                                kostenNachFremdAls = (fl.BestellArtikelPosition.Menge - wevolltot) * (fl.BestellArtikelPosition.EinzelPreis / fl.BestellArtikelPosition.BasisArtikel.EKMenge);
                                agOffeneMenge.SubItems[this.chKostenIst.Index].Text = Sprachtools.Translate("{0} {1}", kostenNachFremdAls.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS), this.wkz);
                            }

                            // The order's actual cost is invoiced net amount plus the value of the
                            // open quantity.
                            fremdBestellzuordPosKosten += kostenNachFremdPot + kostenNachFremdAls;
                            agFle.Items.Add(agOffeneMenge);
                        }
                        // The factor goes into the work step total but not into the displayed row
                        // value or its colour check.
                        kostenArbeitsGangIst += fremdBestellzuordPosKosten * fremdleistungFaktor;

                        // The row shows the actual cost without the subcontract factor and
                        // compares it with the planned cost without the factor.
                        agFle.SubItems[this.chKostenIst.Index].Text = Sprachtools.Translate("{0} {1}", fremdBestellzuordPosKosten.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS), this.wkz);

                        agFle.SubItems[this.chKostenIst.Index].Font = fontBoldItalic;

                        // Example: planned 500, actual 450, 80 ordered against a planned quantity
                        // of 100 gives yellow. 100 ordered gives green, and 520 actual gives red.
                        if (fremdBestellzuordPosKosten > kAG.KalkFremdleistung.Kosten + (decimal)0.00005)
                        {
                            agFle.SubItems[this.chKostenIst.Index].BackColor = Color.Red;
                        }
                        else if (fremdBestellzuordPosKosten <= kAG.KalkFremdleistung.Kosten + (decimal)0.00005 && FremdBestellmengezuordnung < fap.SollMenge.Wert)
                        {
                            agFle.SubItems[this.chKostenIst.Index].BackColor = Color.Yellow;
                        }
                        else
                        {
                            agFle.SubItems[this.chKostenIst.Index].BackColor = this.colorGreen;
                        }
                        // Recorded for the work-step yellow check. Only red matters for
                        // subcontracting.
                        colorFremdleistung = agFle.SubItems[this.chKostenIst.Index].BackColor;

                        // The description "Fremdleistung" marks the work step as subcontracted
                        // only when orders are assigned.
                        ag.SubItems[this.chBeschreibung.Index].Text = Sprachtools.Translate("Fremdleistung");
                        ag.Items.Add(agFle);
                    }
                    #endregion AG-Fremdleistung
                }

                #region AG-Gesamt
                // The work-step row shows the sums of all its groups, with factors applied as each
                // group added them.
                ag.SubItems[this.chKostenSoll.Index].Text = Sprachtools.Translate("{0} {1}", kostenArbeitsGangSoll.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS), this.wkz);
                ag.SubItems[this.chKostenSoll.Index].Font = fontBoldItalic;
                ag.SubItems[this.chKostenIst.Index].Text = Sprachtools.Translate("{0} {1}", kostenArbeitsGangIst.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS), this.wkz);
                ag.SubItems[this.chKostenIst.Index].Font = fontBoldItalic;

                // The work step itself is red when its actual sum exceeds its planned sum beyond
                // the tolerance.
                if (kostenArbeitsGangIst > kostenArbeitsGangSoll + (decimal)0.00005)
                {
                    ag.SubItems[this.chKostenIst.Index].BackColor = Color.Red;
                }
                else if (kostenArbeitsGangIst <= kostenArbeitsGangSoll + (decimal)0.00005)
                {
                    ag.SubItems[this.chKostenIst.Index].BackColor = this.colorGreen;
                }

                // A green work step turns yellow when any sub-group is red, or the resources are
                // yellow, so overruns hidden by savings elsewhere still show.
                if (ag.SubItems[this.chKostenIst.Index].BackColor == this.colorGreen)
                {
                    if (agFix.SubItems[this.chKostenIst.Index].BackColor == Color.Red || ((kAG.KalkFremdleistung == null) && ((colorResourcen == Color.Yellow) || (colorResourcen == Color.Red) || (colorMaterial == Color.Red) || (colorBG == Color.Red))) || ((kAG.KalkFremdleistung != null) && (colorFremdleistung == Color.Red)))
                    {
                        ag.SubItems[this.chKostenIst.Index].BackColor = Color.Yellow;
                    }
                }
                #endregion AG-Gesamt

                // Each work step adds to the order totals once. The totals were zeroed at the
                // start of this method.
                this.kostenGesamtAuftragSoll += kostenArbeitsGangSoll;
                this.kostenGesamtAuftragIst += kostenArbeitsGangIst;

                // The finished work step is appended, so tree order follows technology order.
                tlvic.Add(ag);
            }



            // Order totals go into the summary boxes, formatted with the price decimals set in
            // Init.
            this.dtbGesamtSoll.Value = this.kostenGesamtAuftragSoll;
            this.dtbGesamtIst.Value = this.kostenGesamtAuftragIst;

            string mengenFormat = "n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS;
            // Planned and actual order quantities are rounded to whole numbers for display, then
            // formatted with the quantity decimals.
            this.tbSollMenge.Text = this.Aufrunden(auftrag.LetztePosition.SollMenge).ToString(mengenFormat); //gesamt SollMenge
            this.tbIstMenge.Text = this.Aufrunden(auftrag.LetztePosition.IstMengeKorrigiert).ToString(mengenFormat);	//gesamt IstMenge
            // The quantity difference is planned minus actual, not rounded, in the planned
            // quantity's unit.
            this.tbDifferenz.Text = new WertEinheit(auftrag.LetztePosition.SollMenge.Wert - auftrag.LetztePosition.IstMengeKorrigiert.Wert, auftrag.LetztePosition.SollMenge.AktEinheit).ToString(mengenFormat);

            // Unit costs are only set when both quantities are non-zero; otherwise the boxes keep
            // their earlier values. Planned unit cost divides by the tier quantity, actual by the
            // reported good quantity.
            if (auftrag.MengeGesamt.Wert != 0 && auftrag.LetztePosition.IstMengeKorrigiert.Wert != 0)
            {
                this.dtbStückSoll.Value = this.kostenGesamtAuftragSoll / this.sollMengeAusVorkalkulation;
                this.dtbStückIst.Value = this.kostenGesamtAuftragIst / auftrag.LetztePosition.IstMengeKorrigiert.Wert;
            }

            // The differences are computed from the box values, so a later change to a box needs
            // these lines to run again.
            this.dtbGesamtDifferenz.Value = this.dtbGesamtSoll.Value - this.dtbGesamtIst.Value;
            this.dtbStückDifferenz.Value = this.dtbStückSoll.Value - this.dtbStückIst.Value;

            // Difference is planned minus actual, so red means a negative value, that is actual
            // over planned.
            if (this.dtbGesamtDifferenz.Value < -(decimal)0.00005)
                this.dtbGesamtDifferenz.BackColor = Color.Red;
            else
                this.dtbGesamtDifferenz.BackColor = this.colorGreen;

            if (this.dtbStückDifferenz.Value < -(decimal)0.00005)
                this.dtbStückDifferenz.BackColor = Color.Red;
            else
                this.dtbStückDifferenz.BackColor = this.colorGreen;

            // Bold font for all six summary boxes, replacing the designer's regular font.
            this.dtbGesamtSoll.Font = fontBoldItalic;
            this.dtbGesamtIst.Font = fontBoldItalic;
            this.dtbGesamtDifferenz.Font = fontBoldItalic;
            this.dtbStückSoll.Font = fontBoldItalic;
            this.dtbStückIst.Font = fontBoldItalic;
            this.dtbStückDifferenz.Font = fontBoldItalic;

            // An empty string tells Init that the tree was built without a mismatch.
            return "";
        }

        /// <summary>
        /// Example: 12.4 becomes 12. The unit is kept.
        /// </summary>
        private WertEinheit Aufrunden(WertEinheit we)
        {
            // Rounds quantities to whole numbers for display.
            return new WertEinheit(FMath.Round(we.Wert, 0, FMath.RoundMode.mathematisch), we.AktEinheit);
        }

        /// <summary>
        /// Marks the match as Nachkalkuliert so that a later call skips it, and searches
        /// subassembly steps recursively.
        /// </summary>
        private KalkAGGrundlagen FindKalkAGGrundlageByTechPos(TechnologiePosition techPos, ArrayList kalkAGGrundlagen)
        {
            // Matches on the work step's number and description together, and skips entries
            // already marked Nachkalkuliert.
            foreach (KalkAGGrundlagen kAG in kalkAGGrundlagen)
            {
                if ((kAG.Nummer == techPos.Arbeitsgang.Nummer) && (kAG.Bezeichnung == techPos.Arbeitsgang.Bezeichnung) && !kAG.Nachkalkuliert)
                {
                    kAG.Nachkalkuliert = true;
                    return kAG;
                }
                // When an entry does not match, the work steps of its subassemblies are searched
                // before the next entry, so the search is depth-first.
                foreach (KalkBgGrundlagen kBg in kAG.KalkBaugruppen)
                {
                    KalkAGGrundlagen tmp = this.FindKalkAGGrundlageByTechPos(techPos, kBg.KalkArbeitsgänge);
                    if (tmp != null) return tmp;
                }
            }
            return null;
        }
        private KalkResGrundlagen FindKalkResGrundlageByEigenleistungRessource(PPS.Planung.Arbeitsgänge.EigenleistungRessourcen elr, List<KalkResGrundlagen> kalkResGrundlagen)
        {
            // Nothing here sets Nachkalkuliert, so repeated calls for the same resource return the
            // same entry. The tool rows use this to look up the entry again.
            foreach (KalkResGrundlagen krg in kalkResGrundlagen)
            {
                // Takes the first entry not yet marked Nachkalkuliert; it throws instead of
                // returning null, so callers need no null check.
                if ((krg.Nummer == elr.Ressource.Nummer) && (krg.RessourcenTyp == elr.Ressource.StrukturTyp) && !krg.Nachkalkuliert)
                {
                    return krg;
                }
            }
            throw new ApplicationException(Sprachtools.Translate("Vorkalkulation instabil zur momentanen Struktur des Fertigungsauftrags! Eine neue Vorkalkulation könnte dieses Problem beheben!"));
        }

        private KalkMatGrundlagen FindKalkMatGrundlageByMatPos(MaterialPosition matPos, List<KalkMatGrundlagen> kalkMatGrundlagen)
        {
            foreach (KalkMatGrundlagen kMat in kalkMatGrundlagen)
            {
                // Matches on work step and variant; null means no planned value and the material
                // row is left out.
                if ((matPos.TechPosID == kMat.TechPosID) && (matPos.VariantenID == kMat.VariantenID) && !kMat.Nachkalkuliert)
                {
                    return kMat;
                }
            }
            return null;
        }

        private KalkBgGrundlagen FindKalkBgGrundlageByBgPos(BaugruppenPosition bgPos, List<KalkBgGrundlagen> kalkBGGrundlagen)
        {
            // Subassemblies match on number only. The first entry not yet marked Nachkalkuliert
            // wins, and null means the row is left out.
            foreach (KalkBgGrundlagen kBG in kalkBGGrundlagen)
            {
                if ((kBG.Nummer == bgPos.Nummer) && !kBG.Nachkalkuliert)
                {
                    return kBG;
                }
            }
            return null;
        }


        /// <summary>
        /// Fügt die Ressourcen in den entsprechenden Liste des übergebenen treeviews ein
        /// </summary>
        /// <param name="techPos">Arbeitsgang mit dessen Ressourcen initialisiert werden soll</param>
        /// <param name="agStatus">Status der Ressourcenungsmeldung (Soll, Rüstzeit, Fertigzeit)</param>
        /// <param name="tlvicRüsten">TreeListViewItemCollection (Node) für den AGRüsten (Ressourcen-Node)</param>
        /// <param name="tlvicBearbeiten">TreeListViewItemCollection (Node) für den AGBearbeiten (Ressourcen-Node)</param>
        private void AppendRessourcenItem(TechnologiePosition techPos, ArbeitsgangStatus agStatus, TreeListViewItemCollection tlvicRüsten, TreeListViewItemCollection tlvicBearbeiten)
        {
            // The history of this position is the source of every actual resource row built here.
            FertigungsauftragPosition fap = this.auftrag.FindFapByTechPosID(techPos.ID);
            if (fap == null)
            {
                throw new ApplicationException(Sprachtools.Translate("Fertigungsauftragpositionen inkonsistent zur Technologie"));
            }

            // Rows are collected in local collections and added to the parents only at the end,
            // after their sums are set.
            TreeListViewItemCollection rüsten = new TreeListViewItemCollection();
            TreeListViewItemCollection bearbeiten = new TreeListViewItemCollection();

            // Cost rates are read once per resource ID and reused for every report. Staff and
            // machines keep a dictionary each, since both kinds number their IDs from 1.
            Dictionary<int, decimal[]> ResUreproFertmelKostenDaten = new Dictionary<int, decimal[]>();
            Dictionary<int, decimal[]> MaschKostenDaten = new Dictionary<int, decimal[]>();
            // First pass over the history: fetches the cost rates once for each staff member and
            // machine that appears in a setup or processing report.
            foreach (FertigungsauftragHistory fhRes in fap.History)
            {
                if (fhRes.Status == ArbeitsgangStatus.Rüstzeit || fhRes.Status == ArbeitsgangStatus.Zeiterfassung)
                {
                    // The dictionary key is the staff ID. The rates array comes from
                    // GetKostenForRessource for this step and staff member.
                    if (fhRes.IstPersonaleintrag && !ResUreproFertmelKostenDaten.ContainsKey(fhRes.ArbeitskraftID))
                        ResUreproFertmelKostenDaten.Add(fhRes.ArbeitskraftID, NachKalkulation.GetKostenForRessource(techPos, new Arbeitskraft(fhRes.ArbeitskraftID)));
                    if (fhRes.IstMaschineneintrag && !MaschKostenDaten.ContainsKey(fhRes.MaschinenID))
                        MaschKostenDaten.Add(fhRes.MaschinenID, NachKalkulation.GetKostenForRessource(techPos, new Maschine(fhRes.MaschinenID)));
                }
            }

            // Second pass: turns each setup or processing report into a row under its staff member
            // or machine. Other statuses are ignored.
            foreach (FertigungsauftragHistory fh in fap.History)
            {
                // Setup reports go under the setup parent, and no fixed-cost row is added for
                // them.
                if (fh.Status == ArbeitsgangStatus.Rüstzeit)
                {
                    if (fh.IstPersonaleintrag)
                    {
                        // A new staff object is built from the report's ID. Its header ID decides
                        // which existing title row the report joins.
                        Arbeitskraft arbeitskraft = new Arbeitskraft(fh.ArbeitskraftID);
                        // Always present, because the first pass added every staff ID found in
                        // setup and processing reports.
                        decimal[] kostendaten = ResUreproFertmelKostenDaten[fh.ArbeitskraftID];
                        TreeListViewItem ressTitelItem = null;
                        // Reports of the same staff member, compared by RessourcenHeaderID, share
                        // one title row.
                        foreach (TreeListViewItem tlvi in rüsten)
                        {
                            if (tlvi.Tag is Arbeitskraft)
                                if (((tlvi.Tag as Arbeitskraft).RessourcenHeaderID == arbeitskraft.RessourcenHeaderID))
                                {
                                    ressTitelItem = tlvi;
                                    break;
                                }
                        }
                        if (ressTitelItem == null)
                        {//noch nicht vorhanden
                            ressTitelItem = new TreeListViewItem(new string[this.tlvNachKalkulation.Columns.Count], false);
                            ressTitelItem.Items.Sortable = false;
                            ressTitelItem.SubItems[this.chNummer.Index].Text = arbeitskraft.Nummer;
                            ressTitelItem.SubItems[this.chBezeichnung.Index].Text = arbeitskraft.Bezeichnung;
                            ressTitelItem.SubItems[this.chBezeichnung.Index].Font = fontBoldItalic;
                            ressTitelItem.Tag = arbeitskraft;
                            rüsten.Add(ressTitelItem);
                        }

						TreeListViewItem resultItem_I = new TreeListViewItem(new string[this.tlvNachKalkulation.Columns.Count], false);
						resultItem_I.Items.Sortable = false;
                        // The label tells a BDE report apart from a manual soll-ist entry.
                        if (fh.BDEEingabe == true)
                        {
                            resultItem_I.SubItems[this.chBezeichnung.Index].Text = Sprachtools.Translate("BDE-Meldung");
                        } else
                        {
                            resultItem_I.SubItems[this.chBezeichnung.Index].Text = Sprachtools.Translate("Soll-Ist-Abgleich");
                        }
						// The description holds the reported value with four decimals, the date
						// and the time of the entry.
						resultItem_I.SubItems[this.chBeschreibung.Index].Text = Sprachtools.Translate("{0} am: {1} um: {2}",
						                fh.Wert.ToString("n4"), fh.EingetragenAm.Date.ToShortDateString(), fh.EingetragenAm.ToLongTimeString());

						// Only values in a time unit go into the time columns. Other values are
						// still costed below.
						if (fh.Wert.AktEinheit.Kategorie == EinheitKategorie.Zeit)
						{
                            resultItem_I.SubItems[this.chZeitIst.Index].Text = WertEinheit.Time2String(fh.Wert, PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
                            resultItem_I.SubItems[this.chZeitIst.Index].Tag = fh.Wert;

                            WertEinheit tmp = ressTitelItem.SubItems[this.chZeitIst.Index].Tag as WertEinheit;
                            // The first time value starts the title row's sum, and later ones are
                            // added to it.
                            if (tmp == null || tmp.AktEinheit.Kategorie != EinheitKategorie.Zeit)
                                tmp = fh.Wert;
                            else
                                tmp += fh.Wert;
                            ressTitelItem.SubItems[this.chZeitIst.Index].Text = WertEinheit.Time2String(tmp, PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
                            ressTitelItem.SubItems[this.chZeitIst.Index].Tag = tmp;
                        }
                        // Converts the reported value to the unit with ID 11 before applying the
                        // rate, as the division by 60 below expects.
                        decimal wert = fh.Wert.Convert(EinheitenTabelle.GetEinheitByID(11)).Wert;
                        // Index 2 holds the setup rate, index 1 the processing rate, index 0 the
                        // fixed costs. The rate is divided by 60 because the reported value is
                        // converted to the unit with ID 11. Example: 2 h reported as 120 at a rate
                        // of 30 gives 120 * 30 / 60 = 60.
                        decimal maschSatz = (kostendaten[2]) / 60;
                        decimal mengenWert = wert * maschSatz;
                        // Setup by staff uses the labour factor.
                        resultItem_I.SubItems[this.chKostenIst.Index].Text = (mengenWert * this.lohnFaktor).ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS)
                            + " " + this.wkz;
                        // The decimal Tag is what the sums at the end of this method add up.
                        resultItem_I.Tag = mengenWert * this.lohnFaktor;
                        ressTitelItem.Items.Add(resultItem_I);
                    }

                    // One report can carry both a staff and a machine entry. Each then gets its
                    // own row and cost.
                    if (fh.IstMaschineneintrag)
                    {
                        Maschine maschine = new Maschine(fh.MaschinenID);
                        TreeListViewItem ressTitelItem = null;
                        // Always present for the same reason as the staff rates: both passes use
                        // the same status filter.
                        decimal[] kostendaten = MaschKostenDaten[fh.MaschinenID];
                        foreach (TreeListViewItem tlvi in rüsten)
                        {
                            if (tlvi.Tag is Maschine)
                                if ((tlvi.Tag as Maschine).RessourcenHeaderID == maschine.RessourcenHeaderID)
                                {
                                    ressTitelItem = tlvi;
                                    break;
                                }
                        }
                        if (ressTitelItem == null)
                        {
                            ressTitelItem = new TreeListViewItem(new string[this.tlvNachKalkulation.Columns.Count], false);
                            ressTitelItem.Items.Sortable = false;
                            ressTitelItem.SubItems[this.chNummer.Index].Text = maschine.Nummer;
                            ressTitelItem.SubItems[this.chBezeichnung.Index].Text = maschine.Bezeichnung;
                            ressTitelItem.SubItems[this.chBezeichnung.Index].Font = fontBoldItalic;
                            ressTitelItem.Tag = maschine;
                            rüsten.Add(ressTitelItem);

						}
						TreeListViewItem resultItem_I = new TreeListViewItem(new string[this.tlvNachKalkulation.Columns.Count], false);
						resultItem_I.Items.Sortable = false;
                        if (fh.BDEEingabe == true)
                        {
                            resultItem_I.SubItems[this.chBezeichnung.Index].Text = Sprachtools.Translate("BDE-Meldung");
                        } else
                        {
                            resultItem_I.SubItems[this.chBezeichnung.Index].Text = Sprachtools.Translate("Soll-Ist-Abgleich");
                        }

						resultItem_I.SubItems[this.chBeschreibung.Index].Text = Sprachtools.Translate("{0} am: {1} um: {2}", 
						                fh.Wert.ToString("n4"), fh.EingetragenAm.Date.ToShortDateString(), fh.EingetragenAm.ToLongTimeString());
                        if (fh.Wert.AktEinheit.Kategorie == EinheitKategorie.Zeit)
						{
                            resultItem_I.SubItems[this.chZeitIst.Index].Text = WertEinheit.Time2String(fh.Wert, PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
                            resultItem_I.SubItems[this.chZeitIst.Index].Tag = fh.Wert;


                            WertEinheit tmp = ressTitelItem.SubItems[this.chZeitIst.Index].Tag as WertEinheit;
                            if (tmp == null || tmp.AktEinheit.Kategorie != EinheitKategorie.Zeit)
                                tmp = fh.Wert;
                            else
                                tmp += fh.Wert;
                            ressTitelItem.SubItems[this.chZeitIst.Index].Text = WertEinheit.Time2String(tmp, PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
                            ressTitelItem.SubItems[this.chZeitIst.Index].Tag = tmp;
                        }
                        decimal wert = fh.Wert.Convert(EinheitenTabelle.GetEinheitByID(11)).Wert;
                        // Machine setup uses the same rate index as staff setup, then the machine
                        // factor.
                        decimal maschSatz = (kostendaten[2]) / 60;
                        decimal mengenWert = wert * maschSatz;
                        resultItem_I.SubItems[this.chKostenIst.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} {1}", (mengenWert*this.maschineFaktor).ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS), this.wkz);
                        resultItem_I.Tag = mengenWert*this.maschineFaktor;
                        // The report row is added under its machine's title row in the setup
                        // collection.
                        ressTitelItem.Items.Add(resultItem_I); //gehört zu ressTitelItem
                    }
                }
                else if (fh.Status == ArbeitsgangStatus.Zeiterfassung)
                {
                    // Holds the fixed cost computed when a new title row is created. It is not
                    // read after this block.
                    decimal bearbeitungszeit = 0;
                    if (fh.IstPersonaleintrag)
                    {
                        Arbeitskraft arbeitskraft = new Arbeitskraft(fh.ArbeitskraftID);
                        decimal[] kostendaten = ResUreproFertmelKostenDaten[fh.ArbeitskraftID];
                        TreeListViewItem ressTitelItem = null;
                        foreach (TreeListViewItem tlvi in bearbeiten)
                        {
                            if (tlvi.Tag is Arbeitskraft)
                                if ((tlvi.Tag as Arbeitskraft).RessourcenHeaderID == arbeitskraft.RessourcenHeaderID)
                                {
                                    ressTitelItem = tlvi;
                                    break;
                                }
                        }
                        if (ressTitelItem == null)
                        {
                            ressTitelItem = new TreeListViewItem(new string[this.tlvNachKalkulation.Columns.Count], false);
                            ressTitelItem.Items.Sortable = false;
                            ressTitelItem.SubItems[this.chNummer.Index].Text = arbeitskraft.Nummer;
                            ressTitelItem.SubItems[this.chBezeichnung.Index].Text = arbeitskraft.Bezeichnung;
                            ressTitelItem.SubItems[this.chBezeichnung.Index].Font = fontBoldItalic;
                            ressTitelItem.Tag = arbeitskraft;

                            // Fixed costs are added once per resource, at its first processing
                            // report, and shared by the pool size; a pool size of 0 makes this
                            // throw.
                            TreeListViewItem ergebnisItem_K = new TreeListViewItem(new string[this.tlvNachKalkulation.Columns.Count], false);
                            ergebnisItem_K.Items.Sortable = false;
                            ergebnisItem_K.SubItems[this.chBezeichnung.Index].Text = Sprachtools.Translate("fixe Kosten");
							// Example: fixed costs of 30 with a pool size of 3 and a labour factor
							// of 1.1 give 30 / 3 * 1.1 = 11.
							bearbeitungszeit = kostendaten[0] / fh.PoolGrößeDecimal * this.lohnFaktor;
							ergebnisItem_K.SubItems[this.chKostenIst.Index].Text = Sprachtools.Translate("{0} {1}", bearbeitungszeit.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS), this.wkz);
                            ergebnisItem_K.Tag = bearbeitungszeit;
                            ressTitelItem.Items.Add(ergebnisItem_K);
                            // A new processing title row holds the fixed-cost row first, followed
                            // by the report rows.
                            bearbeiten.Add(ressTitelItem);
                        }

                        TreeListViewItem ergebnisItem_I = new TreeListViewItem(new string[this.tlvNachKalkulation.Columns.Count], false);
                        ergebnisItem_I.Items.Sortable = false;

                        if (fh.BDEEingabe == true)
                        {
                            ergebnisItem_I.SubItems[this.chBezeichnung.Index].Text = Sprachtools.Translate("BDE-Meldung");
                        } else
                        {
                            ergebnisItem_I.SubItems[this.chBezeichnung.Index].Text = Sprachtools.Translate("Soll-Ist-Abgleich");
                        }

						ergebnisItem_I.SubItems[this.chBeschreibung.Index].Text = Sprachtools.Translate("{0} am: {1} um: {2}",
						                fh.Wert.ToString("n4"), fh.EingetragenAm.Date.ToShortDateString(), fh.EingetragenAm.ToLongTimeString());

						if (fh.Wert.AktEinheit.Kategorie == EinheitKategorie.Zeit)
						{
                            ergebnisItem_I.SubItems[this.chZeitIst.Index].Text = WertEinheit.Time2String(fh.Wert, PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
                            ergebnisItem_I.SubItems[this.chZeitIst.Index].Tag = fh.Wert;

                            WertEinheit tmp = ressTitelItem.SubItems[this.chZeitIst.Index].Tag as WertEinheit;
                            if (tmp == null || tmp.AktEinheit.Kategorie != EinheitKategorie.Zeit)
                                tmp = fh.Wert;
                            else
                                tmp += fh.Wert;
                            ressTitelItem.SubItems[this.chZeitIst.Index].Text = WertEinheit.Time2String(tmp, PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
                            ressTitelItem.SubItems[this.chZeitIst.Index].Tag = tmp;
                        }

                        decimal wert = fh.Wert.Convert(EinheitenTabelle.GetEinheitByID(11)).Wert;
                        // Processing uses rate index 1. Example: 90 in the converted unit at a
                        // rate of 40 gives 90 * 40 / 60 = 60 before the factor.
                        decimal maschSatz = kostendaten[1] / 60;
                        decimal mengenWert = wert * maschSatz;
                        ergebnisItem_I.SubItems[this.chKostenIst.Index].Text = Sprachtools.Translate("{0} {1}", (mengenWert * this.lohnFaktor).ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS), this.wkz);
                        ergebnisItem_I.Tag = mengenWert * this.lohnFaktor;
                        // Each report becomes one child of its staff member's processing title
                        // row.
                        ressTitelItem.Items.Add(ergebnisItem_I);

                    }


                    if (fh.IstMaschineneintrag)
                    {
                        Maschine maschine = new Maschine(fh.MaschinenID);
                        TreeListViewItem ressTitelItem = null;
                        decimal[] kostendaten = MaschKostenDaten[fh.MaschinenID];
                        foreach (TreeListViewItem tlvi in bearbeiten)
                        {
                            if (tlvi.Tag is Maschine)
                                if ((tlvi.Tag as Maschine).RessourcenHeaderID == maschine.RessourcenHeaderID)
                                {
                                    ressTitelItem = tlvi;
                                    break;
                                }
                        }
                        if (ressTitelItem == null)
                        {
                            ressTitelItem = new TreeListViewItem(new string[this.tlvNachKalkulation.Columns.Count], false);
                            ressTitelItem.Items.Sortable = false;
                            ressTitelItem.SubItems[this.chNummer.Index].Text = maschine.Nummer;
                            ressTitelItem.SubItems[this.chBezeichnung.Index].Text = maschine.Bezeichnung;
                            ressTitelItem.SubItems[this.chBezeichnung.Index].Font = fontBoldItalic;
                            ressTitelItem.Tag = maschine;

                            TreeListViewItem ergebnisItem_K = new TreeListViewItem(new string[this.tlvNachKalkulation.Columns.Count], false);
                            ergebnisItem_K.Items.Sortable = false;
                            ergebnisItem_K.SubItems[this.chBezeichnung.Index].Text = Sprachtools.Translate("fixe Kosten");
                            // Machines share fixed costs by pool size in the same way, scaled by
                            // the machine factor.
                            bearbeitungszeit = kostendaten[0] / fh.PoolGrößeDecimal * this.maschineFaktor;
                            ergebnisItem_K.SubItems[this.chKostenIst.Index].Text = Sprachtools.Translate("{0} {1}",  bearbeitungszeit.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS), this.wkz);
                            ergebnisItem_K.Tag = bearbeitungszeit;
                            ressTitelItem.Items.Add(ergebnisItem_K);
                            bearbeiten.Add(ressTitelItem);
                        }

                        TreeListViewItem ergebnisItem_I = new TreeListViewItem(new string[this.tlvNachKalkulation.Columns.Count], false);
                        ergebnisItem_I.Items.Sortable = false;
                        if (fh.BDEEingabe == true)
                        {
                            ergebnisItem_I.SubItems[this.chBezeichnung.Index].Text = Sprachtools.Translate("BDE-Meldung");
                        } else
                        {
                            ergebnisItem_I.SubItems[this.chBezeichnung.Index].Text = Sprachtools.Translate("Soll-Ist-Abgleich");
                        }
                        ergebnisItem_I.SubItems[this.chBeschreibung.Index].Text = Sprachtools.Translate("{0} am: {1} um: {2}",
                         fh.Wert.ToString("n4"), fh.EingetragenAm.Date.ToShortDateString(), fh.EingetragenAm.ToLongTimeString());
                        if (fh.Wert.AktEinheit.Kategorie == EinheitKategorie.Zeit)
						{
                            ergebnisItem_I.SubItems[this.chZeitIst.Index].Text = WertEinheit.Time2String(fh.Wert, PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
                            ergebnisItem_I.SubItems[this.chZeitIst.Index].Tag = fh.Wert;

                            WertEinheit tmp = ressTitelItem.SubItems[this.chZeitIst.Index].Tag as WertEinheit;
                            if (tmp == null || tmp.AktEinheit.Kategorie != EinheitKategorie.Zeit)
                                tmp = fh.Wert;
                            else
                                tmp += fh.Wert;
                            ressTitelItem.SubItems[this.chZeitIst.Index].Text = WertEinheit.Time2String(tmp, PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
                            ressTitelItem.SubItems[this.chZeitIst.Index].Tag = tmp;
                        }

                        decimal wert = fh.Wert.Convert(EinheitenTabelle.GetEinheitByID(11)).Wert;
                        decimal maschSatz = kostendaten[1] / 60;
                        decimal mengenWert = wert * maschSatz;
                        ergebnisItem_I.SubItems[this.chKostenIst.Index].Text = Sprachtools.Translate("{0} {1}", (mengenWert * this.maschineFaktor).ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS), this.wkz);
                        // The decimal Tag is added into the machine's processing sum at the end of
                        // this method.
                        ergebnisItem_I.Tag = mengenWert * this.maschineFaktor;
                        ressTitelItem.Items.Add(ergebnisItem_I);
                    }
                }
            }

			// Reused for each resource's sum in both closing loops.
			decimal tmpKosten;
            // Each resource's actual cost is the sum of its child Tags, which were all set as
            // decimal above.
            foreach (TreeListViewItem resRüsten_I in rüsten)
            {
                tmpKosten = 0;
                // Adds every child Tag, which for processing includes the fixed-cost row.
                foreach (TreeListViewItem Rmeldg in resRüsten_I.Items)
                    tmpKosten = tmpKosten + (decimal)Rmeldg.Tag;
                resRüsten_I.SubItems[this.chKostenIst.Index].Text = Sprachtools.Translate("{0} {1}", tmpKosten.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS), this.wkz);
                resRüsten_I.SubItems[this.chKostenIst.Index].Font = fontBoldItalic;
                resRüsten_I.Tag = tmpKosten;
            }

            // Setup sum over all resources. It becomes the parent's Tag that InitTreeView adds
            // tool costs onto.
            decimal gsRüsten = 0;
            // Starts at zero in the unit with ID 11. A resource time larger than the current
            // maximum replaces it.
            WertEinheit gzRüsten = new WertEinheit(0, EinheitenTabelle.GetEinheitByID(11));
            foreach (TreeListViewItem item in rüsten)
            {
                gsRüsten += (decimal)item.Tag;
                WertEinheit tmp = item.SubItems[this.chZeitIst.Index].Tag as WertEinheit;
                if (tmp != null && tmp.AktEinheit.Kategorie == EinheitKategorie.Zeit)
                {
                    // Group time is the longest single resource time, not the sum, since resources
                    // work side by side.
                    if (tmp > gzRüsten) gzRüsten = new WertEinheit(tmp);
                }
                item.SubItems[this.chZeitIst.Index].Font = fontBoldItalic;
            }
            // Setting Parent.Tag is what the colour checks in InitTreeView read; it is set even
            // when no reports exist, then to 0.
            tlvicRüsten.Parent.SubItems[this.chKostenIst.Index].Text = Sprachtools.Translate("{0} {1}", gsRüsten.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS), this.wkz);
            tlvicRüsten.Parent.SubItems[this.chKostenIst.Index].Font = fontBoldItalic;
            tlvicRüsten.Parent.Tag = gsRüsten;

            tlvicRüsten.Parent.SubItems[this.chZeitIst.Index].Font = fontBoldItalic;
            tlvicRüsten.Parent.SubItems[this.chZeitIst.Index].Text = WertEinheit.Time2String(gzRüsten, PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
            tlvicRüsten.Parent.SubItems[this.chZeitIst.Index].Tag = gzRüsten;


			// The resource rows are added only after their sums are set.
			tlvicRüsten.AddRange(rüsten);

			// Processing resources are summed the same way. Their sums include the fixed-cost
			// rows.
			foreach (TreeListViewItem resBearbeiten_I in bearbeiten)
            {
                tmpKosten = 0;
                foreach (TreeListViewItem Bmeldg in resBearbeiten_I.Items)
                    tmpKosten = tmpKosten + (decimal)Bmeldg.Tag;
                resBearbeiten_I.SubItems[this.chKostenIst.Index].Text = Sprachtools.Translate("{0} {1}", tmpKosten.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS), this.wkz);
                resBearbeiten_I.Tag = tmpKosten;
				resBearbeiten_I.SubItems[this.chKostenIst.Index].Font = fontBoldItalic;
			}
			decimal gsBearbeiten = 0;
            WertEinheit gzBearbeiten = new WertEinheit(0, EinheitenTabelle.GetEinheitByID(11));
            foreach (TreeListViewItem item in bearbeiten)
            {
                // Processing sum over all resources. It becomes the processing parent's Tag.
                gsBearbeiten += (decimal)item.Tag;
                WertEinheit tmp = item.SubItems[this.chZeitIst.Index].Tag as WertEinheit;
                if (tmp != null && tmp.AktEinheit.Kategorie == EinheitKategorie.Zeit)
                {
                    // As with setup, the longest single resource time is kept, not the sum.
                    if (tmp > gzBearbeiten) gzBearbeiten = new WertEinheit(tmp);
                }
                item.SubItems[this.chZeitIst.Index].Font = fontBoldItalic;
            }

            tlvicBearbeiten.Parent.SubItems[this.chKostenIst.Index].Text = Sprachtools.Translate("{0} {1}", gsBearbeiten.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS), this.wkz);
            tlvicBearbeiten.Parent.SubItems[this.chKostenIst.Index].Font = fontBoldItalic;
            // InitTreeView reads this Tag as a decimal to add tool costs and to set the colour, so
            // it is always set, to 0 when there are no reports.
            tlvicBearbeiten.Parent.Tag = gsBearbeiten;

            tlvicBearbeiten.Parent.SubItems[this.chZeitIst.Index].Font = fontBoldItalic;
            tlvicBearbeiten.Parent.SubItems[this.chZeitIst.Index].Text = WertEinheit.Time2String(gzBearbeiten, PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
            tlvicBearbeiten.Parent.SubItems[this.chZeitIst.Index].Tag = gzBearbeiten;

            // Processing resources are added under the processing parent after all sums are set.
            tlvicBearbeiten.AddRange(bearbeiten);
        }

        /// <summary>
        /// Scales each work step's scrap to the final planned quantity and rounds up. Example:
        /// final 100, step planned 50 and scrap 3 give ceil(100 / 50 * 3) = 6. A step with a
        /// planned quantity of 0 throws.
        /// </summary>
        private WertEinheit GesamtAusschuss()
        {
            // The result uses the final position's unit. Steps are added as plain numbers.
            WertEinheit result = new WertEinheit(0, auftrag.LetztePosition.SollMenge.AktEinheit);

            // Only direct subpositions of the main position are counted.
            foreach (FertigungsauftragPosition fap in auftrag.HauptPosition.UnterPositionen)
            {
                if (fap.Typ == FAPositionsTyp.Arbeitsgang)
                    result.Wert += Math.Ceiling(auftrag.LetztePosition.SollMenge.Wert / fap.SollMenge.Wert * fap.Ausschuss.Wert);
            }

            return result;
        }

        private void NachKalkulationDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Assigns the property its own value; any effect comes from the setter.
            this.auftrag.VorkalkulationID = this.auftrag.VorkalkulationID;
        }

        /// <summary>
        /// Returns the first entry with the given technology position ID. Null makes InitTreeView
        /// return its "changed order" message.
        /// </summary>
        private KalkAGGrundlagen FindAGGrundlagen(int TechPosID, PPS.Planung.Technologien.Kalkulation.Kalkulation kalkulation)
        {
            foreach (KalkAGGrundlagen kagg in kalkulation.KalkulationsGrundlagen)
            {
                if (kagg.TechnologiePositionID == TechPosID)
                    return kagg;
            }
            return null;
        }

        /// <summary>
        /// Switches the actual unit cost between good quantity alone and good quantity plus
        /// surplus, and recolours the difference.
        /// </summary>
        private void cbMehrMenge_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!this.cbMehrMenge.Checked)
            {
                // Unchecking restores the texts saved on checking, so the two states must
                // alternate.
                dtbStückIst.Text = this.tmpStückIst;
                // Restores the difference text saved on checking. The colour check below reads the
                // value of the restored text.
                this.dtbStückDifferenz.Text = this.tmpStückDiff;
                // The surplus box goes back to the zero placeholder with the order's unit.
                this.tbMehrMenge.Text = this.mehrMengenNullen + " " + auftrag.Sollmenge.AktEinheit;

                if (dtbStückDifferenz.Value < -(decimal)0.00005)
                    this.dtbStückDifferenz.BackColor = Color.Red;
                else
                    this.dtbStückDifferenz.BackColor = this.colorGreen;
            }
            else
            {
                // Saves the current texts so that unchecking can restore them exactly.
                this.tmpStückIst = this.dtbStückIst.Text;
                this.tmpStückDiff = this.dtbStückDifferenz.Text;

                // Shows the reported surplus quantity of the final position in the
                // quantity-decimals format.
                this.tbMehrMenge.Text = auftrag.LetztePosition.MehrarbeitKorrigiert.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);

                // Cleared first, so a zero divisor leaves the box at 0 and not at the old value.
                dtbStückIst.Value = 0;
                // With surplus included, the actual unit cost divides by good plus extra quantity;
                // if both add to 0 it stays 0.
                if (this.auftrag.LetztePosition.IstMengeKorrigiert.Wert + this.auftrag.LetztePosition.MehrarbeitKorrigiert.Wert != 0)
                    this.dtbStückIst.Value = this.dtbGesamtIst.Value / (this.auftrag.LetztePosition.IstMengeKorrigiert.Wert + this.auftrag.LetztePosition.MehrarbeitKorrigiert.Wert);

                // Planned unit cost minus the new actual unit cost. A negative value beyond the
                // tolerance turns red.
                this.dtbStückDifferenz.Value = this.dtbStückSoll.Value - this.dtbStückIst.Value;

                if (this.dtbStückDifferenz.Value < -(decimal)0.00005)
                    this.dtbStückDifferenz.BackColor = Color.Red;
                else
                    this.dtbStückDifferenz.BackColor = this.colorGreen;
            }
        }

        private void buVorkalk_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Non-positive conversion factors become 1, so a missing factor never zeroes or flips a
        /// cost.
        /// </summary>
        private decimal NullSicher(decimal src)
        {
            // Example: 0 and -2 both give 1, and 3 stays 3.
            if (src <= 0)
                return 1;
            else
                return src;
        }


        /// <summary>
        /// Releases the designer components when disposing, then lets the base dialog dispose its
        /// own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.treeListViewItemCollectionComparer1 = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItemCollection.TreeListViewItemCollectionComparer();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.laGesamtAusschuss = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laGesamtProduziert = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laVK = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.buVorkalk = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.cbMehrMenge = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.laMehrMenge = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbMehrMenge = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbIstMenge = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbDifferenz = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbSollMenge = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label15 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label14 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label13 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label12 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label11 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dtbStückDifferenz = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.dtbGesamtDifferenz = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dtbStückIst = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.dtbStückSoll = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.dtbGesamtIst = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.dtbGesamtSoll = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tlvNachKalkulation = new NachKalkulationTreeView();
            this.chEmpty = new System.Windows.Forms.ColumnHeader();
            this.chNummer = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chBeschreibung = new System.Windows.Forms.ColumnHeader();
            this.chKostenSoll = new System.Windows.Forms.ColumnHeader();
            this.chKostenIst = new System.Windows.Forms.ColumnHeader();
            this.chZeitSoll = new System.Windows.Forms.ColumnHeader();
            this.chZeitIst = new System.Windows.Forms.ColumnHeader();
            this.buttonPanel.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(657, 6);
            this.toolTip.SetToolTip(this.buAbbrechen, "Escape");
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(320, 6);
            this.buOK.Size = new System.Drawing.Size(329, 23);
            this.buOK.Text = "Ist-Stückkosten als Inventurwert übernehmen";
            this.toolTip.SetToolTip(this.buOK, "F2 oder StrgEnter");
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new System.Drawing.Point(0, 569);
            this.buttonPanel.Size = new System.Drawing.Size(743, 40);
            // 
            // treeListViewItemCollectionComparer1
            // 
            this.treeListViewItemCollectionComparer1.Column = 0;
            this.treeListViewItemCollectionComparer1.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.laGesamtAusschuss);
            this.groupBox2.Controls.Add(this.laGesamtProduziert);
            this.groupBox2.Controls.Add(this.laVK);
            this.groupBox2.Controls.Add(this.buVorkalk);
            this.groupBox2.Controls.Add(this.cbMehrMenge);
            this.groupBox2.Controls.Add(this.laMehrMenge);
            this.groupBox2.Controls.Add(this.tbMehrMenge);
            this.groupBox2.Controls.Add(this.zephirLabel1);
            this.groupBox2.Controls.Add(this.tbIstMenge);
            this.groupBox2.Controls.Add(this.tbDifferenz);
            this.groupBox2.Controls.Add(this.tbSollMenge);
            this.groupBox2.Controls.Add(this.label15);
            this.groupBox2.Controls.Add(this.label14);
            this.groupBox2.Controls.Add(this.label13);
            this.groupBox2.Controls.Add(this.label12);
            this.groupBox2.Controls.Add(this.label11);
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Controls.Add(this.dtbStückDifferenz);
            this.groupBox2.Controls.Add(this.dtbGesamtDifferenz);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.dtbStückIst);
            this.groupBox2.Controls.Add(this.dtbStückSoll);
            this.groupBox2.Controls.Add(this.dtbGesamtIst);
            this.groupBox2.Controls.Add(this.dtbGesamtSoll);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(743, 192);
            this.groupBox2.TabIndex = 1003;
            this.groupBox2.TabStop = false;
            // 
            // laGesamtAusschuss
            // 
            this.laGesamtAusschuss.Location = new System.Drawing.Point(549, 164);
            this.laGesamtAusschuss.Name = "laGesamtAusschuss";
            this.laGesamtAusschuss.Size = new System.Drawing.Size(252, 18);
            this.laGesamtAusschuss.TabIndex = 44;
            this.laGesamtAusschuss.Text = "Errechneter Gesamtausschuss: <Menge>";
            this.laGesamtAusschuss.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laGesamtProduziert
            // 
            this.laGesamtProduziert.Location = new System.Drawing.Point(275, 164);
            this.laGesamtProduziert.Name = "laGesamtProduziert";
            this.laGesamtProduziert.Size = new System.Drawing.Size(268, 18);
            this.laGesamtProduziert.TabIndex = 43;
            this.laGesamtProduziert.Text = "Tatsächlich produzierte Menge: <Menge>";
            this.laGesamtProduziert.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laVK
            // 
            this.laVK.Location = new System.Drawing.Point(12, 164);
            this.laVK.Name = "laVK";
            this.laVK.Size = new System.Drawing.Size(252, 18);
            this.laVK.TabIndex = 41;
            this.laVK.Text = "Sollmenge in Vorkalkulation: <Menge>";
            this.laVK.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buVorkalk
            // 
            this.buVorkalk.Location = new System.Drawing.Point(16, 164);
            this.buVorkalk.Name = "buVorkalk";
            this.buVorkalk.Size = new System.Drawing.Size(126, 23);
            this.buVorkalk.TabIndex = 42;
            this.buVorkalk.Text = "Neue Vorkalkulation";
            this.buVorkalk.UseVisualStyleBackColor = true;
            this.buVorkalk.Visible = false;
            this.buVorkalk.Click += new System.EventHandler(this.buVorkalk_Click);
            // 
            // cbMehrMenge
            // 
            this.cbMehrMenge.AutoSize = true;
            this.cbMehrMenge.Location = new System.Drawing.Point(133, 65);
            this.cbMehrMenge.Name = "cbMehrMenge";
            this.cbMehrMenge.Size = new System.Drawing.Size(15, 14);
            this.cbMehrMenge.TabIndex = 40;
            this.cbMehrMenge.UseVisualStyleBackColor = true;
            this.cbMehrMenge.CheckedChanged += new System.EventHandler(this.cbMehrMenge_CheckedChanged);
            // 
            // laMehrMenge
            // 
            this.laMehrMenge.Location = new System.Drawing.Point(13, 59);
            this.laMehrMenge.Name = "laMehrMenge";
            this.laMehrMenge.Size = new System.Drawing.Size(96, 24);
            this.laMehrMenge.TabIndex = 39;
            this.laMehrMenge.Text = "Mehrmenge";
            this.laMehrMenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbMehrMenge
            // 
            this.tbMehrMenge.BackColor = System.Drawing.Color.Beige;
            this.tbMehrMenge.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbMehrMenge.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbMehrMenge.Location = new System.Drawing.Point(320, 59);
            this.tbMehrMenge.MaxLength = 32767;
            this.tbMehrMenge.Name = "tbMehrMenge";
            this.tbMehrMenge.Protected = true;
            this.tbMehrMenge.ReadOnly = true;
            this.tbMehrMenge.Size = new System.Drawing.Size(128, 21);
            this.tbMehrMenge.TabIndex = 36;
            this.tbMehrMenge.TabStop = false;
            this.tbMehrMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // zephirLabel1
            // 
            this.zephirLabel1.Location = new System.Drawing.Point(13, 29);
            this.zephirLabel1.Name = "zephirLabel1";
            this.zephirLabel1.Size = new System.Drawing.Size(96, 24);
            this.zephirLabel1.TabIndex = 35;
            this.zephirLabel1.Text = "Mengen";
            this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbIstMenge
            // 
            this.tbIstMenge.BackColor = System.Drawing.Color.Beige;
            this.tbIstMenge.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbIstMenge.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbIstMenge.Location = new System.Drawing.Point(320, 32);
            this.tbIstMenge.MaxLength = 32767;
            this.tbIstMenge.Name = "tbIstMenge";
            this.tbIstMenge.Protected = true;
            this.tbIstMenge.ReadOnly = true;
            this.tbIstMenge.Size = new System.Drawing.Size(128, 21);
            this.tbIstMenge.TabIndex = 34;
            this.tbIstMenge.TabStop = false;
            this.tbIstMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // tbDifferenz
            // 
            this.tbDifferenz.BackColor = System.Drawing.Color.Beige;
            this.tbDifferenz.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbDifferenz.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbDifferenz.Location = new System.Drawing.Point(508, 32);
            this.tbDifferenz.MaxLength = 32767;
            this.tbDifferenz.Name = "tbDifferenz";
            this.tbDifferenz.Protected = true;
            this.tbDifferenz.ReadOnly = true;
            this.tbDifferenz.Size = new System.Drawing.Size(128, 21);
            this.tbDifferenz.TabIndex = 33;
            this.tbDifferenz.TabStop = false;
            this.tbDifferenz.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // tbSollMenge
            // 
            this.tbSollMenge.BackColor = System.Drawing.Color.Beige;
            this.tbSollMenge.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbSollMenge.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSollMenge.Location = new System.Drawing.Point(133, 32);
            this.tbSollMenge.MaxLength = 32767;
            this.tbSollMenge.Name = "tbSollMenge";
            this.tbSollMenge.Protected = true;
            this.tbSollMenge.ReadOnly = true;
            this.tbSollMenge.Size = new System.Drawing.Size(128, 21);
            this.tbSollMenge.TabIndex = 32;
            this.tbSollMenge.TabStop = false;
            this.tbSollMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(477, 127);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(8, 18);
            this.label15.TabIndex = 20;
            this.label15.Text = "=";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(477, 95);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(8, 18);
            this.label14.TabIndex = 19;
            this.label14.Text = "=";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(291, 127);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(8, 18);
            this.label13.TabIndex = 18;
            this.label13.Text = "-";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(291, 95);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(8, 18);
            this.label12.TabIndex = 17;
            this.label12.Text = "-";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(636, 124);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(32, 24);
            this.label11.TabIndex = 16;
            this.label11.Text = "?";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(636, 92);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(32, 24);
            this.label10.TabIndex = 15;
            this.label10.Text = "?";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dtbStückDifferenz
            // 
            this.dtbStückDifferenz.BackColor = System.Drawing.Color.Beige;
            this.dtbStückDifferenz.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dtbStückDifferenz.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtbStückDifferenz.Format = "n4";
            this.dtbStückDifferenz.Location = new System.Drawing.Point(508, 127);
            this.dtbStückDifferenz.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.dtbStückDifferenz.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            - 2147418112});
            this.dtbStückDifferenz.Name = "dtbStückDifferenz";
            this.dtbStückDifferenz.Protected = true;
            this.dtbStückDifferenz.ReadOnly = true;
            this.dtbStückDifferenz.Size = new System.Drawing.Size(128, 21);
            this.dtbStückDifferenz.TabIndex = 14;
            this.dtbStückDifferenz.TabStop = false;
            this.dtbStückDifferenz.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            // 
            // dtbGesamtDifferenz
            // 
            this.dtbGesamtDifferenz.BackColor = System.Drawing.Color.Beige;
            this.dtbGesamtDifferenz.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dtbGesamtDifferenz.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtbGesamtDifferenz.Format = "n4";
            this.dtbGesamtDifferenz.Location = new System.Drawing.Point(508, 95);
            this.dtbGesamtDifferenz.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.dtbGesamtDifferenz.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            - 2147418112});
            this.dtbGesamtDifferenz.Name = "dtbGesamtDifferenz";
            this.dtbGesamtDifferenz.Protected = true;
            this.dtbGesamtDifferenz.ReadOnly = true;
            this.dtbGesamtDifferenz.Size = new System.Drawing.Size(128, 21);
            this.dtbGesamtDifferenz.TabIndex = 13;
            this.dtbGesamtDifferenz.TabStop = false;
            this.dtbGesamtDifferenz.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(536, 10);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(79, 19);
            this.label9.TabIndex = 12;
            this.label9.Text = "DIFFERENZ";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(176, 10);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(44, 19);
            this.label8.TabIndex = 11;
            this.label8.Text = "SOLL";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(372, 10);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(34, 19);
            this.label7.TabIndex = 10;
            this.label7.Text = "IST";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(448, 124);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(28, 24);
            this.label6.TabIndex = 9;
            this.label6.Text = "?";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(448, 92);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(28, 24);
            this.label5.TabIndex = 8;
            this.label5.Text = "?";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(261, 124);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(27, 24);
            this.label4.TabIndex = 7;
            this.label4.Text = "?";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(261, 92);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(27, 24);
            this.label3.TabIndex = 6;
            this.label3.Text = "?";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(12, 127);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(96, 18);
            this.label2.TabIndex = 5;
            this.label2.Text = "Stückkosten";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(13, 95);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(96, 18);
            this.label1.TabIndex = 4;
            this.label1.Text = "Gesamtkosten";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dtbStückIst
            // 
            this.dtbStückIst.BackColor = System.Drawing.Color.Beige;
            this.dtbStückIst.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dtbStückIst.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtbStückIst.Format = "n4";
            this.dtbStückIst.Location = new System.Drawing.Point(320, 127);
            this.dtbStückIst.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.dtbStückIst.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            - 2147418112});
            this.dtbStückIst.Name = "dtbStückIst";
            this.dtbStückIst.Protected = true;
            this.dtbStückIst.ReadOnly = true;
            this.dtbStückIst.Size = new System.Drawing.Size(128, 21);
            this.dtbStückIst.TabIndex = 3;
            this.dtbStückIst.TabStop = false;
            this.dtbStückIst.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            // 
            // dtbStückSoll
            // 
            this.dtbStückSoll.BackColor = System.Drawing.Color.Beige;
            this.dtbStückSoll.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dtbStückSoll.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtbStückSoll.Format = "n4";
            this.dtbStückSoll.Location = new System.Drawing.Point(133, 127);
            this.dtbStückSoll.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.dtbStückSoll.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            - 2147418112});
            this.dtbStückSoll.Name = "dtbStückSoll";
            this.dtbStückSoll.Protected = true;
            this.dtbStückSoll.ReadOnly = true;
            this.dtbStückSoll.Size = new System.Drawing.Size(128, 21);
            this.dtbStückSoll.TabIndex = 2;
            this.dtbStückSoll.TabStop = false;
            this.dtbStückSoll.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            // 
            // dtbGesamtIst
            // 
            this.dtbGesamtIst.BackColor = System.Drawing.Color.Beige;
            this.dtbGesamtIst.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dtbGesamtIst.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtbGesamtIst.Format = "n4";
            this.dtbGesamtIst.Location = new System.Drawing.Point(320, 95);
            this.dtbGesamtIst.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.dtbGesamtIst.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            - 2147418112});
            this.dtbGesamtIst.Name = "dtbGesamtIst";
            this.dtbGesamtIst.Protected = true;
            this.dtbGesamtIst.ReadOnly = true;
            this.dtbGesamtIst.Size = new System.Drawing.Size(128, 21);
            this.dtbGesamtIst.TabIndex = 1;
            this.dtbGesamtIst.TabStop = false;
            this.dtbGesamtIst.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            // 
            // dtbGesamtSoll
            // 
            this.dtbGesamtSoll.BackColor = System.Drawing.Color.Beige;
            this.dtbGesamtSoll.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dtbGesamtSoll.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtbGesamtSoll.Format = "n4";
            this.dtbGesamtSoll.Location = new System.Drawing.Point(133, 95);
            this.dtbGesamtSoll.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.dtbGesamtSoll.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            - 2147418112});
            this.dtbGesamtSoll.Name = "dtbGesamtSoll";
            this.dtbGesamtSoll.Protected = true;
            this.dtbGesamtSoll.ReadOnly = true;
            this.dtbGesamtSoll.Size = new System.Drawing.Size(128, 21);
            this.dtbGesamtSoll.TabIndex = 0;
            this.dtbGesamtSoll.TabStop = false;
            this.dtbGesamtSoll.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tlvNachKalkulation);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 192);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(743, 377);
            this.groupBox1.TabIndex = 1004;
            this.groupBox1.TabStop = false;
            // 
            // tlvNachKalkulation
            // 
            this.tlvNachKalkulation.AllowColumnReorder = true;
            this.tlvNachKalkulation.BackColor = System.Drawing.Color.Beige;
            this.tlvNachKalkulation.CollapseOnDblClick = true;
            this.tlvNachKalkulation.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chEmpty,
            this.chNummer,
            this.chBezeichnung,
            this.chBeschreibung,
            this.chKostenSoll,
            this.chKostenIst,
            this.chZeitSoll,
            this.chZeitIst});
            this.tlvNachKalkulation.Comparer = this.treeListViewItemCollectionComparer1;
            this.tlvNachKalkulation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlvNachKalkulation.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tlvNachKalkulation.FullRowSelect = false;
            this.tlvNachKalkulation.GridLines = true;
            this.tlvNachKalkulation.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.tlvNachKalkulation.HideSelection = false;
            this.tlvNachKalkulation.IsSortable = false;
            this.tlvNachKalkulation.Location = new System.Drawing.Point(3, 17);
            this.tlvNachKalkulation.Name = "tlvNachKalkulation";
            this.tlvNachKalkulation.Protected = true;
            this.tlvNachKalkulation.Size = new System.Drawing.Size(737, 357);
            this.tlvNachKalkulation.SpalteAnpassen = true;
            this.tlvNachKalkulation.SpaltenGeschützt = new int[] {
        0,
        0,
        0,
        0,
        0,
        0,
        0,
        0};
            this.tlvNachKalkulation.SucheErmöglichen = false;
            this.tlvNachKalkulation.TabIndex = 0;
            this.tlvNachKalkulation.UseCompatibleStateImageBehavior = false;
            // 
            // chEmpty
            // 
            this.chEmpty.Text = "";
            // 
            // chNummer
            // 
            this.chNummer.Text = "Nummer";
            this.chNummer.Width = 101;
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.Width = 122;
            // 
            // chBeschreibung
            // 
            this.chBeschreibung.Text = "Beschreibung";
            this.chBeschreibung.Width = 122;
            // 
            // chKostenSoll
            // 
            this.chKostenSoll.Text = "Sollkosten";
            this.chKostenSoll.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chKostenSoll.Width = 133;
            // 
            // chKostenIst
            // 
            this.chKostenIst.Text = "Istkosten";
            this.chKostenIst.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chKostenIst.Width = 176;
            // 
            // chZeitSoll
            // 
            this.chZeitSoll.Text = "Sollzeit";
            this.chZeitSoll.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chZeitSoll.Width = 100;
            // 
            // chZeitIst
            // 
            this.chZeitIst.Text = "Istzeit";
            this.chZeitIst.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chZeitIst.Width = 100;
            // 
            // NachKalkulationDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(743, 609);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MinimumSize = new System.Drawing.Size(751, 416);
            this.Name = "NachKalkulationDialog";
            this.Text = "NachKalkulationDialog";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.NachKalkulationDialog_Closing);
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.Controls.SetChildIndex(this.groupBox2, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.buttonPanel.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
