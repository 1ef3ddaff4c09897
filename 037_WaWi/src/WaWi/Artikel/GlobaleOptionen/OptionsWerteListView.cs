/*
 * Shows the GlobalerWert entries of one GlobaleOption as rows with Nummer, Bezeichnung, add-on and
 * six price-list columns, and optionally an image for each entry. Load resets the view through
 * Empty, creates one item per value with the value stored in Tag, and formats each item in
 * UpdateListViewItem. The add, edit and delete events of the editable list view open
 * OptionsWertDialog or delete the value. Adding and editing are refused while the option has
 * unsaved changes. Index 0 of imageList is a blank image that is kept across Empty.
 */
namespace WaWi.Artikel.GlobaleOptionen
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using WindowsControlLibrary.Benutzerverwaltung;
    using WindowsControlLibrary.Base;
    using WindowsControlLibrary.BaseControls;
    using WindowsControlLibrary.Misc;
    using WindowsControlLibrary.SpecialControls;
    using WindowsControlLibrary.BaseControls.ListViewControl;
    using WaWi.Artikel.GlobaleOptionen;

    using WindowsControlLibrary.Globalization;
    
    /// <summary>
    /// Eigenschaften einer Artikeloption
    /// </summary>
    [System.ComponentModel.DesignerCategoryAttribute("Form")]
    public class OptionsWerteListView : EditableListView, IEmptyableControl
    {
        #region Variablen
        /// <summary>
        /// Globale Option, die angezeigt und editiert wird
        /// </summary>
        private GlobaleOption globaleOption;
        /// <summary>
        /// Können die Bilder in der Liste angezeigt werden?
        /// </summary>
        private bool bilderAnzeigen;
        #endregion
        #region Enthaltene Controls
        /// <summary>
        /// Owns imageList, so disposing it also disposes the images.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ColumnHeader chNummer;
        private System.Windows.Forms.ColumnHeader chBezeichnung;
        private System.Windows.Forms.ColumnHeader chKürzel;
        /// <summary>
        /// chPL1 to chPL6 show Preisliste[0] to Preisliste[5] in that order.
        /// </summary>
        private System.Windows.Forms.ColumnHeader chPL1;
        private System.Windows.Forms.ColumnHeader chPL2;
        private System.Windows.Forms.ColumnHeader chPL3;
        private System.Windows.Forms.ColumnHeader chPL4;
        private System.Windows.Forms.ColumnHeader chPL5;
        private System.Windows.Forms.ColumnHeader chPL6;
        /// <summary>
        /// Index 0 holds the blank image loaded from resources; one image is appended for each item
        /// that UpdateListViewItem formats.
        /// </summary>
        private System.Windows.Forms.ImageList imageList;
        #endregion
        #region Konstruktor
        /// <summary>
        /// Standardkonstruktor
        /// </summary>
        public OptionsWerteListView()
        {
            // Initialisiert die Controls
            InitializeComponent();

            // Prüfen, ob überhaupt ein Benutzer angemeldet ist und die Einstellungen gezeigt werden sollen oder
            // nur der Designer die Werte haben will
            user = WindowsControlLibrary.Benutzerverwaltung.User.Current;
            // user is read in UpdateListViewItem for the currency suffix and holds whatever
            // User.Current was at construction.
            if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
                return;
        }
        #endregion

        #region Interface-Funktionen
        /// <summary>
        /// Neue Daten laden und vorhandene löschen
        /// </summary>
        public void Empty()
        {
            // Clears the items in the base class; the image list is trimmed below.
            base.Empty();
            // Image 0 must be taken before Clear. Example: after three items with images the list
            // holds 4 entries, and after Empty it holds 1.
            Image leeresBild = imageList.Images[0];
            imageList.Images.Clear();
            imageList.Images.Add(leeresBild); // Zuerst das leere Bild reinkopieren.
            // Without a loaded option, the add and edit handlers return without doing anything.
            globaleOption = null;
        }

        /// <summary>
        /// Artikeloptionswerte in Liste laden
        /// </summary>
        public void Load(GlobaleOption GlobOp, bool BilderAnzeigen)
        {
            // Set first because UpdateListViewItem reads it for every item created below.
            bilderAnzeigen = BilderAnzeigen;
            if (bilderAnzeigen)
            {
                // New-item row shows the blank image at index 0.
                this.SmallImageList = imageList;
                this.NeuItem.ImageIndex = 0;
            }
            else
            {
                // Ends with no small image list and the new-item row without an image index.
                NeuItem.ImageIndex = -1;
                SmallImageList = new ImageList(components);
                SmallImageList.ImageSize = new Size(1, 1);
                SmallImageList = null;
            }

            // Empty clears globaleOption, so the new option must be assigned after this call.
            this.Empty();
            this.globaleOption = GlobOp;
            List<ListViewItem> lvis = new List<ListViewItem>();
            foreach (GlobalerWert gw in this.globaleOption.OptionsWerte)
            {
                // One empty string per column gives SubItems an entry for each column, so
                // UpdateListViewItem can index by column Index; with 9 columns that is 9
                // sub-items.
                ListViewItem lvi = new ListViewItem(new string[Columns.Count]);
                lvi.Tag = gw;
                UpdateListViewItem(lvi);
                lvis.Add(lvi);
            }
            // Daten in Liste schaufeln
            BeginUpdate();
            // All rows are added between BeginUpdate and EndUpdate, so the view repaints once.
            this.Items.AddRange(lvis.ToArray());
            EndUpdate();
        }

        /// <summary>
        /// Aktualisiert den angegebenen Listenview
        /// </summary>
        /// <param name="Lvi">ListViewItem, dessen Daten aktualisiert werden sollen</param>
        private void UpdateListViewItem(ListViewItem Lvi)
        {
            // Tag holds the GlobalerWert that was set when the item was created.
            GlobalerWert gw = (GlobalerWert)Lvi.Tag;

            // Nummer
            Lvi.SubItems[chNummer.Index].Text = gw.Nummer.Nummer;

            // Bezeichnung
            Lvi.SubItems[chBezeichnung.Index].Text = gw.Bezeichnung;

            // Kürzel
            Lvi.SubItems[chKürzel.Index].Text = gw.AddOn;

            // Preislisten
            string ext = gw.IsProzent ? " %" : 
                " " + (user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez);
            // Suffix: " %" if IsProzent, otherwise the tenant currency's WKZ, or Kurzbez when WKZ
            // is empty; with WKZ "EUR" a cell reads as the formatted value followed by " EUR".
            // Preisliste must have at least six entries.
            Lvi.SubItems[chPL1.Index].Text = string.Format("{0}{1}", Format.NKSMinAnzeige(gw.Preisliste[0]), ext);
            Lvi.SubItems[chPL2.Index].Text = string.Format("{0}{1}", Format.NKSMinAnzeige(gw.Preisliste[1]), ext);
            Lvi.SubItems[chPL3.Index].Text = string.Format("{0}{1}", Format.NKSMinAnzeige(gw.Preisliste[2]), ext);
            Lvi.SubItems[chPL4.Index].Text = string.Format("{0}{1}", Format.NKSMinAnzeige(gw.Preisliste[3]), ext);
            Lvi.SubItems[chPL5.Index].Text = string.Format("{0}{1}", Format.NKSMinAnzeige(gw.Preisliste[4]), ext);
            Lvi.SubItems[chPL6.Index].Text = string.Format("{0}{1}", Format.NKSMinAnzeige(gw.Preisliste[5]), ext);

            // Bild Image des GlobalenWertes im ListView anzeigen und Index speichern
            if (bilderAnzeigen)
            {
                // Images.Add returns the new index. Each call appends an image, so refreshing an
                // item after an edit adds another entry, and older images stay until Empty.
                Lvi.ImageIndex = this.imageList.Images.Add(gw.Image, gw.TransparentColor);
            }
        }

        #endregion
        #region Ereignisse
        /// <summary>
        /// Einen Artikeloptionswert bearbeiten
        /// </summary>
        /// <param name="sender">void</param>
        /// <param name="e">EventArgs</param>
        private void OptionsWerteListView_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            // Check if everything is correct before proceeding
            if (this.globaleOption == null || this.SelectedItems.Count == 0)
                return;
            // Editing is blocked until the option itself has been saved.
            if (this.globaleOption.Modified)
            {
                MessageBox.Show(this, Sprachtools.Translate("Bitte speichern Sie zuerst die Artikeloption, bevor Sie einen Optionswert hinzufügen."),
                    Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // Dialog zeigen
            using (OptionsWertDialog aowe = new OptionsWertDialog((GlobalerWert)this.SelectedItems[0].Tag))
            {
                // The dialog has already saved the value on OK, so only the row text and image
                // need refreshing.
                if (aowe.ShowDialog(this) == DialogResult.OK)
                    UpdateListViewItem(this.SelectedItems[0]);
            }
        }

        /// <summary>
        /// Einen Artikeloptionswert dazunehmen
        /// </summary>
        /// <param name="sender">void</param>
        /// <param name="e">EventArgs</param>
        private void OptionsWerteListView_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            // Check if everything is correct before proceeding
            if (this.globaleOption == null)
                return;
            // Adding is blocked until the option has been saved.
            if (this.globaleOption.Modified)
            {
                MessageBox.Show(this, Sprachtools.Translate("Bitte speichern Sie zuerst die Artikeloption, bevor Sie einen Optionswert hinzufügen."),
                    Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // Dialog zeigen
            GlobalerWert gw = new GlobalerWert(User.Current, this.globaleOption);
            // The new value belongs to the loaded option and is handed to the dialog, which fills
            // it and saves it.
            using (OptionsWertDialog aowe = new OptionsWertDialog(gw))
            {
                // If the dialog is not confirmed with OK, the new value is deleted through
                // gw.Delete and no row is added.
                if (aowe.ShowDialog(this) == DialogResult.OK)
                {
                    // Built the same way as in Load, so UpdateListViewItem finds one sub-item per
                    // column.
                    ListViewItem lvi = new ListViewItem(new string[Columns.Count]);
                    lvi.Tag = gw;
                    UpdateListViewItem(lvi);
                    this.Items.Add(lvi);
                }
                else
                    gw.Delete();
            }
        }

        /// <summary>
        /// Ausgewählten Artikeloptionswert löschen
        /// </summary>
        /// <param name="sender">void</param>
        /// <param name="e">EventArgs</param>
        private void OptionsWerteListView_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            // Only the first selected item is deleted.
            if (this.SelectedItems.Count == 0)
                return;
            if (MessageBox.Show(this, Sprachtools.Translate("Möchten Sie den Optionswert wirklich löschen?"),
                Sprachtools.S_Frage, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                ((GlobalerWert)this.SelectedItems[0].Tag).Delete();
                // The row is removed after the value's Delete call, so if Delete throws, the row
                // stays.
                this.Items.Remove(this.SelectedItems[0]);
            }
        }
        #endregion

        #region Vom Windows-Designer generiert
        /// <summary>
        /// Resourcen bereinigen
        /// </summary>
        /// <param name="disposing">Resourcen dispten</param>
        protected override void Dispose(bool disposing)
        {
            // Disposing components also disposes imageList.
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
        /// Immmer überschreiben: Windows Form Designer Stuff
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(OptionsWerteListView));
            this.chNummer = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chKürzel = new System.Windows.Forms.ColumnHeader();
            this.chPL1 = new System.Windows.Forms.ColumnHeader();
            this.chPL2 = new System.Windows.Forms.ColumnHeader();
            this.chPL3 = new System.Windows.Forms.ColumnHeader();
            this.chPL4 = new System.Windows.Forms.ColumnHeader();
            this.chPL5 = new System.Windows.Forms.ColumnHeader();
            this.chPL6 = new System.Windows.Forms.ColumnHeader();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // chNummer
            // 
            this.chNummer.Text = "Nummer";
            this.chNummer.Width = 80;
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.Width = 80;
            // 
            // chKürzel
            // 
            this.chKürzel.Text = "Add-on";
            // 
            // chPL1
            // 
            this.chPL1.Text = "PL 1";
            this.chPL1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // chPL2
            // 
            this.chPL2.Text = "PL 2";
            this.chPL2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // chPL3
            // 
            this.chPL3.Text = "PL 3";
            this.chPL3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // chPL4
            // 
            this.chPL4.Text = "PL 4";
            this.chPL4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // chPL5
            // 
            this.chPL5.Text = "PL 5";
            this.chPL5.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // chPL6
            // 
            this.chPL6.Text = "PL 6";
            this.chPL6.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "");
            // 
            // OptionsWerteListView
            // 
            this.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNummer,
            this.chBezeichnung,
            this.chKürzel,
            this.chPL1,
            this.chPL2,
            this.chPL3,
            this.chPL4,
            this.chPL5,
            this.chPL6});
            this.SpaltenGeschützt = new int[9];
            this.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.OptionsWerteListView_ItemLöschen);
            this.ItemBearbeiten += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.OptionsWerteListView_ItemBearbeiten);
            this.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.OptionsWerteListView_ItemHinzufügen);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
