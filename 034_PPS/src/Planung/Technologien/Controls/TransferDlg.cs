/*
 * Dialog in which the user picks a technology and then one or more of its positions. Choosing a
 * technology in the picker refills the list with one row per position and keeps the position
 * itself in the row's Tag. Each row shows the operation's number, its description and whether the
 * position has assemblies. GewähltePositionen reads those Tags back from the selected rows. The OK
 * button is enabled only while at least one row is selected; this is checked at construction,
 * after each refill and on every selection change.
 */
using PPS.Planung.Technologien.PositionenUndCollections;
using Sprachtools = WindowsControlLibrary.Globalization.Sprachtools;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;

namespace PPS.Planung.Technologien.Controls
{
    public class TransferDlg :ZephirDialog
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ColumnHeader chNummer;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
        private TechnologiePicker ucTechnologie;
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvTechPos;
        private ColumnHeader chBG;
        private ColumnHeader chBez;
        
        public TransferDlg()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            Init();
        }

        private void Init()
        {
            // The check runs once before subscribing, so OK starts disabled while the list is
            // still empty.
            lvTechPos_ItemSelectionChanged(this.lvTechPos, null);
            lvTechPos.ItemSelectionChanged += this.lvTechPos_ItemSelectionChanged;
        }

        public List<TechnologiePosition> GewähltePositionen
        {
            get 
            { 
                List<TechnologiePosition> pos = new List<TechnologiePosition>();

                for (int i = 0; i < lvTechPos.SelectedItems.Count; i++)
                {
                    // Every row's Tag was set to its TechnologiePosition when the list was filled,
                    // so the cast holds. With no selection the result is an empty list.
                    pos.Add((TechnologiePosition)lvTechPos.SelectedItems[i].Tag);
                }

                return pos;
            }
        }

        #region Events

        private void ucTechnologie_AuswahlGeändert(object sender, EventArgs e)
        {
            // Clearing comes first, so when no technology is chosen the list ends up empty and OK
            // ends up disabled.
            lvTechPos.Items.Clear();

            if (ucTechnologie.Technologie != null)
            {
                using (DatabaseLibrary.TransactionWrapper tw = DatabaseLibrary.TransactionWrapper.Wrap(WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung))
                {
                    try
                    {
                        // Kosten des FA müssen aus dem Cache kommen, sonst wird die Performance schlecht
                        PPS.Ressourcen.RessourcenFactory.CacheDataFromDB = true;
                        PPS.Ressourcen.Mitarbeiter.Arbeitskraft.CacheDataFromDB = true;
                        PPS.Ressourcen.Maschinen.Maschine.CacheDataFromDB = true;
                        PPS.Organisationseinheiten.Werkbereich.CacheDataFromDB = true;
                        WaWi.Geschäftspartner.Lieferant.CacheDataFromDB_Lieferanten = true;


                        foreach (TechnologiePosition tp in ucTechnologie.Technologie.Positioncollection)
                        {
                            // Costs are updated for each operation before its row is built, while
                            // the cache flags set above are on.
                            tp.Arbeitsgang.UpdateKostenEigenleistungRessourcen();
                            // The item is created with one empty string per column, so SubItems
                            // has an entry at every column index used below.
                            ListViewItem lvi = new ListViewItem(new string[lvTechPos.Columns.Count]);
                            lvi.SubItems[this.chNummer.Index].Text = tp.Arbeitsgang.Nummer;
                            lvi.SubItems[this.chBez.Index].Text = tp.Arbeitsgang.Bezeichnung;
                            lvi.SubItems[this.chBG.Index].Text = tp.BaugruppenCollection.Count > 0 ? Sprachtools.S_Ja : Sprachtools.S_Nein;
                            lvi.Tag = tp;
                            lvTechPos.Items.Add(lvi);
                        }
                    }
                    catch
                    {
                        // On any error the wrapped transaction is rolled back and the exception is
                        // rethrown.
                        tw.Rollback();
                        throw;
                    }
                    finally
                    {
                        // The finally block switches every cache flag back off, whether loading
                        // succeeded or failed, so the caching does not outlast this load.
                        PPS.Ressourcen.RessourcenFactory.CacheDataFromDB = false;
                        PPS.Ressourcen.Mitarbeiter.Arbeitskraft.CacheDataFromDB = false;
                        PPS.Ressourcen.Maschinen.Maschine.CacheDataFromDB = false;
                        PPS.Organisationseinheiten.Werkbereich.CacheDataFromDB = false;
                        WaWi.Geschäftspartner.Lieferant.CacheDataFromDB_Lieferanten = false;
                    }
                }
            }

            // The rows were cleared and rebuilt unselected, so the OK button state is evaluated
            // again.
            lvTechPos_ItemSelectionChanged(this.lvTechPos, null);
        }

        private void lvTechPos_ItemSelectionChanged(object sender, EventArgs e)
        {
            this.OkButton.Enabled = lvTechPos.SelectedItems.Count > 0;
        }

        #endregion

        #region Vom Designer generierter Code

        /// <summary>
        /// Clean up any resources being used.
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
        #region Vom Komponenten-Designer generierter Code
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.ucTechnologie = new PPS.Planung.Technologien.TechnologiePicker();
            this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lvTechPos = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chNummer = new System.Windows.Forms.ColumnHeader();
            this.chBez = new System.Windows.Forms.ColumnHeader();
            this.chBG = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // ucTechnologie
            // 
            this.ucTechnologie.Location = new System.Drawing.Point(104, 16);
            this.ucTechnologie.Name = "ucTechnologie";
            this.ucTechnologie.Size = new System.Drawing.Size(536, 21);
            this.ucTechnologie.TabIndex = 0;
            this.ucTechnologie.AuswahlGeändert += new System.EventHandler(this.ucTechnologie_AuswahlGeändert);
            // 
            // zephirLabel1
            // 
            this.zephirLabel1.Location = new System.Drawing.Point(16, 16);
            this.zephirLabel1.Name = "zephirLabel1";
            this.zephirLabel1.Size = new System.Drawing.Size(72, 23);
            this.zephirLabel1.TabIndex = 1;
            this.zephirLabel1.Text = "Technologie";
            this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lvTechPos
            // 
            this.lvTechPos.AllowColumnReorder = true;
            this.lvTechPos.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvTechPos.BackColor = System.Drawing.SystemColors.Window;
            this.lvTechPos.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNummer,
            this.chBez,
            this.chBG});
            this.lvTechPos.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvTechPos.FullRowSelect = true;
            this.lvTechPos.GridLines = true;
            this.lvTechPos.HideSelection = false;
            this.lvTechPos.Location = new System.Drawing.Point(0, 64);
            this.lvTechPos.MultiSelect = true;
            this.lvTechPos.Name = "lvTechPos";
            this.lvTechPos.Protected = false;
            this.lvTechPos.Size = new System.Drawing.Size(648, 216);
            this.lvTechPos.TabIndex = 2;
            this.lvTechPos.UseCompatibleStateImageBehavior = false;
            this.lvTechPos.View = System.Windows.Forms.View.Details;
            // 
            // chNummer
            // 
            this.chNummer.Text = "Nummer";
            this.chNummer.Width = 166;
            // 
            // chBez
            // 
            this.chBez.Text = "Bezeichnung";
            this.chBez.Width = 351;
            // 
            // chBG
            // 
            this.chBG.Text = "enthält Baugruppen";
            this.chBG.Width = 127;
            // 
            // TransferDlg
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(650, 319);
            this.Controls.Add(this.lvTechPos);
            this.Controls.Add(this.zephirLabel1);
            this.Controls.Add(this.ucTechnologie);
            this.Name = "TransferDlg";
            this.Text = "Technologie Transfer";
            this.Controls.SetChildIndex(this.ucTechnologie, 0);
            this.Controls.SetChildIndex(this.zephirLabel1, 0);
            this.Controls.SetChildIndex(this.lvTechPos, 0);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion Vom Komponenten-Designer generierter Code

    }
}
