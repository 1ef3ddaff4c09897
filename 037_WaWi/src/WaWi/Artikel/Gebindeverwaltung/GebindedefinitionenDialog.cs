/*
 * Shows the packaging definitions of one article in an editable list, with the general definitions
 * (those without an article) listed first when the checkbox is unchecked. The add, edit and delete
 * events of the list run the edit dialog or a confirmation and then save or delete through
 * Gebindedefinition, and the affected row is redrawn. The checkbox state is stored per user
 * through GetWindowValues and SaveWindowValues, and every change reloads the list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DatabaseLibrary;
using Stammdaten;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WaWi.Artikel.Artikelstamm;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;

namespace WaWi.Artikel.Gebindeverwaltung
{
    public partial class GebindedefinitionenDialog : ZephirDialog
    {
    #region Membervariablen

        DB_Connection dbConn;
        
        Artikelstamm.Artikel artikel;
    #endregion

      #region Konstruktor

        public GebindedefinitionenDialog(Artikelstamm.Artikel Artikel, bool buAbbrechenSichtbar)
        {
            this.dbConn = User.Current.Datenbankverbindung;
            InitializeComponent();
            if (User.Current == null)
                return;
            this.Benutzereinstellungspeichern = true;
                       
                  
            // The article whose definitions are listed and which is passed to the edit dialog;
            // ListLaden reads its Gebindedefinitionen.
            this.artikel =  Artikel;

            this.buAbbrechen.Visible = buAbbrechenSichtbar;
             
            // The checked state hides the general definitions. The list is loaded here only in
            // that state; otherwise it is filled when CheckedChanged runs ListLaden.
            if(this.cbAllgemeineGebinde.Checked) 
                this.ListLaden();
        }

        #endregion

        #region Methoden

        protected override void GetWindowValues()
        {
            base.GetWindowValues();
            // Restores the checkbox state, with true (general definitions hidden) when nothing is
            // stored; the same key is written in SaveWindowValues.
            this.cbAllgemeineGebinde.Checked = User.Current.GetBoolValue(this.GetType(), "GebindedefinitonenCBAllgemein", true);
        }

        private ListViewItem InsertListViewItem(Gebindedefinition Gebindedef)
        {
            // One empty string per column creates every subitem up front, so UpdateListViewItem
            // can index SubItems by column Index.
            ListViewItem lvi = new ListViewItem(new string[lvGebindedefinitionen.Columns.Count]);
            lvi.Tag = Gebindedef;
            this.UpdateListViewItem(lvi);
            this.lvGebindedefinitionen.Items.Add(lvi);
            return lvi;
        }

        /// <summary>
        /// Clears the list and then adds the general definitions, only while the checkbox is
        /// unchecked, followed by the article's own definitions. On error only a notification is
        /// shown, and any rows added before the failure stay in the list.
        /// </summary>
        private void ListLaden()
        {
            this.lvGebindedefinitionen.Empty();
            try
            {
                if(this.cbAllgemeineGebinde.Checked == false)
                {
                    List<Gebindedefinition> list = Gebindedefinition.AllgemeineGebindedefinitionenLaden();
                    foreach (Gebindedefinition g in list)
                    {
                        ListViewItem lvi = new ListViewItem(new string[this.lvGebindedefinitionen.Columns.Count]);
                        lvi.Tag = g; 
                        this.UpdateListViewItem(lvi);
                        this.lvGebindedefinitionen.Items.Add(lvi);
                    }
                }

                artikel.Gebindedefinitionen = null; //neu laden
                foreach(Gebindedefinition g in artikel.Gebindedefinitionen)
                {
                    ListViewItem lvi = new ListViewItem(new string[this.lvGebindedefinitionen.Columns.Count]);
                    lvi.Tag = g;
                    this.UpdateListViewItem(lvi);
                    this.lvGebindedefinitionen.Items.Add(lvi);
                }
            }
            catch(Exception ex)
            {
                ZephirEvents.Notification(ex.Message);
            }
        }
         
        protected override void SaveWindowValues()
        {
            base.SaveWindowValues();
            User.Current.SetBoolValue(this.GetType(), "GebindedefinitonenCBAllgemein", this.cbAllgemeineGebinde.Checked);
        }
    
 
        /// <summary>
        /// The row's Tag must hold a Gebindedefinition. Reading Gebindeträger and Variante may
        /// query the database, so redrawing a row can hit the database.
        /// </summary>
        private void UpdateListViewItem(ListViewItem lvi)
        {
            Gebindedefinition g = (Gebindedefinition)lvi.Tag;
     
            lvi.SubItems[this.chBezeichnung.Index].Text = g.Bez;
            if (g.Gebindeträger != null) lvi.SubItems[this.chGebindeträger.Index].Text = g.Gebindeträger.GebindeträgerArtikel.Bezeichnung;
            else lvi.SubItems[this.chGebindeträger.Index].Text = "";
            lvi.SubItems[this.chÜbermenge.Index].Text = g.Übermenge ? Sprachtools.S_Ja : Sprachtools.S_Nein;
            lvi.SubItems[this.chKapazität.Index].Text = WindowsControlLibrary.Misc.Format.NKSMinAnzeige(g.Kapazität);
            lvi.SubItems[this.chEKPreisPro.Index].Text = g.MengeEK.ToString();
            lvi.SubItems[this.chEinheitGebinde.Index].Text = g.EinheitGebindeStück;
            lvi.SubItems[this.chVKPreisPro.Index].Text = g.MengeVK.ToString();
            lvi.SubItems[this.chArtikel.Index].Text = g.Variante != null ? g.Variante.Bezeichnung : "";
        }
        #endregion

        #region Eventhandler

        private void cbAllgemeineGebinde_CheckedChanged(object sender, EventArgs e)
        {
            this.ListLaden();
        }

        /// <summary>
        /// Edits only the first selected row, even though multiple selection is on. The edit dialog
        /// receives the object from the row's Tag, so after OK that same object is saved and its
        /// row redrawn.
        /// </summary>
        private void lvGebindedefinitionen_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            try
            {
                if(this.lvGebindedefinitionen.SelectedItems.Count != 0)
                {
                    Gebindedefinition g = (Gebindedefinition)this.lvGebindedefinitionen.SelectedItems[0].Tag;
                  
                    using (GebindedefinitionenEditDialog dlg = new GebindedefinitionenEditDialog(g,this.artikel))
                    {
                        if(dlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                        {
                            g.Speichern();
                            this.UpdateListViewItem(this.lvGebindedefinitionen.SelectedItems[0]);
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                ZephirEvents.Notification(ex.Message);
            }
        }

        /// <summary>
        /// The new object starts unsaved. On OK, Speichern inserts and then updates it before its
        /// row is added; on cancel, Löschen is called and issues a delete for the object's current
        /// ID.
        /// </summary>
        private void lvGebindedefinitionen_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            try
            {
                Gebindedefinition g = new Gebindedefinition();
                using (GebindedefinitionenEditDialog dlg = new GebindedefinitionenEditDialog(g, this.artikel))
                {
                    if(dlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                    {
                        g.Speichern();  
                        this.InsertListViewItem(g);
                    }
                    else 
                    {
                        g.Löschen();
                    }
                }
            }
            catch(Exception ex)
            {
                ZephirEvents.Notification(ex.Message);
            }
        }

        private void lvGebindedefinitionen_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            // The confirmation is shown only when a row is selected, and only the first selected
            // row is deleted.
            if(this.lvGebindedefinitionen.SelectedItems.Count != 0 &&
               MessageBox.Show(this, Sprachtools.Translate("Sind Sie sicher dass Sie diese Gebindedefinition löschen wollen?"), Sprachtools.S_Achtung, MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    Gebindedefinition g = (Gebindedefinition)this.lvGebindedefinitionen.SelectedItems[0].Tag;
                    // The database delete comes first, so if it throws, the row stays in the list.
                    g.Löschen();
                    this.lvGebindedefinitionen.FindByTag(g).Remove();
                }
                catch(Exception ex)
                {
                    ZephirEvents.Notification(ex.Message);
                }
            }  
        }

      #endregion
    }
}
