/*
 * Shows every Einheitenumrechnung loaded for the user in an editable list view, and lets the user
 * add, edit or delete them through EinheitenUmrechnungDlg, saving or deleting each object as it
 * changes. Each row keeps its Einheitenumrechnung in Tag. UpdateListViewItem copies that object's
 * values into the row's columns, so both loading and editing fill rows the same way. Selecting a
 * row other than the list's NeuItem enables OK and puts that row's object into the public field
 * Einheitum.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;


namespace ArtikelModul
{
    public class VorschlagForm : WindowsControlLibrary.Base.ZephirDialog
    {

        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Vom Windows Form-Designer generierter Code
        private WindowsControlLibrary.SpecialControls.EditableListView lvEinheiten;
        private System.Windows.Forms.ColumnHeader chBezeichnung;
        private System.Windows.Forms.ColumnHeader chEKPreisPro;
        private System.Windows.Forms.ColumnHeader chEinheitEK;
        private System.Windows.Forms.ColumnHeader chVKPreisPro;
        private System.Windows.Forms.ColumnHeader chEinheitVK;
        private System.Windows.Forms.ColumnHeader chFaktor;

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            lvEinheiten = new WindowsControlLibrary.SpecialControls.EditableListView();
            chBezeichnung = new System.Windows.Forms.ColumnHeader();
            chEKPreisPro = new System.Windows.Forms.ColumnHeader();
            chEinheitEK = new System.Windows.Forms.ColumnHeader();
            chVKPreisPro = new System.Windows.Forms.ColumnHeader();
            chEinheitVK = new System.Windows.Forms.ColumnHeader();
            chFaktor = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // lvEinheiten
            // 
            this.lvEinheiten.AllowColumnReorder = true;
            this.lvEinheiten.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) 
                        | AnchorStyles.Left) 
                        | AnchorStyles.Right));
            this.lvEinheiten.BackColor = System.Drawing.SystemColors.Window;
            this.lvEinheiten.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                          this.chBezeichnung,
                                                                                          this.chEKPreisPro,
                                                                                          this.chEinheitEK,
                                                                                          this.chVKPreisPro,
                                                                                          this.chEinheitVK,
                                                                                          this.chFaktor});
            this.lvEinheiten.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvEinheiten.FullRowSelect = true;
            this.lvEinheiten.GridLines = true;
            this.lvEinheiten.HideSelection = false;
            this.lvEinheiten.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.DoppelKlick;
            this.lvEinheiten.Location = new System.Drawing.Point(0, 8);
            this.lvEinheiten.MultiSelect = true;
            this.lvEinheiten.Name = "lvEinheiten";
            this.lvEinheiten.Protected = false;
            this.lvEinheiten.Size = new System.Drawing.Size(664, 248);
            this.lvEinheiten.TabIndex = 4;
            this.lvEinheiten.UseCompatibleStateImageBehavior = false;
            this.lvEinheiten.View = System.Windows.Forms.View.Details;
            this.lvEinheiten.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvEinheiten_ItemLöschen);
            this.lvEinheiten.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvEinheiten_ItemHinzufügen);
            this.lvEinheiten.SelectedIndexChanged += new System.EventHandler(this.lvEinheiten_SelectedIndexChanged);
            this.lvEinheiten.ItemBearbeiten += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvEinheiten_ItemBearbeiten);
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.Width = 169;
            // 
            // chEKPreisPro
            // 
            this.chEKPreisPro.Text = "EK-Preis pro";
            this.chEKPreisPro.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chEKPreisPro.Width = 82;
            // 
            // chEinheitEK
            // 
            this.chEinheitEK.Text = "Einheit EK";
            this.chEinheitEK.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chEinheitEK.Width = 69;
            // 
            // chVKPreisPro
            // 
            this.chVKPreisPro.Text = "VK-Preis pro";
            this.chVKPreisPro.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chVKPreisPro.Width = 81;
            // 
            // chEinheitVK
            // 
            this.chEinheitVK.Text = "Einheit VK";
            this.chEinheitVK.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chEinheitVK.Width = 69;
            // 
            // chFaktor
            // 
            this.chFaktor.Text = "Faktor EK-Einheit zu VK-Einheit";
            this.chFaktor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chFaktor.Width = 188;
            // 
            // VorschlagForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(662, 298);
            this.Controls.Add(this.lvEinheiten);
            this.Name = "VorschlagForm";
            this.Text = "Gebindedefinitionen";
            this.Controls.SetChildIndex(this.lvEinheiten, 0);
            this.ResumeLayout(false);

        }
        #endregion


        /// <summary>
        /// Set only by lvEinheiten_SelectedIndexChanged. When the selection becomes empty or lands
        /// on NeuItem, only OK is disabled and the previous value stays here.
        /// </summary>
        public Einheitenumrechnung Einheitum;
        private DB_Connection dbConn;
        private User user;
        public VorschlagForm(User user)
        {
            this.user = user;
            // The connection is taken from the passed user before any control is built.
            dbConn = user.Datenbankverbindung;


            InitializeComponent();
            // Must follow InitializeComponent, because it fills lvEinheiten and reads its column
            // indices.
            ListLaden();

            // Called by hand to set the starting OK state: with nothing selected yet, OK starts
            // disabled.
            lvEinheiten_SelectedIndexChanged(this, new System.EventArgs());
        }

        private void ListLaden()
        {
            //Vorhandene Einträge löschen
            lvEinheiten.Empty();

            Einheitenumrechnung unit;
            ListViewItem li;

            // Each ID gets its own Einheitenumrechnung, constructed and loaded one at a time.
            foreach (int eId in Einheitenumrechnung.LadeIDList(this.user))
            {
                //Einheitenumrechnung laden
                unit = new Einheitenumrechnung(user, eId);

                //ListViewItem erstellen
                li = new ListViewItem(new string[lvEinheiten.Columns.Count]);
                // Tag must be set before UpdateListViewItem, which reads the object back from Tag.
                // The row already holds one empty sub-item per column, so the writes by column
                // index have a slot to land in.
                li.Tag = unit;

                //Fuege die Daten aller Spalten ein
                this.UpdateListViewItem(li);

                //Fuege Eintrag der ListView hinzu
                lvEinheiten.Items.Add(li);
            }
        }

        //Einheitenumrechnung bearbeiten
        private void lvEinheiten_ItemBearbeiten(object sender, WindowsControlLibrary.SpecialControls.ListViewEditEventArgs e)
        {
            // Although MultiSelect is on, only the first selected row is edited.
            if (lvEinheiten.SelectedItems.Count != 0)
            {
                Einheitenumrechnung unit = (Einheitenumrechnung)(lvEinheiten.SelectedItems[0].Tag);
                EinheitenUmrechnungDlg unitdlg = new EinheitenUmrechnungDlg(unit);
                if (unitdlg.ShowDialog() == DialogResult.OK)
                {
                    // The row is refreshed from the edited object first, then the object is saved.
                    this.UpdateListViewItem(lvEinheiten.SelectedItems[0]);
                    unit.Save();
                }
            }
        }

        //Eine Einheitenumrechnung Speichern
        private void lvEinheiten_ItemHinzufügen(object sender, WindowsControlLibrary.SpecialControls.ListViewEditEventArgs e)
        {
            //neue Einheitenumrechnung erstellen
            Einheitenumrechnung unit = new Einheitenumrechnung(User.Current);

            //Dlg öffnen
            EinheitenUmrechnungDlg dlg = new EinheitenUmrechnungDlg(unit);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                //Einheitenumrechnung Speichern
                this.InsertListViewItem(unit);
                unit.Save();
            }
            else
            {
                // On cancel the newly created object is deleted, so no conversion is kept from an
                // aborted add.
                unit.Delete();
            }
        }

        //Einheitenumrechnung löschen
        private void lvEinheiten_ItemLöschen(object sender, WindowsControlLibrary.SpecialControls.ListViewEditEventArgs e)
        {
            if (lvEinheiten.SelectedItems.Count != 0)
            {
                // Only the first selected row is deleted, even when several are selected.
                if (MessageBox.Show(
                    WindowsControlLibrary.Globalization.Sprachtools.Translate("Sind Sie sicher dass Sie dieses Einheitenumrechnung löschen wollen?"),
                    WindowsControlLibrary.Globalization.Sprachtools.Translate("Achtung"),
                    MessageBoxButtons.OKCancel)
                    == DialogResult.OK)
                {
                    //daten in der DB aendern
                    Einheitenumrechnung unit = (Einheitenumrechnung)(lvEinheiten.SelectedItems[0].Tag);
                    unit.Delete();
                    // The row is found again by its Tag object and taken out of the list after the
                    // object is deleted.
                    lvEinheiten.FindByTag(unit).Remove();
                }
            }
        }

        //Passt die Daten in einem ListViewItem auf den neusten Stand an
        private void UpdateListViewItem(ListViewItem lvi)
        {
            //Einheitenumrechnung der Zeile holen
            Einheitenumrechnung unit = (Einheitenumrechnung)lvi.Tag;

            //Die Daten Uebertragen
            lvi.SubItems[chBezeichnung.Index].Text = unit.Bez;
            // Quantities are shown with plain ToString, so the number format follows the current
            // culture.
            lvi.SubItems[chEKPreisPro.Index].Text = unit.MengeEK.ToString();
            lvi.SubItems[chEinheitEK.Index].Text = unit.EinheitEK;
            lvi.SubItems[chVKPreisPro.Index].Text = unit.MengeVK.ToString();
            lvi.SubItems[chEinheitVK.Index].Text = unit.EinheitVK;
            // The factor column shows FaktorEkZuVKZurAnzeige, the value meant for display.
            lvi.SubItems[chFaktor.Index].Text = unit.FaktorEkZuVKZurAnzeige.ToString();
        }

        //Fuegt die Daten einer Einheitenumrechnung in die Liste ein
        private ListViewItem InsertListViewItem(Einheitenumrechnung umrechnung)
        {
            //ListViewItem erstellen
            ListViewItem lvi = new ListViewItem(new string[lvEinheiten.Columns.Count]);
            lvi.Tag = umrechnung;

            //Die Daten Uebertragen
            this.UpdateListViewItem(lvi);

            //Eintrag der Liste hinzufuegen
            lvEinheiten.Items.Add(lvi);
            return lvi;
        }

        
        private void lvEinheiten_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The count check runs first, so SelectedItems[0] is only read when something is
            // selected. A selection on NeuItem is treated like no selection.
            if (lvEinheiten.SelectedIndices.Count == 0 || lvEinheiten.SelectedItems[0] == lvEinheiten.NeuItem)
                this.OkButton.Enabled = false;
            else
            {
                this.OkButton.Enabled = true;
                // Only a real conversion row reaches this line and sets Einheitum.
                Einheitum = (Einheitenumrechnung)(lvEinheiten.SelectedItems[0].Tag);
            }
        }
        
    }
}
