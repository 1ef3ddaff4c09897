/*
 * Shows one day's worker availability in a dialog: the time-model periods, which also go into an
 * editable panel; the planned availability periods; and the operations assigned to that day,
 * clipped to the day. The constructor fills all three lists. It gives the panel a working copy of
 * the time model and keeps a second copy as the unchanged baseline. Modified compares the two
 * copies, and both the settings button and OnClosing use it to decide whether to save the edited
 * day. A flag set by the settings button tells OnClosing that this decision was already made.
 */
using WindowsControlLibrary.Base.Helper;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls.Einheiten;
using PPS.Einrichtung;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    /// <summary>
    /// Dialog for a single date; the caller reads DialogResult, which ends as OK only after a save
    /// on close or after the settings dialog was shown.
    /// </summary>
    public class LeitstandEFTagesÜbersichtDialog : WindowsControlLibrary.Base.ZephirDialog
    {
        #region private fields
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvZeitmodell;
        private System.Windows.Forms.ColumnHeader chZMvon;
        private System.Windows.Forms.ColumnHeader chZMbis;
        private System.Windows.Forms.ColumnHeader chZManzahl;
        private System.Windows.Forms.GroupBox gbPlan;
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvPlan;
        private System.Windows.Forms.ColumnHeader chPlanVon;
        private System.Windows.Forms.ColumnHeader chPlanBis;
        private System.Windows.Forms.ColumnHeader chPlanAnzahl;
        private System.Windows.Forms.ColumnHeader chZMdauer;
        private System.Windows.Forms.ColumnHeader chPlanDauer;
        private System.Windows.Forms.GroupBox gbZuordnungen;
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvZuordnungen;
        private System.Windows.Forms.ColumnHeader chZRAuftrag;
        private System.Windows.Forms.ColumnHeader chZRArtNr;
        private System.Windows.Forms.ColumnHeader chZRArtBez;
        private System.Windows.Forms.ColumnHeader chZRFA;
        private System.Windows.Forms.ColumnHeader chZRPos;
        private System.Windows.Forms.ColumnHeader chZRAGBez;
        private System.Windows.Forms.ColumnHeader chZRRüst;
        private System.Windows.Forms.ColumnHeader chZRvon;
        private System.Windows.Forms.ColumnHeader chZRbis;
        private System.Windows.Forms.ColumnHeader chZRDauerBrutto;
        private System.Windows.Forms.ColumnHeader chZRDauerNetto;
        private System.Windows.Forms.ColumnHeader chZRAnz;
        private System.Windows.Forms.ColumnHeader chZRKunden;
        /// <summary>
        /// Baseline copy of the loaded time-model entries; nothing in this class changes it after
        /// the constructor.
        /// </summary>
        private Datenklassen.LEFzeitmodellTag tagCancel;
        /// <summary>
        /// Working copy of the time-model entries; it is the one saved and the one compared against
        /// tagCancel.
        /// </summary>
        private Datenklassen.LEFzeitmodellTag tagEdit;
        /// <summary>
        /// Editable time-model panel; it lies above gbZeitmodell in the z-order and covers that
        /// group box's area.
        /// </summary>
        private LeitstandEFZeitmodellPanel ucZeitmodell;
        /// <summary>
        /// Set once the settings dialog has been shown; OnClosing then leaves saving and the dialog
        /// result alone.
        /// </summary>
        private bool optionenDialogGezeigt = false;
        private System.Windows.Forms.GroupBox gbZeitmodell;
        private WindowsControlLibrary.BaseControls.ZephirButton buEinstellungen;
        /// <summary>
        /// Benötigte Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        #endregion
        #region public methods
        /// <summary>
        /// zm and plan are the day's time-model and planned availability periods, liste holds the
        /// operations to show, and datum selects the day shown in the title and used for clipping.
        /// </summary>
        public LeitstandEFTagesÜbersichtDialog(DateTime datum, List<ArbeitskraftVerfügbarkeit> zm, List<ArbeitskraftVerfügbarkeit> plan, IList<LEFzuordnung> liste)
        {
            InitializeComponent();

            tagEdit = new Datenklassen.LEFzeitmodellTag();
            tagCancel = new Datenklassen.LEFzeitmodellTag();
            // Becomes true at the first time-model entry, so the date is taken from that entry
            // only.
            bool first = false;

            // Sets the help-manual type for this dialog if it differs.
            if (HandBuchTyp != WindowsControlLibrary.Base.Helper.HandBuchTyp.Externe_Produktion) // Handbuch
                HandBuchTyp = WindowsControlLibrary.Base.Helper.HandBuchTyp.Externe_Produktion;

            // Appends the translated weekday name and the short date to the title given in
            // InitializeComponent.
            this.Text += " " + Sprachtools.TranslateVar(ZephirDate.WochenTagName(datum)) + ", " + datum.ToShortDateString();
            if (zm != null)
            {
                foreach (ArbeitskraftVerfügbarkeit arb in zm)
                {
                    // The item is created with one empty string per column, so every SubItems
                    // index used below already exists.
                    System.Windows.Forms.ListViewItem lvi = new System.Windows.Forms.ListViewItem(new string[lvZeitmodell.Columns.Count]);
                    lvi.SubItems[chZMvon.Index].Text = arb.von.ToShortTimeString();
                    lvi.SubItems[chZMbis.Index].Text = arb.bis.ToShortTimeString();
                    lvi.SubItems[chZManzahl.Index].Text = arb.Anzahl.ToString();
                    lvi.SubItems[chZManzahl.Index].Text = arb.Anzahl.ToString();
                    try
                    {
                        // Both ends are converted to UTC before subtracting so a clock change
                        // inside the shift does not skew the duration; for example 06:00 to 14:30
                        // gives 30600 seconds. A negative span is caught and leaves the cell
                        // empty.
                        lvi.SubItems[chZMdauer.Index].Text = WertEinheit.Time2String((uint)(arb.bis.ToUniversalTime() - arb.von.ToUniversalTime()).TotalSeconds, 13);
                    }
                    catch { }
                    this.lvZeitmodell.Items.Add(lvi);
                    // tagEdit receives the user's edits through the panel, while tagCancel keeps
                    // the loaded state as the baseline for Modified.
                    tagEdit.Add(arb);
                    tagCancel.Add(arb);
                    // The edited day's date is taken from the first time-model entry; with an
                    // empty list Datum keeps its default.
                    if (!first)
                    {
                        first = true;
                        tagEdit.Datum = arb.von.Date;
                        tagCancel.Datum = arb.von.Date;
                    }
                }

                // The plan list is read only when zm is not null, and it is then iterated without
                // its own null check.
                foreach (ArbeitskraftVerfügbarkeit arb in plan)
                {
                    // lvPlan has the same four columns as lvZeitmodell, so the count taken from
                    // lvZeitmodell still gives each plan row one subitem per column.
                    System.Windows.Forms.ListViewItem lvi = new System.Windows.Forms.ListViewItem(new string[lvZeitmodell.Columns.Count]);
                    lvi.SubItems[chPlanVon.Index].Text = arb.von.ToShortTimeString();
                    lvi.SubItems[chPlanBis.Index].Text = arb.bis.ToShortTimeString();
                    lvi.SubItems[chPlanAnzahl.Index].Text = arb.Anzahl.ToString();
                    try
                    {
                        // Plan durations use the same UTC subtraction and format argument as the
                        // time-model durations above.
                        lvi.SubItems[chPlanDauer.Index].Text = WertEinheit.Time2String((uint)(arb.bis.ToUniversalTime() - arb.von.ToUniversalTime()).TotalSeconds, 13);
                    }
                    catch { }
                    this.lvPlan.Items.Add(lvi);
                }
            }

            // -------------------------------------------------------------------
            // Zuordnungen
            // -------------------------------------------------------------------
            DateTime vonUTC = datum.Date.ToUniversalTime();
            DateTime bisUTC = datum.Date.AddDays(1).ToUniversalTime();
            if (liste != null)
            {
                foreach (LEFzuordnung data in liste)
                {
                    System.Windows.Forms.ListViewItem lvi = new System.Windows.Forms.ListViewItem(new string[lvZuordnungen.Columns.Count]);
                    lvi.SubItems[chZRAGBez.Index].Text = data.Bezeichnung;
                    lvi.SubItems[chZRArtBez.Index].Text = data.ArtikelBezeichnung;
                    lvi.SubItems[chZRArtNr.Index].Text = data.ArtikelNummer;
                    // Rows without a production order show an empty cell instead of failing on the
                    // null reference.
                    lvi.SubItems[chZRFA.Index].Text = data.Fertigungsauftrag != null ? data.Fertigungsauftrag.VolleNummer : "";
                    lvi.SubItems[chZRAuftrag.Index].Text = data.BelegeString;
                    // When IsEigenleistung is false, a space and the translated "FL" are appended
                    // to the position text.
                    lvi.SubItems[chZRPos.Index].Text = data.PositionAGinFA + (data.IsEigenleistung ? "" : " " + Sprachtools.Translate("FL"));
                    lvi.SubItems[chZRRüst.Index].Text = data.BearbTypToString;
                    try
                    {
                        // Durations are counted only inside the day window, given in minutes and
                        // converted to seconds for Time2String; for example 90.5 minutes give 5430
                        // seconds. A failing conversion leaves the cell empty instead of stopping
                        // the dialog.
                        lvi.SubItems[chZRDauerBrutto.Index].Text = WertEinheit.Time2String((uint)(data.BruttoMinutenVonBis(vonUTC, bisUTC) * 60), PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
                    }
                    catch { }
                    try
                    {
                        // Net duration uses the same window, conversion and configured maximum
                        // time unit as the gross duration.
                        lvi.SubItems[chZRDauerNetto.Index].Text = WertEinheit.Time2String((uint)(data.NettoMinutenVonBis(vonUTC, bisUTC) * 60), PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
                    }
                    catch { }
                    lvi.SubItems[chZRKunden.Index].Text = data.KundenString;

                    // An operation that starts before this day's midnight is shown from 00:00, and
                    // one that ends after the next midnight is shown until 24:00, so each row
                    // shows only the part that falls on this day.
                    lvi.SubItems[chZRvon.Index].Text = (vonUTC > data.StartZeitUTC) ? "00:00" : data.StartZeitUTC.ToLocalTime().ToShortTimeString();
                    lvi.SubItems[chZRbis.Index].Text = (bisUTC < data.EndeZeitUTC) ? "24:00" : data.EndeZeitUTC.ToLocalTime().ToShortTimeString();
                    // AnzahlMitarbeiter is shown unchanged, without clipping to the day.
                    lvi.SubItems[chZRAnz.Index].Text = data.AnzahlMitarbeiter.ToString();
                    this.lvZuordnungen.Items.AddOptimiert(lvi);
                }
            }
            // Rows added with AddOptimiert only appear after this call, so it must follow the
            // loop, even when liste is null.
            lvZuordnungen.Items.ShowAddedListViewItems();
            // -------------------------------------------------------------------
            ucZeitmodell.LefZeitmodellTag = tagEdit;
            ucZeitmodell.SetAnzeigeZeitmodellTag();
            // Without a time model the panel is read-only and Modified stays false.
            ucZeitmodell.Protected = (zm == null);
        }

        /// <summary>
        /// gibt zurück, ob die Zeitmodelle geändert wurden
        /// </summary>
        private bool Modified
        {
            // Example: if an entry's von changes from 06:00 to 06:15 and the count stays the same,
            // the minute comparison differs and the getter returns true.
            get
            {
                // A protected panel means no time model was passed in, so there is nothing to
                // save.
                if (ucZeitmodell.Protected)
                    return false;
                // A different number of entries counts as a change before any entry is compared,
                // so the indexed loop below never reads past the end of tagCancel.
                if (tagEdit.Count != tagCancel.Count)
                    return true;
                for (int i = 0; i < tagEdit.Count; i++)
                {
                    // Only hour and minute of von and bis and the count are compared, so a
                    // change in seconds or a different date alone does not count as a
                    // modification.
                    if ((tagEdit[i].von.Hour != tagCancel[i].von.Hour)
                        || (tagEdit[i].von.Minute != tagCancel[i].von.Minute)
                        || (tagEdit[i].bis.Hour != tagCancel[i].bis.Hour)
                        || (tagEdit[i].bis.Minute != tagCancel[i].bis.Minute)
                        || (tagEdit[i].Anzahl != tagCancel[i].Anzahl))
                        return true;
                }
                return false;
            }
        }
        #endregion
        #region Windows Form Designer generated code
        /// <summary>
        /// Designer components are disposed only on an explicit dispose; the base class handles the
        /// rest in both cases.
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
        /// Designer layout; the constructor addresses cells through each header's Index, so the
        /// order in the Columns.AddRange calls determines which subitem each value goes into.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LeitstandEFTagesÜbersichtDialog));
            this.lvZeitmodell = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chZMvon = new System.Windows.Forms.ColumnHeader();
            this.chZMbis = new System.Windows.Forms.ColumnHeader();
            this.chZMdauer = new System.Windows.Forms.ColumnHeader();
            this.chZManzahl = new System.Windows.Forms.ColumnHeader();
            this.gbZeitmodell = new System.Windows.Forms.GroupBox();
            this.gbPlan = new System.Windows.Forms.GroupBox();
            this.lvPlan = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chPlanVon = new System.Windows.Forms.ColumnHeader();
            this.chPlanBis = new System.Windows.Forms.ColumnHeader();
            this.chPlanDauer = new System.Windows.Forms.ColumnHeader();
            this.chPlanAnzahl = new System.Windows.Forms.ColumnHeader();
            this.gbZuordnungen = new System.Windows.Forms.GroupBox();
            this.lvZuordnungen = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chZRAuftrag = new System.Windows.Forms.ColumnHeader();
            this.chZRArtNr = new System.Windows.Forms.ColumnHeader();
            this.chZRArtBez = new System.Windows.Forms.ColumnHeader();
            this.chZRFA = new System.Windows.Forms.ColumnHeader();
            this.chZRPos = new System.Windows.Forms.ColumnHeader();
            this.chZRAGBez = new System.Windows.Forms.ColumnHeader();
            this.chZRRüst = new System.Windows.Forms.ColumnHeader();
            this.chZRAnz = new System.Windows.Forms.ColumnHeader();
            this.chZRvon = new System.Windows.Forms.ColumnHeader();
            this.chZRbis = new System.Windows.Forms.ColumnHeader();
            this.chZRDauerBrutto = new System.Windows.Forms.ColumnHeader();
            this.chZRDauerNetto = new System.Windows.Forms.ColumnHeader();
            this.chZRKunden = new System.Windows.Forms.ColumnHeader();
            this.ucZeitmodell = new PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.LeitstandEFZeitmodellPanel();
            this.buEinstellungen = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.gbZeitmodell.SuspendLayout();
            this.gbPlan.SuspendLayout();
            this.gbZuordnungen.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvZeitmodell
            // 
            this.lvZeitmodell.AllowColumnReorder = true;
            this.lvZeitmodell.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.lvZeitmodell.BackColor = System.Drawing.SystemColors.Window;
            this.lvZeitmodell.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                           this.chZMvon,
                                                                                           this.chZMbis,
                                                                                           this.chZMdauer,
                                                                                           this.chZManzahl});
            this.lvZeitmodell.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvZeitmodell.FullRowSelect = true;
            this.lvZeitmodell.GridLines = true;
            this.lvZeitmodell.HideSelection = false;
            this.lvZeitmodell.Location = new System.Drawing.Point(8, 20);
            this.lvZeitmodell.Name = "lvZeitmodell";
            this.lvZeitmodell.Protected = false;
            this.lvZeitmodell.Size = new System.Drawing.Size(112, 76);
            this.lvZeitmodell.TabIndex = 1001;
            this.lvZeitmodell.UseCompatibleStateImageBehavior = false;
            this.lvZeitmodell.View = System.Windows.Forms.View.Details;
            // 
            // chZMvon
            // 
            this.chZMvon.Text = "von";
            this.chZMvon.Width = 80;
            // 
            // chZMbis
            // 
            this.chZMbis.Text = "bis";
            this.chZMbis.Width = 80;
            // 
            // chZMdauer
            // 
            this.chZMdauer.Text = "Dauer";
            this.chZMdauer.Width = 100;
            // 
            // chZManzahl
            // 
            this.chZManzahl.Text = "Anzahl";
            // 
            // gbZeitmodell
            // 
            this.gbZeitmodell.Controls.Add(this.lvZeitmodell);
            this.gbZeitmodell.Location = new System.Drawing.Point(28, 24);
            this.gbZeitmodell.Name = "gbZeitmodell";
            this.gbZeitmodell.Size = new System.Drawing.Size(128, 104);
            this.gbZeitmodell.TabIndex = 1002;
            this.gbZeitmodell.TabStop = false;
            this.gbZeitmodell.Text = "Anwesende Arbeitskräfte nach Zeitmodell";
            // 
            // gbPlan
            // 
            this.gbPlan.Controls.Add(this.lvPlan);
            this.gbPlan.Location = new System.Drawing.Point(372, 4);
            this.gbPlan.Name = "gbPlan";
            this.gbPlan.Size = new System.Drawing.Size(364, 168);
            this.gbPlan.TabIndex = 1003;
            this.gbPlan.TabStop = false;
            this.gbPlan.Text = "Anwesende Arbeitskräfte nach Planung";
            // 
            // lvPlan
            // 
            this.lvPlan.AllowColumnReorder = true;
            this.lvPlan.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.lvPlan.BackColor = System.Drawing.SystemColors.Window;
            this.lvPlan.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                     this.chPlanVon,
                                                                                     this.chPlanBis,
                                                                                     this.chPlanDauer,
                                                                                     this.chPlanAnzahl});
            this.lvPlan.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvPlan.FullRowSelect = true;
            this.lvPlan.GridLines = true;
            this.lvPlan.HideSelection = false;
            this.lvPlan.Location = new System.Drawing.Point(8, 20);
            this.lvPlan.Name = "lvPlan";
            this.lvPlan.Protected = false;
            this.lvPlan.Size = new System.Drawing.Size(348, 140);
            this.lvPlan.TabIndex = 1006;
            this.lvPlan.UseCompatibleStateImageBehavior = false;
            this.lvPlan.View = System.Windows.Forms.View.Details;
            // 
            // chPlanVon
            // 
            this.chPlanVon.Text = "von";
            this.chPlanVon.Width = 80;
            // 
            // chPlanBis
            // 
            this.chPlanBis.Text = "bis";
            this.chPlanBis.Width = 80;
            // 
            // chPlanDauer
            // 
            this.chPlanDauer.Text = "Dauer";
            this.chPlanDauer.Width = 100;
            // 
            // chPlanAnzahl
            // 
            this.chPlanAnzahl.Text = "Anzahl";
            // 
            // gbZuordnungen
            // 
            this.gbZuordnungen.Controls.Add(this.lvZuordnungen);
            this.gbZuordnungen.Location = new System.Drawing.Point(4, 176);
            this.gbZuordnungen.Name = "gbZuordnungen";
            this.gbZuordnungen.Size = new System.Drawing.Size(732, 176);
            this.gbZuordnungen.TabIndex = 1004;
            this.gbZuordnungen.TabStop = false;
            this.gbZuordnungen.Text = "Arbeitsgänge nach Planung";
            // 
            // lvZuordnungen
            // 
            this.lvZuordnungen.AllowColumnReorder = true;
            this.lvZuordnungen.AllowDrop = true;
            this.lvZuordnungen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvZuordnungen.BackColor = System.Drawing.SystemColors.Window;
            this.lvZuordnungen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                            this.chZRAuftrag,
                                                                                            this.chZRArtNr,
                                                                                            this.chZRArtBez,
                                                                                            this.chZRFA,
                                                                                            this.chZRPos,
                                                                                            this.chZRAGBez,
                                                                                            this.chZRRüst,
                                                                                            this.chZRAnz,
                                                                                            this.chZRvon,
                                                                                            this.chZRbis,
                                                                                            this.chZRDauerBrutto,
                                                                                            this.chZRDauerNetto,
                                                                                            this.chZRKunden});
            this.lvZuordnungen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvZuordnungen.FullRowSelect = true;
            this.lvZuordnungen.GridLines = true;
            this.lvZuordnungen.HideSelection = false;
            this.lvZuordnungen.Location = new System.Drawing.Point(8, 16);
            this.lvZuordnungen.Name = "lvZuordnungen";
            this.lvZuordnungen.Protected = false;
            this.lvZuordnungen.Size = new System.Drawing.Size(716, 152);
            this.lvZuordnungen.TabIndex = 1007;
            this.lvZuordnungen.UseCompatibleStateImageBehavior = false;
            this.lvZuordnungen.View = System.Windows.Forms.View.Details;
            // 
            // chZRAuftrag
            // 
            this.chZRAuftrag.Text = "Auftrag";
            this.chZRAuftrag.Width = 113;
            // 
            // chZRArtNr
            // 
            this.chZRArtNr.Text = "Artikel-Nr.";
            this.chZRArtNr.Width = 120;
            // 
            // chZRArtBez
            // 
            this.chZRArtBez.Text = "Artikel";
            this.chZRArtBez.Width = 140;
            // 
            // chZRFA
            // 
            this.chZRFA.Text = "Fertigungsauftrag";
            this.chZRFA.Width = 129;
            // 
            // chZRPos
            // 
            this.chZRPos.Text = "FA-Pos.";
            this.chZRPos.Width = 90;
            // 
            // chZRAGBez
            // 
            this.chZRAGBez.Text = "Arbeitsgang";
            this.chZRAGBez.Width = 157;
            // 
            // chZRRüst
            // 
            this.chZRRüst.Text = "Typ";
            this.chZRRüst.Width = 102;
            // 
            // chZRAnz
            // 
            this.chZRAnz.Text = "Anz. AK";
            // 
            // chZRvon
            // 
            this.chZRvon.Text = "von";
            this.chZRvon.Width = 113;
            // 
            // chZRbis
            // 
            this.chZRbis.Text = "bis";
            this.chZRbis.Width = 200;
            // 
            // chZRDauerBrutto
            // 
            this.chZRDauerBrutto.Text = "Dauer Brutto";
            this.chZRDauerBrutto.Width = 120;
            // 
            // chZRDauerNetto
            // 
            this.chZRDauerNetto.Text = "Dauer Netto";
            this.chZRDauerNetto.Width = 120;
            // 
            // chZRKunden
            // 
            this.chZRKunden.Text = "Kunde";
            this.chZRKunden.Width = 200;
            // 
            // ucZeitmodell
            // 
            this.ucZeitmodell.Caption = "Anwesende Arbeitskräfte nach Zeitmodell";
            this.ucZeitmodell.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.ucZeitmodell.Location = new System.Drawing.Point(4, 4);
            this.ucZeitmodell.Name = "ucZeitmodell";
            this.ucZeitmodell.Protected = false;
            this.ucZeitmodell.Size = new System.Drawing.Size(364, 168);
            this.ucZeitmodell.TabIndex = 1005;
            // 
            // buEinstellungen
            // 
            this.buEinstellungen.Location = new System.Drawing.Point(8, 363);
            this.buEinstellungen.Name = "buEinstellungen";
            this.buEinstellungen.Size = new System.Drawing.Size(100, 23);
            this.buEinstellungen.TabIndex = 1008;
            this.buEinstellungen.Text = "Einstellungen";
            this.buEinstellungen.UseVisualStyleBackColor = true;
            this.buEinstellungen.Click += new System.EventHandler(this.buEinstellungen_Click);
            // 
            // LeitstandEFTagesÜbersichtDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(739, 395);
            this.Controls.Add(this.buEinstellungen);
            this.Controls.Add(this.ucZeitmodell);
            this.Controls.Add(this.gbZuordnungen);
            this.Controls.Add(this.gbPlan);
            this.Controls.Add(this.gbZeitmodell);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "LeitstandEFTagesÜbersichtDialog";
            this.Text = "Verfügbarkeit Arbeitskräfte";
            this.Controls.SetChildIndex(this.gbZeitmodell, 0);
            this.Controls.SetChildIndex(this.gbPlan, 0);
            this.Controls.SetChildIndex(this.gbZuordnungen, 0);
            this.Controls.SetChildIndex(this.ucZeitmodell, 0);
            this.Controls.SetChildIndex(this.buEinstellungen, 0);
            this.gbZeitmodell.ResumeLayout(false);
            this.gbPlan.ResumeLayout(false);
            this.gbZuordnungen.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
        #region button events
        /// <summary>
        /// The day's changes are handled before the settings dialog opens, so unsaved edits are
        /// settled while this dialog still owns them.
        /// </summary>
        private void buEinstellungen_Click(object sender, System.EventArgs e)
        {
            if (Modified)
            {
                // Cancel keeps this dialog open and skips the settings dialog; No drops the
                // changes, which are not asked about again on close.
                DialogResult dlgResult = MessageBox.Show(this, Sprachtools.Translate("Das Zeitmodell für den {0} wurde geändert. Möchten Sie die Änderungen speichern?", tagEdit.Datum.ToShortDateString()), Sprachtools.Translate("Zeitmodell"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (dlgResult == DialogResult.Cancel)
                    return;
                if (dlgResult == DialogResult.Yes)
                    tagEdit.Save(true);
            }
            // The using block disposes the settings dialog after ShowDialog returns, whatever its
            // result.
            using (LeitstandEFOptionenDialog dlg = new LeitstandEFOptionenDialog())
            {
                // Moves of the settings dialog are forwarded as moves of this dialog, and the
                // handler is removed again before disposal.
                dlg.Move += new System.EventHandler(dlg_Move);
                dlg.SetTabArbeitskräfte();
                dlg.ShowDialog(this);
                // Removing the handler uses a new delegate for the same method, which removes the
                // one added above.
                dlg.Move -= new System.EventHandler(dlg_Move);
                optionenDialogGezeigt = true;
                // Showing the settings dialog always ends this dialog with OK;
                // optionenDialogGezeigt tells OnClosing that the day's model was already saved or
                // dropped above, so it is not saved or asked about a second time.
                this.OkButton.PerformClick();
            }
        }
        #endregion

        /// <summary>
        /// Raises this dialog's own Move event with the settings dialog's event arguments, so
        /// handlers attached to this dialog react to the settings dialog being moved.
        /// </summary>
        private void dlg_Move(object sender, System.EventArgs e)
        {
            this.OnMove(e);
        }

        /// <summary>
        /// The base class runs first, and the dialog result is then adjusted according to whether
        /// the time model was changed.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing (e);

            // After the settings dialog the result is left as set by OkButton; otherwise only OK
            // with a changed model saves, and every other close, including OK without changes, is
            // reported to the caller as Cancel.
            if (!optionenDialogGezeigt)
            {
                // Modified is false whenever the panel is protected, so a dialog opened without a
                // time model never saves here.
                if (this.DialogResult == DialogResult.OK && Modified)
                {
                    tagEdit.Save(true);
                }
                else
                {
                    this.DialogResult = DialogResult.Cancel;
                }
            }
        }
    }
}
