/*
 * Shows a dialog for completing a manufacturing order and collects the user's choices and
 * quantities for the caller. The constructor formats the quantity boxes and preselects the
 * plan/actual match. It then calls cbIstSoll_CheckedChanged, which fills every box, its Tag and
 * the unit labels and hands over to UpdateControls to lock or unlock the checkboxes. Edits of the
 * remaining quantity run dtZuProduzieren_TextChanged, which recomputes the total and the storage
 * quantity, and scrap reports from a sub-dialog adjust the total. On OK, OnClosing asks for
 * confirmation when quantities disagree with the plan or with withdrawals and may compute
 * per-position quantities into MengenFürFAPs; the caller then reads the public properties.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

using DatabaseLibrary;

namespace PPS.Fertigungsaufträge
{
    /// <summary>
    /// The buttons, the button panel and the tool tip used below are not declared in this class, so
    /// they are inherited from ZephirDialog.
    /// </summary>
    public class FertigstellenDialog : ZephirDialog
    {
        #region Konstruktion, Membervariable und Eigenschaften
        /// <summary>
        /// The order being completed. Every quantity calculation reads its last position, main
        /// position, scrap and sub-orders, and OnClosing sets and resets its IsLoading flag.
        /// </summary>
        private Fertigungsauftrag auftrag;
        /// <summary>
        /// Holds whatever Hashtable the matrix calculation in OnClosing returns; the dialog itself
        /// never reads it back.
        /// </summary>
        public Hashtable MengenFürFAPs = null;
        private string nks;
		private ZephirCheckBox cbArchivieren;
        private ZephirCheckBox cbEinlagern;
        private GroupBox groupBox1;
        /// <summary>
        /// Quantity still to be stored, read-only. UpdateControls decides the store checkbox by
        /// whether this value is zero.
        /// </summary>
        private DecimalTextBox dtEinlagerungMenge;
		private ZephirLabel laEinheit;
        private ZephirCheckBox cbIstSoll;
        private ZephirCheckBox cbÜberschreiben;
        private ZephirLabel zephirLabel5;
        private ZephirLabel laEinheitIst;
        /// <summary>
        /// Already-produced quantity, read-only. Its Tag holds a WertEinheit whose text OnClosing
        /// shows in the sub-order questions.
        /// </summary>
        private DecimalTextBox dtBereitProduziert;
        private ZephirLabel laEinheitProd;
        /// <summary>
        /// Remaining quantity, the only quantity box the user can edit, and only while the
        /// plan/actual match is off. Its Tag holds the WertEinheit that ZuProdMenge returns.
        /// </summary>
        private DecimalTextBox dtZuProduzieren;
        private ZephirLabel zephirLabel6;
        private GroupBox groupBox2;
        private ZephirLabel laBereit;
        private ZephirLabel laEinheitBereit;
        private DecimalTextBox dtBereitsEingelagert;
        /// <summary>
        /// Total production, shown for information. It is recomputed on every edit of the remaining
        /// quantity and after each scrap report.
        /// </summary>
        private DecimalTextBox dtGesamtProduktion;
        private ZephirLabel laGesamt;
        private ZephirLabel laEinheitGesamt;
        private ZephirLabel laEinheitAusschuss;
        /// <summary>
        /// Scrap total of the order, refreshed after each scrap report so the next report can add
        /// only its difference.
        /// </summary>
        private DecimalTextBox dtAusschuss;
        private ZephirLabel laAusschuss;
        private ZephirButton buAusschussMelden;
        private ZephirCheckBox cbUAAbschliessen;
        /// <summary>
        /// Designer container, released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Dialog that completes a manufacturing order. Callers read the checkbox properties,
        /// ZuProdMenge and MengenFürFAPs after it closes with OK; MengenFürFAPs stays null unless
        /// OnClosing computed it.
        /// </summary>
        public FertigstellenDialog(Fertigungsauftrag auftrag) : base()
        {
            // Must run first, because every following line uses controls it creates.
            InitializeComponent();
            // Numeric format string such as "n2" when the configured number of decimal places is
            // 2; it is applied to every quantity box and to the texts in the confirmation
            // questions.
            nks = "n" + WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS.ToString();
            // The order type's abbreviation and the order number together fill the {0} of the
            // translated title template.
            this.Text = Sprachtools.Translate("{0} Fertigstellen", auftrag.Art.Kürzel + auftrag.AuftragNummer.ToString());
            this.dtEinlagerungMenge.Format = this.nks;
            this.dtBereitProduziert.Format = this.nks;
            this.dtZuProduzieren.Format = this.nks;
            this.dtGesamtProduktion.Format = this.nks;
            this.dtBereitsEingelagert.Format = this.nks;
            this.dtAusschuss.Format = this.nks;

            // Must be assigned before cbIstSoll.Checked is set below, because that assignment can
            // fire cbIstSoll_CheckedChanged, which reads the order's quantities.
            this.auftrag = auftrag;

            // These boxes only display derived values; the lock of the remaining quantity box is
            // set by cbIstSoll_CheckedChanged instead.
            this.dtEinlagerungMenge.Protected = true;
            this.dtGesamtProduktion.Protected = true;
            this.dtAusschuss.Protected = true;
            this.dtBereitsEingelagert.Protected = true;
            this.dtBereitProduziert.Protected = true;

            // Positions the inherited OK and cancel buttons inside the button panel, to the right
            // of the scrap button.
            this.OkButton.Location = new Point(280, 8);
            this.AbbrechenButton.Location = new Point(365, 8);
            // Matching actual to planned quantities is preselected only while nothing of the main
            // position has been stored yet. The handler is called directly because it does not
            // fire when Checked keeps its value, and it fills every box and unit label.
            cbIstSoll.Checked = (this.auftrag.HauptPosition.Eingelagert.Wert == 0m);
            cbIstSoll_CheckedChanged(null, null);

            // Subscribed only after the initial fill, so the values set by
            // cbIstSoll_CheckedChanged in the constructor do not run the recalculation here.
            this.dtZuProduzieren.TextChanged += new EventHandler(this.dtZuProduzieren_TextChanged);

            // Every tooltip passes through Sprachtools.Translate, like the title and the message
            // texts.
            this.toolTip.SetToolTip(this.cbIstSoll, Sprachtools.Translate("Gleicht die Istmengen der Arbeitsgänge sowie die Istmengen der Materialentnahmen an die Sollmengen an."));
            this.toolTip.SetToolTip(this.cbEinlagern, Sprachtools.Translate("Lagert alle produzierten Mengen, welche noch nicht eingelagert wurden, automatisch in das voreingestellte Lager ein."));
            this.toolTip.SetToolTip(this.cbArchivieren, Sprachtools.Translate("Archiviert den Fertigungsauftrag, nachdem er abgeschlossen wurde."));
            this.toolTip.SetToolTip(this.cbÜberschreiben, Sprachtools.Translate("Löscht bereits bestehende BDE-Daten (Mehrmenge, Ausschuss, Rüstzeit und Bearbeitungszeit) und setzt die Sollwerte."));
            this.toolTip.SetToolTip(this.cbUAAbschliessen, Sprachtools.Translate("Stellt alle zugehörigen Unteraufträge fertig. Diese Option ist nur denn aktiviert, wenn ein Soll-Ist-Abgleich durchgefürht werden soll."));
        }

        /// <summary>
        /// Methode, die für die Checkboxen die Protected-Eigenschaft neu setzt und ggf.
        /// auch deren Häkchen neu setzt.
        /// </summary>
        public void UpdateControls()
        {
            // With automatic storing the checkbox is locked and only mirrors whether there is
            // anything to store; without it, the user may decide only when the quantity to store
            // is not zero.
            if(PPS.Einrichtung.PPSEinrichtung.GetEinrichtung().AutomatischEinlagern)
            {
                this.cbEinlagern.Checked =  this.dtEinlagerungMenge.Value != 0m;
                this.cbEinlagern.Protected = true;
            }
            else if(this.dtEinlagerungMenge.Value == 0m)
            {
                this.cbEinlagern.Checked = false;
                this.cbEinlagern.Protected = true;
            }
            else
            {
                this.cbEinlagern.Protected = false;
            }

            // Once the sub-positions are complete, the plan/actual match is switched off and
            // locked. Finishing sub-orders depends on that match, so it is cleared and locked
            // below as well.
            if(auftrag.UnterPositionenVollständig())
            {
                // If cbIstSoll was checked, clearing it fires cbIstSoll_CheckedChanged again. That
                // handler recomputes the boxes for the unmatched case and calls this method once
                // more, where nothing changes any further, before control returns here.
                this.cbIstSoll.Checked = false;
                this.cbIstSoll.Protected = true;
            }
            // Checked after the block above, so a match that was just switched off also locks the
            // sub-order option.
            if(!cbIstSoll.Checked)
            {
                this.cbUAAbschliessen.Checked = false;
                this.cbUAAbschliessen.Protected = true;
            }
            else
            {
                // With the match on, the sub-order option stays locked when the order has no
                // sub-orders.
                this.cbUAAbschliessen.Protected = this.auftrag.UnterAufträge.Count == 0;
                // Sub-orders are finished automatically only if the setting says so and there is
                // at least one sub-order.
                this.cbUAAbschliessen.Checked = !this.cbUAAbschliessen.Protected && PPS.Einrichtung.PPSEinrichtung.GetEinrichtung().UnteraufträgeAutoFertig;
            }
        }

        /// <summary>
        /// Fragt beim Bestätigen nach, wenn die Produktionsmenge von der Soll- bzw. Entnahmemenge abweicht,
        /// und berechnet die Sollmengen der Positionen.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            // Only a confirmation is checked and prepared; any other result closes the dialog
            // without questions or calculations.
            if (this.DialogResult == DialogResult.OK)
            {
                // For orders other than sub-orders without the plan/actual match: if planned plus
                // extra work minus produced minus scrap is negative, the output exceeds the plan.
                // Example: planned 100, extra 0, produced 95, scrap 10 gives -5, so the user is
                // asked.
                if (!this.cbIstSoll.Checked &&
                    this.auftrag.Art != WindowsControlLibrary.Interfaces.FertigungsauftragArt.Unterauftrag &&
                    (this.auftrag.LetztePosition.SollMenge.Wert +
                    this.auftrag.LetztePosition.Mehrarbeit.Wert -
                    this.dtBereitProduziert.Value -
                    this.auftrag.Ausschuss.Wert) < 0)
                {
                    if (MessageBox.Show(this,
                        Sprachtools.Translate("Sie haben angegeben, dass die Produktionsmenge die Sollmenge überschreitet.\r\n" +
                        "Möchten Sie fortfahren?"),
                        Sprachtools.Translate("Fertigstellen"),
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question) == DialogResult.No)
                    {
                        // Resetting DialogResult together with Cancel keeps the dialog open and
                        // stops it from counting as confirmed.
                        this.DialogResult = DialogResult.None;
                        e.Cancel = true;
                    }
                }
                else if (this.auftrag.Art == WindowsControlLibrary.Interfaces.FertigungsauftragArt.Unterauftrag)
                {
                    // mengen is read by index: 0 is the planned quantity of the parent material
                    // position, and 1 plus 2 are added into the withdrawn quantity. Both are
                    // converted into the unit of the last position before they are compared.
                    ArrayList mengen = FertigungsauftragPosition.MengenAusDBperMatPos(this.auftrag.ParentMatPosID);
                    // The parent status decides which of the two questions below may appear.
                    FertigungsauftragStatus parentStatus = Fertigungsauftrag.StatusAusDB(this.auftrag.ParentFAID);
                    // When no quantities come back for the parent material position, no question
                    // is asked and closing goes on.
                    if (mengen != null)
                    {
                        // Any exception while casting, adding or converting the quantities is
                        // caught here, and the dialog then closes without asking.
                        try
                        {
                            WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit sollMenge = (WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit)mengen[0];
                            WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit entMenge = (WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit)mengen[1] +
                                (WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit)mengen[2];


                            sollMenge.ConvertTo(this.auftrag.LetztePosition.SollMenge.AktEinheit);
                            entMenge.ConvertTo(this.auftrag.LetztePosition.SollMenge.AktEinheit);

                            // When the parent order is closed, any difference between the
                            // withdrawn and the produced quantity asks for confirmation. When the
                            // parent is past Erstellt, only a withdrawal larger than the output
                            // asks. The || short-circuits, so at most one of the two questions is
                            // shown.
                            if ((parentStatus == WindowsControlLibrary.Interfaces.FertigungsauftragStatus.Abgeschlossen &&
                                entMenge.Wert != this.dtBereitProduziert.Value &&
                                MessageBox.Show(this,
                                Sprachtools.Translate("Im abgeschlossenen Hauptauftrag wurde für diese Unterbaugruppe eine Menge von {0} entnommen.\r\n" +
                                "Sind sie sicher, dass dieser Unterauftrag mit einer Menge von {1} abgeschlossen werden soll?",
                                entMenge.ToString(this.nks),
                                ((WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit)this.dtBereitProduziert.Tag).ToString(this.nks)),
                                Sprachtools.Translate("Fertigstellen"),
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Question) == DialogResult.No) ||
                                (parentStatus != WindowsControlLibrary.Interfaces.FertigungsauftragStatus.Erstellt &&
                                (entMenge.Wert > this.dtBereitProduziert.Value) &&
                                MessageBox.Show(this,
                                Sprachtools.Translate("Im Hauptauftrag wurde für diese Unterbaugruppe bereits eine Menge von {0} entnommen.\r\n" +
                                "Sind sie sicher, dass dieser Unterauftrag mit einer Menge von nur {1} abgeschlossen werden soll?",
                                entMenge.ToString(this.nks),
                                ((WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit)this.dtBereitProduziert.Tag).ToString(this.nks)),
                                Sprachtools.Translate("Fertigstellen"),
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Question) == DialogResult.No))
                            {
                                this.DialogResult = DialogResult.None;
                                e.Cancel = true;
                            }
                        }
                        catch { }
                    }
                }

                // The position quantities are worked out backwards only when the remaining
                // quantity was editable, which means the plan/actual match was off, and a value
                // was recorded. Negative quantities are skipped.
                if (!this.dtZuProduzieren.Protected &&
                    this.dtZuProduzieren.Tag != null)
                {
                    // The remaining quantity is taken in the planned unit of the last position,
                    // the same unit its Tag uses.
                    WertEinheit wEProd = new WertEinheit(this.dtZuProduzieren.Value,
                        auftrag.LetztePosition.SollMenge.AktEinheit);
                    if (wEProd.Wert >= 0)
                    {
                        try
                        {
                            // IsLoading is set while the matrix is built and is reset in finally
                            // even if the calculation throws. The result is only kept in
                            // MengenFürFAPs and is not stored here.
                            auftrag.IsLoading = true;
                            PPS.FertigungsauftragsMatrix fertigungsauftragMatrix = new PPS.FertigungsauftragsMatrix(auftrag);

                            WertEinheit wEproduziert = new WertEinheit(dtBereitProduziert.Value,
                                auftrag.LetztePosition.SollMenge.AktEinheit);
                            // The flag true and the order's scrap-by-production setting are passed
                            // straight through to the matrix calculation.
                            this.MengenFürFAPs = fertigungsauftragMatrix.BerechneSollMengenRückwärtsOhneSpeichern(wEProd, true, auftrag.AusschussNachProduktionsmenge);
                        }
                        finally
                        {
                            auftrag.IsLoading = false;
                        }
                    }
                }
            }

            // Runs even when the closing was cancelled, so the base dialog gets to see e.Cancel.
            base.OnClosing(e);
        }

        /// <summary>
        /// Writes a new actual quantity and a new remaining quantity into their boxes and Tags,
        /// adds a storage amount and refreshes the actual and remaining unit labels. The total,
        /// scrap and stored boxes are left as they are.
        /// </summary>
        private void UpdateDecimalBoxes(WertEinheit neueIstmenge, WertEinheit neueProdmenge, WertEinheit einlagern)
        {
            // The boxes never show negative values, but the Tags keep the signed quantities with
            // their units.
            this.dtBereitProduziert.Value = Math.Max(neueIstmenge.Wert, 0m);
            this.dtZuProduzieren.Value = Math.Max(neueProdmenge.Wert, 0m);
            this.dtBereitProduziert.Tag = neueIstmenge;

            this.dtZuProduzieren.Tag = neueProdmenge;
            // Adds to the quantity to store rather than replacing it.
            this.dtEinlagerungMenge.Value += einlagern.Wert;

            this.laEinheitIst.Text = neueIstmenge.AktEinheit.Einheitenzeichen;
            this.laEinheitProd.Text = neueProdmenge.AktEinheit.Einheitenzeichen;
        }

        /// <summary>
        /// Recomputes every quantity box, its Tag and the unit labels from the order for the
        /// current state of the match checkbox, then hands over to UpdateControls. It runs once
        /// from the constructor with null arguments and again on each change of the checkbox,
        /// including the change UpdateControls itself can make.
        /// </summary>
        private void cbIstSoll_CheckedChanged(object sender, EventArgs e)
        {
            // Overwriting shop-floor data is only offered together with the plan/actual match. The
            // remaining quantity may be typed in only without that match.
            this.cbÜberschreiben.Protected = !this.cbIstSoll.Checked;
            this.dtZuProduzieren.Protected = this.cbIstSoll.Checked;
            if (!this.cbIstSoll.Checked)
            {
                this.cbÜberschreiben.Checked = false;
            }

            WertEinheit sollmenge;
            WertEinheit einlagern;
            WertEinheit sollProd;


            if (this.cbIstSoll.Checked)
            {
                // Matched: the total is planned plus extra work plus scrap. Example: planned 100,
                // extra 5, scrap 3 gives a total of 108. With 20 already stored, 108 - 20 - 3 = 85
                // are to be stored; with 60 actual, 108 - 60 - 5 - 3 = 40 remain.
                sollmenge = auftrag.LetztePosition.SollMenge +
                    auftrag.LetztePosition.Mehrarbeit +
                    auftrag.Ausschuss;
                einlagern = (sollmenge - auftrag.HauptPosition.Eingelagert) - auftrag.Ausschuss;
                sollProd = (sollmenge - auftrag.LetztePosition.IstMenge - auftrag.LetztePosition.Mehrarbeit - auftrag.Ausschuss);
            }
            else
            {
                // Not matched: the total uses the actual quantity instead, so the remaining
                // quantity always works out to zero.
                sollmenge = this.auftrag.LetztePosition.IstMenge +
                    auftrag.LetztePosition.Mehrarbeit +
                    auftrag.Ausschuss;

                einlagern = (sollmenge - auftrag.HauptPosition.Eingelagert) - auftrag.Ausschuss;
                sollProd = (sollmenge - auftrag.LetztePosition.IstMenge - auftrag.LetztePosition.Mehrarbeit - auftrag.Ausschuss);
            }

            // If this changes the box text after the constructor has subscribed
            // dtZuProduzieren_TextChanged, that handler runs here. The lines below then overwrite
            // the total, the storage quantity and the Tag it wrote.
            dtZuProduzieren.Value = Math.Max(sollProd.Wert, 0m);
            dtBereitProduziert.Value = Math.Max(sollmenge.Wert, 0m);
            // A negative storage quantity, for example when more is already stored than the total,
            // is shown as zero, while the Tag keeps the signed value.
            dtEinlagerungMenge.Value = Math.Max(einlagern.Wert, 0m);
            dtGesamtProduktion.Value = Math.Max(sollmenge.Wert, 0m);
            // Overwrites the total set three lines above. "Already produced" shows actual plus
            // extra work, without scrap.
            dtBereitProduziert.Value = Math.Max(auftrag.LetztePosition.IstMenge.Wert + auftrag.LetztePosition.Mehrarbeit.Wert, 0m);
            // The Tag is built from the clamped display value, in the unit of the total.
            dtBereitProduziert.Tag = new WertEinheit(dtBereitProduziert.Value, sollmenge.AktEinheit);
            dtBereitsEingelagert.Tag = auftrag.HauptPosition.Eingelagert;
            dtAusschuss.Value = Math.Max(auftrag.Ausschuss.Wert, 0m);
            dtAusschuss.Tag = new WertEinheit(dtAusschuss.Value, auftrag.Ausschuss.AktEinheit);
            dtGesamtProduktion.Tag = sollmenge;

            dtEinlagerungMenge.Tag = einlagern;
            dtBereitsEingelagert.Value = auftrag.HauptPosition.Eingelagert.Wert;
            dtZuProduzieren.Tag = sollProd;
            // Each unit label shows the unit symbol of one of the computed quantities.
            this.laEinheitIst.Text = sollmenge.AktEinheit.Einheitenzeichen;
            this.laEinheit.Text = einlagern.AktEinheit.Einheitenzeichen;
            this.laEinheitProd.Text = sollProd.AktEinheit.Einheitenzeichen;
            this.laEinheitBereit.Text = einlagern.AktEinheit.Einheitenzeichen;
            this.laEinheitGesamt.Text = sollProd.AktEinheit.Einheitenzeichen;
            this.laEinheitAusschuss.Text = sollmenge.AktEinheit.Einheitenzeichen;
            // Must come last, because the store checkbox depends on the storage quantity set
            // above.
            UpdateControls();
        }

        /// <summary>
        /// Recomputes the produced and to-store quantities from the remaining quantity. Example:
        /// remaining 40, actual 60 and scrap 3 give 103 produced, and with 20 already stored, 103 -
        /// 3 + 20 gives 120 to store.
        /// </summary>
        private void dtMengeProd_Leave(object sender, EventArgs e)
        {
            // Assumes the Tag already holds a WertEinheit; the constructor sets it through
            // cbIstSoll_CheckedChanged.
            WertEinheit AkteissenProduzieren = (WertEinheit)this.dtBereitProduziert.Tag;
            // Only the unit is taken from the Tag; the value comes from the remaining quantity
            // box.
            WertEinheit sollProd = new WertEinheit(this.dtZuProduzieren.Value, AkteissenProduzieren.AktEinheit);
            this.dtBereitProduziert.Value = sollProd.Wert + this.auftrag.LetztePosition.IstMenge.Wert + this.auftrag.Ausschuss.Wert;
            this.dtEinlagerungMenge.Value = this.dtBereitProduziert.Value - this.auftrag.Ausschuss.Wert + this.auftrag.HauptPosition.Eingelagert.Wert;
        }
        /// <summary>
        /// Opens the scrap report for this order and, when it is confirmed, carries the new scrap
        /// total into the scrap box and the total box.
        /// </summary>
        private void buAusschussMelden_Click(object sender, EventArgs e)
        {
            // The using block releases the sub-dialog once it has been closed.
            using (AusschussMelden ausM = new AusschussMelden(this.auftrag))
            {
                ausM.ShowDialog(this);
                // Example: with 3 scrap shown and a new scrap total of 5, the total production box
                // rises by 2 and the scrap box then shows 5.
                if (ausM.DialogResult == DialogResult.OK)
                {
                    // Adds only the change of the scrap total made in this report; dtAusschuss
                    // still shows the previous total at this point.
                    this.dtGesamtProduktion.Value += auftrag.Ausschuss.Wert - dtAusschuss.Value;
                    dtAusschuss.Value = Math.Max(auftrag.Ausschuss.Wert, 0m);
                    dtAusschuss.Tag = new WertEinheit(dtAusschuss.Value, auftrag.Ausschuss.AktEinheit);
                }
            }
        }

        /// <summary>
        /// The caller reads these properties after OK; they reflect the state left by
        /// UpdateControls and the user.
        /// </summary>
        public bool IstSoll
        {
            get { return this.cbIstSoll.Checked; }
        }
        /// <summary>
        /// Can be true only while the match is on, because cbIstSoll_CheckedChanged clears and
        /// locks the checkbox otherwise.
        /// </summary>
        public bool Überschreiben
        {
            get { return this.cbÜberschreiben.Checked; }
        }
        /// <summary>
        /// True only if the storage quantity was non-zero the last time UpdateControls ran.
        /// </summary>
        public bool Einlagern
        {
            get { return this.cbEinlagern.Checked; }
        }
        public bool Archivieren
        {
            get { return this.cbArchivieren.Checked; }
        }
        /// <summary>
        /// The Tag is replaced on every edit by dtZuProduzieren_TextChanged and on every match
        /// change by cbIstSoll_CheckedChanged, so this returns whichever of them ran last.
        /// </summary>
        public WertEinheit ZuProdMenge
        {
            get
            {
                // Falls back to zero in the planned unit of the last position when no quantity has
                // been recorded.
                if (this.dtZuProduzieren.Tag != null &&
                    this.dtZuProduzieren.Tag is WertEinheit)
                {
                    return this.dtZuProduzieren.Tag as WertEinheit;
                }
                return new WertEinheit(0m, auftrag.LetztePosition.SollMenge.AktEinheit);
            }
        }
        /// <summary>
        /// UpdateControls clears this whenever the match is off or the order has no sub-orders.
        /// </summary>
        public bool UnteraufträgeAbschliessen
        {
            get { return this.cbUAAbschliessen.Checked; }
        }

        /// <summary>
        /// Runs on every text change of the remaining quantity. It recalculates the total and the
        /// storage quantity from the remaining, produced and scrap boxes, records the remaining
        /// quantity in the Tag and refreshes the checkboxes.
        /// </summary>
        private void dtZuProduzieren_TextChanged(object sender, EventArgs e)
        {
            // Both quantities are built from the same value and unit, so rundmenge is their
            // difference, which is normally zero, and adds nothing to the total.
            WertEinheit sollmenge = new WertEinheit(this.dtAusschuss.Value, this.auftrag.LetztePosition.IstMenge.AktEinheit);
            WertEinheit rundmenge = new WertEinheit(this.dtAusschuss.Value, sollmenge.AktEinheit) - sollmenge;
            // Example: remaining 40, produced 65 and scrap 3 give a total of 108.
            this.dtGesamtProduktion.Value = this.dtZuProduzieren.Value + this.dtBereitProduziert.Value + this.dtAusschuss.Value + rundmenge.Wert;
            // The quantity to store is remaining plus already produced minus what is already
            // stored, never below zero. Example: 40 + 65 - 20 gives 85.
            this.dtEinlagerungMenge.Value = Math.Max(this.dtZuProduzieren.Value + this.dtBereitProduziert.Value - auftrag.HauptPosition.Eingelagert.Wert, 0m);
            // OnClosing checks this Tag for null before it calculates, and ZuProdMenge returns it.
            this.dtZuProduzieren.Tag = new WertEinheit(this.dtZuProduzieren.Value, auftrag.LetztePosition.SollMenge.AktEinheit);
            // Lets the store checkbox follow the new storage quantity, for example locking it when
            // that quantity falls to zero.
            UpdateControls();
        }
        #endregion

        #region Vom Designer generierter Code
        /// <summary>
        /// Releases the designer container when the dialog is disposed explicitly, then lets the
        /// base class dispose the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. It builds the checkboxes, the quantity boxes and the unit labels inside
        /// two nested group boxes and adds the scrap button to the inherited button panel. It also
        /// wires the match checkbox and scrap button handlers and starts the overwrite checkbox
        /// locked and out of the tab order.
        /// </summary>
        private void InitializeComponent()
        {
			this.cbIstSoll = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbArchivieren = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbEinlagern = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.cbUAAbschliessen = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.laBereit = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laEinheitBereit = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dtBereitsEingelagert = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.laEinheitAusschuss = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dtAusschuss = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.laAusschuss = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laEinheitGesamt = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dtGesamtProduktion = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.laGesamt = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dtZuProduzieren = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.laEinheitProd = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laEinheitIst = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dtBereitProduziert = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.cbÜberschreiben = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.laEinheit = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dtEinlagerungMenge = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.buAusschussMelden = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.buttonPanel.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(370, 8);
			this.toolTip.SetToolTip(this.buAbbrechen, "Escape");
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(282, 8);
			this.toolTip.SetToolTip(this.buOK, "F2 oder StrgEnter");
			// 
			// buttonPanel
			// 
			this.buttonPanel.Controls.Add(this.buAusschussMelden);
			this.buttonPanel.Location = new System.Drawing.Point(0, 321);
			this.buttonPanel.Size = new System.Drawing.Size(456, 40);
			this.buttonPanel.Controls.SetChildIndex(this.buOK, 0);
			this.buttonPanel.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.buttonPanel.Controls.SetChildIndex(this.buAusschussMelden, 0);
			// 
			// cbIstSoll
			// 
			this.cbIstSoll.AutoSize = true;
			this.cbIstSoll.Location = new System.Drawing.Point(12, 20);
			this.cbIstSoll.Name = "cbIstSoll";
			this.cbIstSoll.Size = new System.Drawing.Size(247, 19);
			this.cbIstSoll.TabIndex = 1001;
			this.cbIstSoll.Text = "Ist-Mengen den Soll-Mengen angleichen";
			this.cbIstSoll.UseVisualStyleBackColor = true;
			this.cbIstSoll.CheckedChanged += new System.EventHandler(this.cbIstSoll_CheckedChanged);
			// 
			// cbArchivieren
			// 
			this.cbArchivieren.AutoSize = true;
			this.cbArchivieren.Location = new System.Drawing.Point(12, 64);
			this.cbArchivieren.Name = "cbArchivieren";
			this.cbArchivieren.Size = new System.Drawing.Size(186, 19);
			this.cbArchivieren.TabIndex = 1022;
			this.cbArchivieren.Text = "Fertigungsauftrag archivieren";
			this.cbArchivieren.UseVisualStyleBackColor = true;
			// 
			// cbEinlagern
			// 
			this.cbEinlagern.AutoSize = true;
			this.cbEinlagern.Location = new System.Drawing.Point(12, 108);
			this.cbEinlagern.Name = "cbEinlagern";
			this.cbEinlagern.Size = new System.Drawing.Size(256, 19);
			this.cbEinlagern.TabIndex = 1009;
			this.cbEinlagern.Text = "noch nicht eingelagerte Mengen einlagern";
			this.cbEinlagern.UseVisualStyleBackColor = true;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.cbUAAbschliessen);
			this.groupBox1.Controls.Add(this.laBereit);
			this.groupBox1.Controls.Add(this.laEinheitBereit);
			this.groupBox1.Controls.Add(this.dtBereitsEingelagert);
			this.groupBox1.Controls.Add(this.groupBox2);
			this.groupBox1.Controls.Add(this.cbÜberschreiben);
			this.groupBox1.Controls.Add(this.laEinheit);
			this.groupBox1.Controls.Add(this.dtEinlagerungMenge);
			this.groupBox1.Controls.Add(this.cbIstSoll);
			this.groupBox1.Controls.Add(this.cbEinlagern);
			this.groupBox1.Controls.Add(this.cbArchivieren);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(456, 321);
			this.groupBox1.TabIndex = 1004;
			this.groupBox1.TabStop = false;
			// 
			// cbUAAbschliessen
			// 
			this.cbUAAbschliessen.AutoSize = true;
			this.cbUAAbschliessen.Location = new System.Drawing.Point(12, 86);
			this.cbUAAbschliessen.Name = "cbUAAbschliessen";
			this.cbUAAbschliessen.Size = new System.Drawing.Size(173, 19);
			this.cbUAAbschliessen.TabIndex = 1034;
			this.cbUAAbschliessen.Text = "Unteraufträge abschließen";
			this.cbUAAbschliessen.UseVisualStyleBackColor = true;
			// 
			// laBereit
			// 
			this.laBereit.Location = new System.Drawing.Point(23, 137);
			this.laBereit.Name = "laBereit";
			this.laBereit.Size = new System.Drawing.Size(245, 15);
			this.laBereit.TabIndex = 1031;
			this.laBereit.Text = "Bereits eingelagerte Menge";
			this.laBereit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// laEinheitBereit
			// 
			this.laEinheitBereit.AutoSize = true;
			this.laEinheitBereit.Location = new System.Drawing.Point(366, 135);
			this.laEinheitBereit.Name = "laEinheitBereit";
			this.laEinheitBereit.Size = new System.Drawing.Size(59, 15);
			this.laEinheitBereit.TabIndex = 1033;
			this.laEinheitBereit.Text = "<Einheit>";
			this.laEinheitBereit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dtBereitsEingelagert
			// 
			this.dtBereitsEingelagert.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dtBereitsEingelagert.Location = new System.Drawing.Point(274, 134);
			this.dtBereitsEingelagert.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
			this.dtBereitsEingelagert.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
			this.dtBereitsEingelagert.Name = "dtBereitsEingelagert";
			this.dtBereitsEingelagert.Size = new System.Drawing.Size(89, 21);
			this.dtBereitsEingelagert.TabIndex = 1032;
			this.dtBereitsEingelagert.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.groupBox2.Controls.Add(this.laEinheitAusschuss);
			this.groupBox2.Controls.Add(this.dtAusschuss);
			this.groupBox2.Controls.Add(this.laAusschuss);
			this.groupBox2.Controls.Add(this.laEinheitGesamt);
			this.groupBox2.Controls.Add(this.dtGesamtProduktion);
			this.groupBox2.Controls.Add(this.laGesamt);
			this.groupBox2.Controls.Add(this.zephirLabel5);
			this.groupBox2.Controls.Add(this.zephirLabel6);
			this.groupBox2.Controls.Add(this.dtZuProduzieren);
			this.groupBox2.Controls.Add(this.laEinheitProd);
			this.groupBox2.Controls.Add(this.laEinheitIst);
			this.groupBox2.Controls.Add(this.dtBereitProduziert);
			this.groupBox2.Location = new System.Drawing.Point(8, 161);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(436, 154);
			this.groupBox2.TabIndex = 1031;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Produktionsmenge manuell festlegen";
			// 
			// laEinheitAusschuss
			// 
			this.laEinheitAusschuss.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.laEinheitAusschuss.AutoSize = true;
			this.laEinheitAusschuss.Location = new System.Drawing.Point(267, 130);
			this.laEinheitAusschuss.Name = "laEinheitAusschuss";
			this.laEinheitAusschuss.Size = new System.Drawing.Size(59, 15);
			this.laEinheitAusschuss.TabIndex = 1036;
			this.laEinheitAusschuss.Text = "<Einheit>";
			this.laEinheitAusschuss.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dtAusschuss
			// 
			this.dtAusschuss.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.dtAusschuss.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dtAusschuss.Location = new System.Drawing.Point(189, 127);
			this.dtAusschuss.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
			this.dtAusschuss.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.dtAusschuss.Name = "dtAusschuss";
			this.dtAusschuss.Size = new System.Drawing.Size(75, 21);
			this.dtAusschuss.TabIndex = 1035;
			this.dtAusschuss.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// laAusschuss
			// 
			this.laAusschuss.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.laAusschuss.AutoSize = true;
			this.laAusschuss.Location = new System.Drawing.Point(16, 130);
			this.laAusschuss.Name = "laAusschuss";
			this.laAusschuss.Size = new System.Drawing.Size(104, 15);
			this.laAusschuss.TabIndex = 1034;
			this.laAusschuss.Text = "davon Ausschuss";
			this.laAusschuss.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laEinheitGesamt
			// 
			this.laEinheitGesamt.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.laEinheitGesamt.AutoSize = true;
			this.laEinheitGesamt.Location = new System.Drawing.Point(268, 98);
			this.laEinheitGesamt.Name = "laEinheitGesamt";
			this.laEinheitGesamt.Size = new System.Drawing.Size(59, 15);
			this.laEinheitGesamt.TabIndex = 1033;
			this.laEinheitGesamt.Text = "<Einheit>";
			this.laEinheitGesamt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dtGesamtProduktion
			// 
			this.dtGesamtProduktion.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.dtGesamtProduktion.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dtGesamtProduktion.Location = new System.Drawing.Point(189, 95);
			this.dtGesamtProduktion.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
			this.dtGesamtProduktion.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.dtGesamtProduktion.Name = "dtGesamtProduktion";
			this.dtGesamtProduktion.Size = new System.Drawing.Size(75, 21);
			this.dtGesamtProduktion.TabIndex = 1032;
			this.dtGesamtProduktion.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// laGesamt
			// 
			this.laGesamt.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.laGesamt.AutoSize = true;
			this.laGesamt.Location = new System.Drawing.Point(16, 98);
			this.laGesamt.Name = "laGesamt";
			this.laGesamt.Size = new System.Drawing.Size(155, 15);
			this.laGesamt.TabIndex = 1031;
			this.laGesamt.Text = "Gesamtproduktionsmenge";
			this.laGesamt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zephirLabel5
			// 
			this.zephirLabel5.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.zephirLabel5.AutoSize = true;
			this.zephirLabel5.Location = new System.Drawing.Point(16, 31);
			this.zephirLabel5.Name = "zephirLabel5";
			this.zephirLabel5.Size = new System.Drawing.Size(103, 15);
			this.zephirLabel5.TabIndex = 1029;
			this.zephirLabel5.Text = "Bereits produziert";
			this.zephirLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zephirLabel6
			// 
			this.zephirLabel6.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.zephirLabel6.AutoSize = true;
			this.zephirLabel6.Location = new System.Drawing.Point(16, 65);
			this.zephirLabel6.Name = "zephirLabel6";
			this.zephirLabel6.Size = new System.Drawing.Size(117, 15);
			this.zephirLabel6.TabIndex = 1030;
			this.zephirLabel6.Text = "noch zu produzieren";
			this.zephirLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dtZuProduzieren
			// 
			this.dtZuProduzieren.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.dtZuProduzieren.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dtZuProduzieren.Location = new System.Drawing.Point(189, 63);
			this.dtZuProduzieren.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
			this.dtZuProduzieren.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.dtZuProduzieren.Name = "dtZuProduzieren";
			this.dtZuProduzieren.Size = new System.Drawing.Size(75, 21);
			this.dtZuProduzieren.TabIndex = 1030;
			this.dtZuProduzieren.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// laEinheitProd
			// 
			this.laEinheitProd.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.laEinheitProd.AutoSize = true;
			this.laEinheitProd.Location = new System.Drawing.Point(267, 65);
			this.laEinheitProd.Name = "laEinheitProd";
			this.laEinheitProd.Size = new System.Drawing.Size(59, 15);
			this.laEinheitProd.TabIndex = 1024;
			this.laEinheitProd.Text = "<Einheit>";
			this.laEinheitProd.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laEinheitIst
			// 
			this.laEinheitIst.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.laEinheitIst.AutoSize = true;
			this.laEinheitIst.Location = new System.Drawing.Point(267, 32);
			this.laEinheitIst.Name = "laEinheitIst";
			this.laEinheitIst.Size = new System.Drawing.Size(59, 15);
			this.laEinheitIst.TabIndex = 1027;
			this.laEinheitIst.Text = "<Einheit>";
			this.laEinheitIst.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dtBereitProduziert
			// 
			this.dtBereitProduziert.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.dtBereitProduziert.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dtBereitProduziert.Location = new System.Drawing.Point(189, 31);
			this.dtBereitProduziert.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
			this.dtBereitProduziert.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.dtBereitProduziert.Name = "dtBereitProduziert";
			this.dtBereitProduziert.Size = new System.Drawing.Size(75, 21);
			this.dtBereitProduziert.TabIndex = 1028;
			this.dtBereitProduziert.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// cbÜberschreiben
			// 
			this.cbÜberschreiben.AutoSize = true;
			this.cbÜberschreiben.Location = new System.Drawing.Point(12, 42);
			this.cbÜberschreiben.Name = "cbÜberschreiben";
			this.cbÜberschreiben.Protected = true;
			this.cbÜberschreiben.Size = new System.Drawing.Size(240, 19);
			this.cbÜberschreiben.TabIndex = 1007;
			this.cbÜberschreiben.TabStop = false;
			this.cbÜberschreiben.Text = "bestehende BDE-Daten überschreiben";
			this.cbÜberschreiben.UseVisualStyleBackColor = true;
			// 
			// laEinheit
			// 
			this.laEinheit.AutoSize = true;
			this.laEinheit.Location = new System.Drawing.Point(366, 108);
			this.laEinheit.Name = "laEinheit";
			this.laEinheit.Size = new System.Drawing.Size(59, 15);
			this.laEinheit.TabIndex = 1006;
			this.laEinheit.Text = "<Einheit>";
			this.laEinheit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dtEinlagerungMenge
			// 
			this.dtEinlagerungMenge.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dtEinlagerungMenge.Location = new System.Drawing.Point(274, 107);
			this.dtEinlagerungMenge.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
			this.dtEinlagerungMenge.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
			this.dtEinlagerungMenge.Name = "dtEinlagerungMenge";
			this.dtEinlagerungMenge.Size = new System.Drawing.Size(89, 21);
			this.dtEinlagerungMenge.TabIndex = 1020;
			this.dtEinlagerungMenge.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// buAusschussMelden
			// 
			this.buAusschussMelden.Location = new System.Drawing.Point(12, 8);
			this.buAusschussMelden.Name = "buAusschussMelden";
			this.buAusschussMelden.Size = new System.Drawing.Size(148, 23);
			this.buAusschussMelden.TabIndex = 1032;
			this.buAusschussMelden.Text = "Ausschuss melden";
			this.buAusschussMelden.UseVisualStyleBackColor = true;
			this.buAusschussMelden.Click += new System.EventHandler(this.buAusschussMelden_Click);
			// 
			// FertigstellenDialog
			// 
			this.ClientSize = new System.Drawing.Size(456, 361);
			this.Controls.Add(this.groupBox1);
			this.MaximumSize = new System.Drawing.Size(600, 400);
			this.MinimumSize = new System.Drawing.Size(462, 150);
			this.Name = "FertigstellenDialog";
			this.Controls.SetChildIndex(this.buttonPanel, 0);
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.buttonPanel.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.ResumeLayout(false);

        }
		#endregion
	}
}
