/*
 * Shows every row of the skraktualisierung_hinweise table as a numbered list and lets the user
 * delete the selected entries. listviewfüllen loads each row as a Hinweise object by its id and
 * stores that object in the item's Tag. The toolbar delete item, the delete key and
 * miLöschen2Click all call Löschen, which reads the Tag objects back, deletes each record and
 * removes its item. UpdateButtons leaves delete as the only visible toolbar command and enables it
 * only while something is selected. The aktuellerhinweis field is shared scratch state that
 * filling, deleting and selection each set and then clear or overwrite.
 */
namespace FiBuModul.Sachkonto
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Data;

	using DatabaseLibrary;
	using WindowsControlLibrary.BaseControls;
	using WindowsControlLibrary.BaseControls.ListViewControl;
	using WindowsControlLibrary.Base;
	using WindowsControlLibrary.Globalization;
	using WindowsControlLibrary.Misc;
	using System.Windows.Forms;

    /// <summary>
    /// Beschreibung der Klasse SKRAktualisierungHinweiseDlg.
    /// Zeigt die Listviewliste an welche die Hinweise beinhaltet
    /// </summary>
    public partial class SKRAktualisierungHinweiseDlg : ZephirBaseForm2
    {
        #region Felder

        /// <summary>
        /// Holds the hint being worked on: one per row while filling, one per item while deleting,
        /// or the first selected item after a selection change. Filling and deleting set it back to
        /// null when they finish.
        /// </summary>
        private Hinweise aktuellerhinweis;

        #endregion

        #region Windows-Steuerelement-Generierung (Desinger generated code)

        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ZephirListView lvHinweise;
        private System.Windows.Forms.ColumnHeader chName;
        private System.Windows.Forms.ColumnHeader chErklärung;
        private System.Windows.Forms.ColumnHeader chSKRAktualisierung;
        private System.Windows.Forms.ColumnHeader chNr;
        private MenuItem miLöschen2;

        // <summary>
        // Bereinigt alle verwendeten Ressourcen.
        // </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // <summary>
        // Erforderliche Methode für die Designerunterstützung.
        // Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        // </summary>
        private void InitializeComponent ()
        {
            // The resource manager supplies the serialized image stream for the inherited
            // imageList.
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SKRAktualisierungHinweiseDlg));
            this.lvHinweise = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chNr = new System.Windows.Forms.ColumnHeader();
            this.chName = new System.Windows.Forms.ColumnHeader();
            this.chErklärung = new System.Windows.Forms.ColumnHeader();
            this.chSKRAktualisierung = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(852, 579);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.Images.SetKeyName(0, "");
            this.imageList.Images.SetKeyName(1, "");
            this.imageList.Images.SetKeyName(2, "");
            this.imageList.Images.SetKeyName(3, "");
            this.imageList.Images.SetKeyName(4, "");
            this.imageList.Images.SetKeyName(5, "");
            this.imageList.Images.SetKeyName(6, "");
            this.imageList.Images.SetKeyName(7, "");
            this.imageList.Images.SetKeyName(8, "");
            this.imageList.Images.SetKeyName(9, "");
            this.imageList.Images.SetKeyName(10, "");
            this.imageList.Images.SetKeyName(11, "");
            this.imageList.Images.SetKeyName(12, "");
            this.imageList.Images.SetKeyName(13, "");
            this.imageList.Images.SetKeyName(14, "");
            this.imageList.Images.SetKeyName(15, "");
            this.imageList.Images.SetKeyName(16, "");
            this.imageList.Images.SetKeyName(17, "");
            this.imageList.Images.SetKeyName(18, "");
            this.imageList.Images.SetKeyName(19, "");
            this.imageList.Images.SetKeyName(20, "");
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(955, 579);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(1011, 579);
            // 
            // lvHinweise
            // 
            this.lvHinweise.AllowColumnReorder = true;
            this.lvHinweise.BackColor = System.Drawing.SystemColors.Window;
            // The order of this array fixes the SubItems positions that listviewfüllen reaches
            // through each header's Index.
            this.lvHinweise.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNr,
            this.chName,
            this.chErklärung,
            this.chSKRAktualisierung});
            this.lvHinweise.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvHinweise.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvHinweise.FullRowSelect = true;
            this.lvHinweise.GridLines = true;
            this.lvHinweise.HideSelection = false;
            this.lvHinweise.Location = new System.Drawing.Point(0, 45);
            // Several rows can be selected, which is why Löschen loops over the whole selection.
            this.lvHinweise.MultiSelect = true;
            this.lvHinweise.Name = "lvHinweise";
            this.lvHinweise.Protected = false;
            this.lvHinweise.Size = new System.Drawing.Size(938, 550);
            this.lvHinweise.TabIndex = 48;
            this.lvHinweise.UseCompatibleStateImageBehavior = false;
            this.lvHinweise.View = System.Windows.Forms.View.Details;
            // This handler keeps the delete button state and aktuellerhinweis in step with the
            // selection.
            this.lvHinweise.SelectedIndexChanged += new System.EventHandler(lvHinweise_SelectedIndexChanged);
            // 
            // chNr
            // 
            this.chNr.Text = "Nr.";
            // 
            // chName
            // 
            this.chName.Text = "Name";
            this.chName.Width = 163;
            // 
            // chErklärung
            // 
            this.chErklärung.Text = "Erklärung";
            this.chErklärung.Width = 287;
            // 
            // chSKRAktualisierung
            // 
            this.chSKRAktualisierung.Text = "Sachkontenrahmenupdate";
            this.chSKRAktualisierung.Width = 412;
            // 
            // SKRAktualisierungHinweiseDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(938, 595);
            this.Controls.Add(this.lvHinweise);
            this.Name = "SKRAktualisierungHinweiseDlg";
            this.Text = "wichtige Hinweise";
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            // Each SetChildIndex(…, 0) moves the control to the front, so the list view ends up
            // first in z-order. It docks last and fills the space left by the other controls.
            this.Controls.SetChildIndex(this.lvHinweise, 0);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Alle Hinweise zum Skrupdate werden in der Tabelle angezeigt
        /// </summary>
        private void listviewfüllen ()
        {
            // The running number for the Nr. column starts at 1 and is independent of the database
            // id.
            int i = 1;
            // Items are collected first and added in a single AddRange after the reader is closed.
            List<ListViewItem> lvi = new List<ListViewItem>();
            this.lvHinweise.Items.Clear();

            try
            {
                // The using block disposes the reader even when reading throws.
                using (IDataReaderEx DataReader = this.dbConn
                        .getResultReaderEx("SELECT * FROM skraktualisierung_hinweise"))
                {
                    while (DataReader.Read())
                    {
                        // Only the id column is read from the row. The name, explanation and
                        // update shown below come from the Hinweise object built from that id.
                        this.aktuellerhinweis = new Hinweise(DataReader.GetInt32("id"));

                        //Listviewelement anlegen
                        ListViewItem NeuesListviewelement = new ListViewItem(new string[this.lvHinweise.Columns.Count]);
                        // The Tag keeps the Hinweise object so that Löschen and the selection
                        // handler can retrieve it without another query.
                        NeuesListviewelement.Tag = this.aktuellerhinweis;
                        NeuesListviewelement.SubItems[chNr.Index].Text = i.ToString();
                        NeuesListviewelement.SubItems[chErklärung.Index].Text = this.aktuellerhinweis.erklärung;                        
                        NeuesListviewelement.SubItems[chName.Index].Text = this.aktuellerhinweis.name;
                        // When the hint has no linked update the column stays empty. Otherwise it
                        // shows the update's Bezeichnung, the translated ",  Jahr " text and its
                        // Jahr.
                        NeuesListviewelement.SubItems[chSKRAktualisierung.Index].Text = 
                            this.aktuellerhinweis.aktualisierung != null ? this.aktuellerhinweis.aktualisierung.Bezeichnung + Sprachtools.Translate(",  Jahr ") + this.aktuellerhinweis.aktualisierung.Jahr : "";

                        lvi.Add(NeuesListviewelement);
                        this.aktuellerhinweis = null;
                        i++;
                    }
                }
                // Items are added only after all rows are read. If an exception occurs during
                // reading, the list stays empty because it was cleared before.
                this.lvHinweise.Items.AddRange(lvi.ToArray());

                // Applies the list view's current sort after the items are inserted.
                this.lvHinweise.SortBy();
            }
            catch (Exception ex)
            {
                // Errors are reported through the notification mechanism and are not rethrown.
                ZephirEvents.Notification(ex);
            }
        }

        /// <summary>
        /// Löscht die ausgewählten Hinweise
        /// </summary>
        protected override void Löschen()
        {
            // Without a selection the method does nothing and shows no prompt.
            if (this.lvHinweise.SelectedItems.Count > 0)
            {
                // The prompt uses the singular phrase for one selected item and the plural for
                // more. Button2 (No) is the default, so pressing Enter does not delete.
                if (MessageBox.Show(this, Sprachtools.Translate("Möchten Sie {0} wirklich löschen?",
                    this.lvHinweise.SelectedItems.Count == 1 ? Sprachtools.Translate("diesen Hinweis") : Sprachtools.Translate("diese Hinweise")),
                    Sprachtools.S_Achtung, MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    // The count is captured before the loop because each Remove shrinks
                    // SelectedItems.
                    int y = this.lvHinweise.SelectedItems.Count;

                    for (int i = 0; i < y; i++)
                    {
                        this.aktuellerhinweis = null;
                        // The loop always takes index 0, because removing the first selected item
                        // moves the next one into that position. For example, with three items
                        // selected, three passes each take the current first one.
                        this.aktuellerhinweis = (Hinweise)this.lvHinweise.SelectedItems[0].Tag;
                        // The record is deleted through the hint object itself, using its own id.
                        this.aktuellerhinweis.löschen(this.aktuellerhinweis.id);
                        this.lvHinweise.SelectedItems[0].Remove();

                    }
                    // After removal the selection has changed, so the enabled state of the delete
                    // button is recalculated.
                    this.UpdateButtons();
                    this.aktuellerhinweis = null;
                }
            }
        }

        /// <summary>
        /// Überprüft welche Button verwendet werden.
        /// Blendet sie ein bzw. aus und schaltet Löschen frei.
        /// </summary>
        protected override void UpdateButtons()
        {
            // Every inherited toolbar command except delete is hidden on each call, so repeated
            // calls always produce the same layout.
            this.tsBearbeiten.Visible = false;
            this.tsDrucken.Visible = false;
            this.tsHilfe.Visible = false;
            this.tsLöschen.Visible = true;
            this.tsNeu.Visible = false;
            this.tsRefresh.Visible = false;
            this.tsSpeichern.Visible = false;
            this.tsVerwerfen.Visible = false;

            // Delete is enabled only while at least one row is selected.
            this.tsLöschen.Enabled =
                this.lvHinweise.SelectedItems.Count > 0;
        }


        /// <summary>
        /// Merkt sich den in der Tabelle ausgewählten Hinweis
        /// </summary>
        private void lvHinweise_SelectedIndexChanged (object sender, EventArgs e)
        {
            this.UpdateButtons();

            if (this.lvHinweise.SelectedItems.Count > 0)
            {
                // With several rows selected, only the first one is kept in aktuellerhinweis.
                this.aktuellerhinweis =
                    (Hinweise)this.lvHinweise.SelectedItems[0].Tag;
            }
            else
            {
                this.aktuellerhinweis = null;
            }
        }

        /// <summary>
        /// The menu handler uses the same Löschen path as the toolbar and the keyboard shortcut.
        /// </summary>
        private void miLöschen2Click (object sender, System.EventArgs e)
        {
            this.Löschen();
        }

        /// <summary>
        /// Überprüft ob ein Benutzer angemeldet ist und
        /// speichert dann die Benutzereinstellung.
        /// </summary>
        protected override void OnClosed (System.EventArgs e)
        {
            // User settings are saved only when a user is logged in. The base close handling runs
            // in either case.
            if (WindowsControlLibrary.Benutzerverwaltung.User.Current != null)
            {
                BenutzereinstellungenSpeichern();
            }
            base.OnClosed(e);
        }


        protected override void OnClosing (System.ComponentModel.CancelEventArgs e)
        {

        }

        /// <summary>
        /// Testet ob eine Datenban Transaktion ausgeführt wird
        /// Testet ob der Toolstrip ausgewählt wird.
        /// </summary>
        protected override void OnToolstripItemClick(ToolStripItemClickedEventArgs e)
        {
            // These checks run before every toolbar click, including Beenden, and before the
            // clicked item is inspected.
            WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.TestTransactionComplete();
            ZephirEvents.TestCacheIsDisabled();
            // Only delete and close are handled here. Every other item goes to the base
            // implementation.
            if (e.ClickedItem == this.tsLöschen)
            {
                this.Löschen();
            }
            else if (e.ClickedItem == this.tsBeenden)
            {
                this.Close();
            }
            else
            {
                base.OnToolstripItemClick(e);
            }
        }

        #region Tastenkürzel
        /// <summary>
        /// Löscht mit der für Löschen belegten Tastenkombination die ausgewählten Hinweise
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // The key is compared with the configurable binding for the Delete action. Returning
            // true marks it handled so it is not processed further.
            if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Delete))
            {
                this.Löschen();
                return true;
            }
            // All other keys go through the normal form handling.
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion
    }
}
