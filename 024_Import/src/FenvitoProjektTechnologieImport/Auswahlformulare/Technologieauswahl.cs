/*
 * Keeps a list of date strings to leave out of the technology import, shown in a sorted ListView.
 * The add button appends the picker's date text and the remove button drops the focused entry;
 * both rebuild the view from the backing list. Outside callers fill the view with
 * ListViewVonAußenBeschreiben and read it back with ListViewVonAußenLesen, and both copy the
 * view's items into the backing list first. The OK and Abbrechen buttons close the dialog with the
 * OK and Abort results.
 */
namespace Import.FenvitoProjektTechnologieImport.Auswahlformulare
{
using WindowsControlLibrary;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using WindowsControlLibrary.BaseControls;
    using WindowsControlLibrary.Globalization;
    using WindowsControlLibrary.Misc;

    /// <summary>
    /// Formular zum Festlegen der Daten, die vom Technologieimport ausgeschlossen werden.
    /// </summary>
    public class Technologieauswahl : Form
    {
        #region private Verzeichnisse

        /// <summary>
        /// Backing list for the view. It is edited in place on add but swapped for a new list on
        /// remove, so a reference a caller took earlier sees later additions but not removals.
        /// </summary>
        private List<string> daten = new();

        #endregion private Verzeichnisse

        #region public Arbeitsroutinen

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="Technologieauswahl"/> Klasse.
        /// </summary>
        public Technologieauswahl()
        {
            this.InitializeComponent();

            // Tooltips setzen
            this.toolTip.SetToolTip(this.buAusschließen, Sprachtools.Translate("Datum ausschließen"));
            this.toolTip.SetToolTip(this.buEntfernen, Sprachtools.Translate("Datum aus der Ausschlußliste löschen"));
            this.toolTip.SetToolTip(this.lvDaten, Sprachtools.Translate("Enthält Daten die vom Technologieimport ausgeschlossen werden"));
        }

        #endregion public Arbeitsroutinen

        #region private Arbeitsroutinen

        #region ListView

        /// <summary>
        /// ListView Füllen, bei jeder Änderung.
        /// </summary>
        private void DatenListViewFüllen()
        {
            // Listview löschen
            this.lvDaten.Items.Clear();

            // Schleife für die Einträge
            foreach (string r in this.daten)
            {
                // The item text is the stored string, with no duplicate check, so the same date
                // added twice shows twice.
                ListViewItem lvi = new(r);
                this.lvDaten.Items.Add(lvi);
            }
        }

        /// <summary>
        /// Replaces the view's content with the given strings; a null or empty list leaves the view
        /// empty and, through the refresh, clears the backing list too.
        /// </summary>
        public void ListViewVonAußenBeschreiben(List<string> externe)
        {
            this.lvDaten.Items.Clear();

            if (externe != null && externe.Count > 0)
            {
                foreach (var item in externe)
                {
                    ListViewItem lvi = new(item);
                    this.lvDaten.Items.Add(lvi);
                }
            }
            // Without this copy the backing list would keep its old entries, and the next add
            // would rebuild the view from them, losing the strings just loaded.
            this.DatenRefresh();
        }

        private void DatenRefresh()
        {
            if (this.daten != null && this.daten.Count > 0)
            {
                this.daten.Clear();
            }

            if (this.lvDaten.Items.Count > 0)
            {
                // Items come out in the view's order, which is ascending by text because of the
                // view's sorting, so the list follows text order and not necessarily date order.
                foreach (ListViewItem i in this.lvDaten.Items)
                {
                    this.daten.Add(i.Text);
                }
            }
        }

        /// <summary>
        /// Hollt über die Formular-Eigenschaften den Datenvorrat für die Datenausschluss-Liste.
        /// </summary>
        /// <returns>aktueller Stand der Liste von außerhalb (inhaltlich aktualisiert).</returns>
        public List<string> ListViewVonAußenLesen()
        {
            // Resyncs from the view so the result matches what the user sees, in the view's sorted
            // order.
            this.DatenRefresh();
            return this.daten;
        }

        #endregion ListView

        #endregion private Arbeitsroutinen

        #region Ereignisverarbeitung

        #region Schaltflächen

        /// <summary>
        /// Datum ausschliessen.
        /// </summary>
        /// <param name="sender">Objekt, von dem dieses Ereignis ausgelöst wurde</param>
        /// <param name="e">Parameter für die Ereignismeldung</param>
        private void buAusschließen_Click(object sender, EventArgs e)
        {
            // Text is the picker's displayed short-format date, so entries are compared and sorted
            // as strings from here on.
            this.daten.Add(this.dtpDatum.Text);
            this.DatenListViewFüllen();
        }

        /// <summary>
        /// Ausgeschlossenen Datum aus Liste löschen.
        /// </summary>
        /// <param name="sender">Objekt, von dem dieses Ereignis ausgelöst wurde</param>
        /// <param name="e">Parameter für die Ereignismeldung</param>
        private void buEntfernen_Click(object sender, EventArgs e)
        {
            if (this.lvDaten.FocusedItem != null)
            {
                // Rebuilds the list from the view minus the focused text instead of removing one
                // item.
                this.daten = new();

                foreach (ListViewItem l in this.lvDaten.Items)
                {
                    // Matching is by text, so every entry equal to the focused one goes: with A,
                    // A, B and focus on A, only B remains.
                    if (this.lvDaten.FocusedItem.Text != l.Text)
                    {
                        this.daten.Add(l.Text);
                    }
                }
                this.DatenListViewFüllen();
            }
            else
            {
                // With no focused item nothing changes and the user is told to pick a date first.
                FenvitoEvents.Notification(Sprachtools.Translate("Sie haben kein zu löschendes Datum ausgewählt."), Sprachtools.S_Hinweis);
            }
        }

        #endregion Schaltflächen

        #endregion Ereignisverarbeitung

        #region Code der von Visual Studio verwaltet wird.

        /// <summary>
        /// Bereinigen aller verwendeten Ressourcen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden;
        /// andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Von Windows Form-Designer generierter Code

        /// <summary>
        /// Benötigte Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new(typeof(Technologieauswahl));
            this.gbDatenausschließen = new GroupBox();
            this.lblDatum = new FenvitoLabel();
            this.dtpDatum = new WinFormsDateTimePicker();
            this.buEntfernen = new Button();
            this.imageList = new ImageList(this.components);
            this.buAusschließen = new Button();
            this.lvDaten = new ListView();
            this.chMandantennummer = new ColumnHeader();
            this.buOk = new Button();
            this.buAbbrechen = new Button();
            this.toolTip = new ToolTip(this.components);
            this.gbDatenausschließen.SuspendLayout();
            this.SuspendLayout();
            //
            // gbDatenausschließen
            //
            this.gbDatenausschließen.Controls.Add(this.lblDatum);
            this.gbDatenausschließen.Controls.Add(this.dtpDatum);
            this.gbDatenausschließen.Controls.Add(this.buEntfernen);
            this.gbDatenausschließen.Controls.Add(this.buAusschließen);
            this.gbDatenausschließen.Controls.Add(this.lvDaten);
            this.gbDatenausschließen.Location = new Point(16, 8);
            this.gbDatenausschließen.Name = "gbDatenausschließen";
            this.gbDatenausschließen.Size = new Size(360, 232);
            this.gbDatenausschließen.TabIndex = 6;
            this.gbDatenausschließen.TabStop = false;
            this.gbDatenausschließen.Text = "Daten ausschließen";
            //
            // lblDatum
            //
            this.lblDatum.Location = new Point(16, 56);
            this.lblDatum.Name = "lblDatum";
            this.lblDatum.Size = new Size(64, 24);
            this.lblDatum.TabIndex = 7;
            this.lblDatum.Text = "Datum:";
            this.lblDatum.TextAlign = ContentAlignment.MiddleLeft;
            //
            // dtpDatum
            //

            this.dtpDatum.Format = DateTimePickerFormat.Short;
            this.dtpDatum.Location = new Point(88, 56);
            this.dtpDatum.Name = "dtpDatum";
            this.dtpDatum.Size = new Size(88, 20);
            this.dtpDatum.TabIndex = 6;
            //
            // buEntfernen
            //
            this.buEntfernen.ImageIndex = 0;
            this.buEntfernen.ImageList = this.imageList;
            this.buEntfernen.Location = new Point(136, 152);
            this.buEntfernen.Name = "buEntfernen";
            this.buEntfernen.Size = new Size(40, 32);
            this.buEntfernen.TabIndex = 5;
            this.buEntfernen.Click += new EventHandler(this.buEntfernen_Click);
            //
            // imageList
            //
            this.imageList.ImageStream = (ImageListStreamer)resources.GetObject("imageList.ImageStream");
            this.imageList.TransparentColor = Color.Transparent;
            //

            this.imageList.Images.SetKeyName(0, "");
            this.imageList.Images.SetKeyName(1, "");
            //
            // buAusschließen
            //
            this.buAusschließen.ImageIndex = 1;
            this.buAusschließen.ImageList = this.imageList;
            this.buAusschließen.Location = new Point(136, 112);
            this.buAusschließen.Name = "buAusschließen";
            this.buAusschließen.Size = new Size(40, 32);
            this.buAusschließen.TabIndex = 4;
            this.buAusschließen.Click += new EventHandler(this.buAusschließen_Click);
            //
            // lvDaten
            //
            this.lvDaten.AllowColumnReorder = true;
            this.lvDaten.BackColor = SystemColors.Window;
            this.lvDaten.Columns.AddRange(new ColumnHeader[] {
            this.chMandantennummer});
            this.lvDaten.FullRowSelect = true;
            this.lvDaten.GridLines = true;
            this.lvDaten.HideSelection = false;
            this.lvDaten.Location = new Point(192, 32);
            this.lvDaten.MultiSelect = false;
            this.lvDaten.Name = "lvDaten";
            this.lvDaten.Size = new Size(160, 176);
            this.lvDaten.Sorting = SortOrder.Ascending;
            this.lvDaten.TabIndex = 0;
            this.lvDaten.UseCompatibleStateImageBehavior = false;
            this.lvDaten.View = View.Details;
            //
            // chMandantennummer
            //
            this.chMandantennummer.Text = "Ausgeschlossene Daten";
            this.chMandantennummer.Width = 156;
            //
            // buOk
            //
            this.buOk.DialogResult = DialogResult.OK;
            this.buOk.Location = new Point(184, 248);
            this.buOk.Name = "buOk";
            this.buOk.Size = new Size(88, 24);
            this.buOk.TabIndex = 9;
            this.buOk.Text = "OK";
            //
            // buAbbrechen
            //
            this.buAbbrechen.DialogResult = DialogResult.Abort;
            this.buAbbrechen.Location = new Point(288, 248);
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Size = new Size(88, 24);
            this.buAbbrechen.TabIndex = 8;
            this.buAbbrechen.Text = "Abbrechen";
            //
            // Technologieauswahl
            //
            this.AutoScaleBaseSize = new Size(5, 13);
            this.ClientSize = new Size(392, 285);
            this.Controls.Add(this.buOk);
            this.Controls.Add(this.buAbbrechen);
            this.Controls.Add(this.gbDatenausschließen);
            this.Name = "Technologieauswahl";
            this.Text = "Erweiterte Einstellungen";
            this.gbDatenausschließen.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion Von Windows Form-Designer generierter Code

        #region  Variablen

        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private IContainer components;

        private Button buEntfernen;
        private Button buAusschließen;
        private ColumnHeader chMandantennummer;
        private ImageList imageList;
        private GroupBox gbDatenausschließen;
        private ListView lvDaten;
        private WinFormsDateTimePicker dtpDatum;
        private FenvitoLabel lblDatum;
        private Button buOk;
        private Button buAbbrechen;
        private ToolTip toolTip;

        #endregion  Variablen

        #endregion Code der von Visual Studio verwaltet wird.
    }
}
