/*
 * A dialog for keeping the list of client numbers that the technology import leaves out. The
 * caller loads it with ListViewVonAußenBeschreiben, which fills the ListView and then copies its
 * items into the private list mandanten. The two buttons edit that list and redraw the ListView
 * from it. ListViewVonAußenLesen copies the view back into the list before returning it. OK and
 * Abbrechen only set DialogResult to OK or Abort.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Globalization;

namespace Import.ZephirProjektTechnologieImport.Auswahlformulare
{
    /// <summary>
    /// Summary description for Mandanten.
    /// </summary>		
    public class Mandantenauswahl : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox gbMandantenausschließen;
        private System.Windows.Forms.ColumnHeader chMandantennummer;
        private System.Windows.Forms.Button buEntfernen;
        private System.Windows.Forms.Button buAbbrechen;
        private System.Windows.Forms.Button buOk;
        private WindowsControlLibrary.BaseControls.ZephirLabel lblMandantennummer;
        private System.Windows.Forms.ListView lvMandanten;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox tbMandantennummer;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Button buAusschließen;
        private System.Windows.Forms.ImageList ImageList;
        /// <summary>
        /// Mirror of the ListView items. The two are kept in step only by MandantenRefresh and
        /// MandantenListViewFüllen, so each change to one side must be followed by the matching
        /// call.
        /// </summary>
        private List<string> mandanten = new List<string>();

        /// <summary>
        /// Konstrucktor
        /// </summary>
        public Mandantenauswahl()
        {
            InitializeComponent();
            // The tooltips are set here because toolTip and the buttons only exist once
            // InitializeComponent has run.
            this.toolTip.SetToolTip(this.buAusschließen, Sprachtools.Translate("Mandantennummer ausschließen"));
            this.toolTip.SetToolTip(this.buEntfernen, Sprachtools.Translate("Mandantennummer aus der Ausschlußliste löschen"));
            this.toolTip.SetToolTip(this.lvMandanten, Sprachtools.Translate("Enthält Mandanten die vom Technologieimport ausgeschlossen werden"));
        }

        /// <summary>
        /// Füllt die eigene ListView mit Mandanten
        /// </summary>
        private void MandantenListViewFüllen()
        {
            // The view is rebuilt from the list every time. Because lvMandanten sorts ascending by
            // text, the order shown can differ from the list order.
            this.lvMandanten.Items.Clear();
            foreach (string s in mandanten)
            {
                this.lvMandanten.Items.Add(s);
            }
        }
        /// <summary>
        /// Befüllt die Listview für ausgeschloßene Mandanten
        /// </summary>
        public void ListViewVonAußenBeschreiben(List<string> externe)
        {
            this.lvMandanten.Items.Clear();
            // A null or empty argument leaves the view empty, and the following refresh then also
            // empties mandanten.
            if (externe != null && externe.Count > 0)
            {
                foreach (string s in externe)
                {
                    this.lvMandanten.Items.Add(s);
                }
            }
            // The loaded values are copied into mandanten, so the button handlers work on the
            // external list from here on.
            MandantenRefresh();
        }
        
        /// <summary>
        /// Schreibt die Listviewelemente in die Arrayliste
        /// </summary>
        private void MandantenRefresh()
        {
            if (mandanten != null && mandanten.Count > 0)
            {
                mandanten.Clear();
            }
            if (this.lvMandanten.Items.Count > 0)
            {
                // The copy follows the view's sorted text order. For example, "7" and "10" come
                // back as "10", "7".
                foreach (ListViewItem item in this.lvMandanten.Items)
                {
                    mandanten.Add(item.Text);
                }
            }
        }
        /// <summary>
        /// Sendet die Liste mit ausgeschlossenen Mandanten an einen Aufrufer
        /// </summary>
        public List<string> ListViewVonAußenLesen()
        {
            MandantenRefresh();
            // The method returns the field's own list object, so later changes by the caller also
            // change this dialog's list.
            return mandanten;
        }
        
        /// <summary>
        /// Mandant wird der Ausschlußliste hinzugefügt
        /// </summary>
        private void buAusschließen_Click(object sender, System.EventArgs e)
        {
            // The text box is limited to three characters and a value range of 0 to 999. A number
            // already in the list is added again and then appears twice.
            this.mandanten.Add(this.tbMandantennummer.Text);
            MandantenListViewFüllen();
        }
        
        /// <summary>
        /// Mandant wird von der Ausschlußliste entfernt
        /// </summary>
        private void buEntfernen_Click(object sender, System.EventArgs e)
        {
            if (this.lvMandanten.FocusedItem != null)
            {
                // The list is rebuilt from every item whose text differs from the focused item, so
                // all copies of that number go together. For example, "5", "7", "5" with "5"
                // focused leaves only "7".
                mandanten = new List<string>();
                foreach (ListViewItem item in this.lvMandanten.Items)
                {
                    if (this.lvMandanten.FocusedItem.Text != item.Text)
                    {
                        mandanten.Add(item.Text);
                    }
                }
                MandantenListViewFüllen();
            }
            else
            {
                // With no focused item, a hint is shown and the list stays unchanged.
                ZephirEvents.Notification(Sprachtools.Translate("Sie haben kein zu löschenden Mandanten ausgewählt."), Sprachtools.S_Hinweis);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // components holds the image list and tooltip created in InitializeComponent, so
                // they are released with the form.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Mandantenauswahl));
            this.gbMandantenausschließen = new System.Windows.Forms.GroupBox();
            this.tbMandantennummer = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.buEntfernen = new System.Windows.Forms.Button();
            this.ImageList = new System.Windows.Forms.ImageList(this.components);
            this.buAusschließen = new System.Windows.Forms.Button();
            this.lblMandantennummer = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lvMandanten = new System.Windows.Forms.ListView();
            this.chMandantennummer = new System.Windows.Forms.ColumnHeader();
            this.buAbbrechen = new System.Windows.Forms.Button();
            this.buOk = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.gbMandantenausschließen.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbMandantenausschließen
            // 
            this.gbMandantenausschließen.Controls.Add(this.tbMandantennummer);
            this.gbMandantenausschließen.Controls.Add(this.buEntfernen);
            this.gbMandantenausschließen.Controls.Add(this.buAusschließen);
            this.gbMandantenausschließen.Controls.Add(this.lblMandantennummer);
            this.gbMandantenausschließen.Controls.Add(this.lvMandanten);
            this.gbMandantenausschließen.Location = new System.Drawing.Point(16, 8);
            this.gbMandantenausschließen.Name = "gbMandantenausschließen";
            this.gbMandantenausschließen.Size = new System.Drawing.Size(360, 232);
            this.gbMandantenausschließen.TabIndex = 5;
            this.gbMandantenausschließen.TabStop = false;
            this.gbMandantenausschließen.Text = "Mandanten ausschließen";
            // 
            // tbMandantennummer
            // 
            this.tbMandantennummer.Location = new System.Drawing.Point(128, 56);
            this.tbMandantennummer.MaxLength = 3;
            this.tbMandantennummer.MaxValue = 999;
            this.tbMandantennummer.MinValue = 0;
            this.tbMandantennummer.Name = "tbMandantennummer";
            this.tbMandantennummer.Size = new System.Drawing.Size(48, 20);
            this.tbMandantennummer.TabIndex = 6;
            this.tbMandantennummer.Value = 1;
            // 
            // buEntfernen
            // 
            this.buEntfernen.ImageIndex = 1;
            this.buEntfernen.ImageList = this.ImageList;
            this.buEntfernen.Location = new System.Drawing.Point(136, 152);
            this.buEntfernen.Name = "buEntfernen";
            this.buEntfernen.Size = new System.Drawing.Size(40, 32);
            this.buEntfernen.TabIndex = 5;
            this.buEntfernen.Click += new System.EventHandler(this.buEntfernen_Click);
            // 
            // ImageList
            // 
            this.ImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImageList.ImageStream")));
            this.ImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.ImageList.Images.SetKeyName(0, "");
            this.ImageList.Images.SetKeyName(1, "");
            // 
            // buAusschließen
            // 
            this.buAusschließen.ImageIndex = 0;
            this.buAusschließen.ImageList = this.ImageList;
            this.buAusschließen.Location = new System.Drawing.Point(136, 112);
            this.buAusschließen.Name = "buAusschließen";
            this.buAusschließen.Size = new System.Drawing.Size(40, 32);
            this.buAusschließen.TabIndex = 4;
            this.buAusschließen.Click += new System.EventHandler(this.buAusschließen_Click);
            // 
            // lblMandantennummer
            // 
            this.lblMandantennummer.Location = new System.Drawing.Point(8, 56);
            this.lblMandantennummer.Name = "lblMandantennummer";
            this.lblMandantennummer.Size = new System.Drawing.Size(112, 24);
            this.lblMandantennummer.TabIndex = 3;
            this.lblMandantennummer.Text = "Mandantennummer:";
            this.lblMandantennummer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lvMandanten
            // 
            this.lvMandanten.AllowColumnReorder = true;
            this.lvMandanten.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                          this.chMandantennummer});
            this.lvMandanten.FullRowSelect = true;
            this.lvMandanten.GridLines = true;
            this.lvMandanten.HideSelection = false;
            this.lvMandanten.Location = new System.Drawing.Point(192, 32);
            this.lvMandanten.MultiSelect = false;
            this.lvMandanten.Name = "lvMandanten";
            this.lvMandanten.Size = new System.Drawing.Size(160, 176);
            this.lvMandanten.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvMandanten.TabIndex = 0;
            this.lvMandanten.UseCompatibleStateImageBehavior = false;
            this.lvMandanten.View = System.Windows.Forms.View.Details;
            // 
            // chMandantennummer
            // 
            this.chMandantennummer.Text = "Ausgeschlossene Mandanten";
            this.chMandantennummer.Width = 156;
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Abort;
            this.buAbbrechen.Location = new System.Drawing.Point(288, 248);
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Size = new System.Drawing.Size(88, 24);
            this.buAbbrechen.TabIndex = 6;
            this.buAbbrechen.Text = "Abbrechen";
            // 
            // buOk
            // 
            this.buOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buOk.Location = new System.Drawing.Point(184, 248);
            this.buOk.Name = "buOk";
            this.buOk.Size = new System.Drawing.Size(88, 24);
            this.buOk.TabIndex = 7;
            this.buOk.Text = "OK";
            // 
            // Mandantenauswahl
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(392, 285);
            this.Controls.Add(this.buOk);
            this.Controls.Add(this.buAbbrechen);
            this.Controls.Add(this.gbMandantenausschließen);
            this.Name = "Mandantenauswahl";
            this.Text = "Erweiterte Einstellungen";
            this.gbMandantenausschließen.ResumeLayout(false);
            this.gbMandantenausschließen.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
