/*
 * Shows delivery addresses in a detail-view list so that the user can pick one. One constructor
 * lists every address of a document except a given one. The other lists exactly two given
 * addresses. Each row stores the address ID in its Tag, so a caller reading the selection from the
 * public list gets an ID, not the object. Both constructors build the controls first and leave the
 * list empty when no current user is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Base;
using WaWi.Belege.Allgemein;
using WaWi.Belege.Interfaces;
using Stammdaten;
using Logistik.Transportdienste;
using System.Windows.Forms.VisualStyles;

namespace WaWi.Belege.BaseGUI
{
    public class LieferanschriftAuswahlDialog : ZephirDialog
    {
        #region Variablen
        /// <summary>
        /// Set only by the first constructor, and only when a user is logged in. Otherwise it stays
        /// null.
        /// </summary>
        private IBeleg beleg;
        private Lieferanschrift lieferanschrift;
        /// <summary>
        /// Public so that callers can read the chosen row, whose Tag is the address ID.
        /// Double-click activates an item.
        /// </summary>
        public  EditableListView lvLieferanschriften;
        #endregion

        #region Variablen Controls
        private System.ComponentModel.IContainer components = null;
        private ColumnHeader chNummer;
        private ColumnHeader chAnsprechpartner;
        private ColumnHeader chName;
        private ColumnHeader chLiefertermin;
        private ColumnHeader chVersandInfo;
        private WindowsControlLibrary.FocusableGroupBox gbLieferanschriften;
        private ColumnHeader chStraße;
        private ColumnHeader chOrt;
        private ColumnHeader chTransportdienst;
        private ColumnHeader chTransportArt;
        private ColumnHeader chLieferbedingungen;

        #endregion

        #region Konstruktoren

        /// <summary>
        /// Zeigt die übrigen Lieferanschriften des Belegs zur Auswahl an
        /// </summary>
        public LieferanschriftAuswahlDialog(IBeleg Beleg, Lieferanschrift Anschrift)
        {
            InitializeComponent();

            // Returning here still yields a usable but empty dialog, because InitializeComponent
            // has already created every control.
            if (User.Current == null) return;

            this.beleg = Beleg;
            this.lieferanschrift = Anschrift;

            #region ListView bestücken
            foreach (Lieferanschrift a in beleg.Lieferanschriften)
            {
                // Matches by ID, not by reference. For addresses with IDs 1, 2 and 3 and a passed
                // address with ID 2, only rows 1 and 3 appear.
                if (lieferanschrift.ID != a.ID)
                {
                    // One empty string per column, so every SubItems index below exists. The
                    // Liefertermin column is never filled and stays blank.
                    ListViewItem item = new ListViewItem(new string[lvLieferanschriften.Columns.Count]);
                    item.Tag = a.ID;
                    lvLieferanschriften.Items.Add(item);
                    // Cells are addressed through the header's Index, its position in Columns,
                    // which user column reordering does not change.
                    item.SubItems[chNummer.Index].Text = a.Nummer.ToString();
                    item.SubItems[chName.Index].Text = a.Bezeichnung;
                    item.SubItems[chAnsprechpartner.Index].Text = a.AnsprechpartnerName;
                    // Street and city come from the contact person's address when one is set,
                    // otherwise from the delivery address itself.
                    item.SubItems[chStraße.Index].Text = (a.Ansprechpartner == null ? a.Anschrift.Straße : a.Ansprechpartner.Anschrift.Straße);
                    item.SubItems[chOrt.Index].Text = (a.Ansprechpartner == null ? a.Anschrift.Ort : a.Ansprechpartner.Anschrift.Ort);
                    // Without a Transportart, both the service and type columns show empty text
                    // instead of failing on a null access.
                    item.SubItems[chTransportdienst.Index].Text = (a.Transportart == null ? "" : a.Transportart.Transportdienst.Bezeichnung);
                    item.SubItems[chTransportArt.Index].Text = (a.Transportart == null ? "" : a.Transportart.ToString());
                    item.SubItems[chLieferbedingungen.Index].Text = (a.Lieferbedingung == null ? "" : a.Lieferbedingung.ToString());
                    item.SubItems[chVersandInfo.Index].Text = a.VersandInfo;
                }
            }


            #endregion
        }

        /// <summary>
        /// Fills two rows in order, Anschriftalt first, then Anschriftneu. It makes no ID
        /// comparison, so equal IDs still produce two rows, and no document is stored.
        /// </summary>
        public LieferanschriftAuswahlDialog(Lieferanschrift Anschriftalt, Lieferanschrift Anschriftneu)
        {
            InitializeComponent();

            if (User.Current == null) return;

            ListViewItem itemneu = new ListViewItem(new string[lvLieferanschriften.Columns.Count]);
            // As in the first constructor, the Tag holds the ID, so the selection identifies the
            // address.
            itemneu.Tag = Anschriftalt.ID;
            lvLieferanschriften.Items.Add(itemneu);
            itemneu.SubItems[chNummer.Index].Text = Anschriftalt.Nummer.ToString();
            itemneu.SubItems[chName.Index].Text = Anschriftalt.Bezeichnung;
            itemneu.SubItems[chAnsprechpartner.Index].Text = Anschriftalt.AnsprechpartnerName;
            itemneu.SubItems[chStraße.Index].Text = (Anschriftalt.Ansprechpartner == null ? Anschriftalt.Anschrift.Straße : Anschriftalt.Ansprechpartner.Anschrift.Straße);
            itemneu.SubItems[chOrt.Index].Text = (Anschriftalt.Ansprechpartner == null ? Anschriftalt.Anschrift.Ort : Anschriftalt.Ansprechpartner.Anschrift.Ort);
            itemneu.SubItems[chTransportdienst.Index].Text = (Anschriftalt.Transportart == null ? "" : Anschriftalt.Transportart.Transportdienst.Bezeichnung);
            itemneu.SubItems[chTransportArt.Index].Text = (Anschriftalt.Transportart == null ? "" : Anschriftalt.Transportart.ToString());
            itemneu.SubItems[chLieferbedingungen.Index].Text = (Anschriftalt.Lieferbedingung == null ? "" : Anschriftalt.Lieferbedingung.ToString());
            itemneu.SubItems[chVersandInfo.Index].Text = Anschriftalt.VersandInfo;

            // The second row is built the same way from Anschriftneu, including the fallback to
            // the contact person's address and empty transport text.
            ListViewItem itemalt = new ListViewItem(new string[lvLieferanschriften.Columns.Count]);
            itemalt.Tag = Anschriftneu.ID;
            lvLieferanschriften.Items.Add(itemalt);
            itemalt.SubItems[chNummer.Index].Text = Anschriftneu.Nummer.ToString();
            itemalt.SubItems[chName.Index].Text = Anschriftneu.Bezeichnung;
            itemalt.SubItems[chAnsprechpartner.Index].Text = Anschriftneu.AnsprechpartnerName;
            itemalt.SubItems[chStraße.Index].Text = (Anschriftneu.Ansprechpartner == null ? Anschriftneu.Anschrift.Straße : Anschriftneu.Ansprechpartner.Anschrift.Straße);
            itemalt.SubItems[chOrt.Index].Text = (Anschriftneu.Ansprechpartner == null ? Anschriftneu.Anschrift.Ort : Anschriftneu.Ansprechpartner.Anschrift.Ort);
            itemalt.SubItems[chTransportdienst.Index].Text = (Anschriftneu.Transportart == null ? "" : Anschriftneu.Transportart.Transportdienst.Bezeichnung);
            itemalt.SubItems[chTransportArt.Index].Text = (Anschriftneu.Transportart == null ? "" : Anschriftneu.Transportart.ToString());
            itemalt.SubItems[chLieferbedingungen.Index].Text = (Anschriftneu.Lieferbedingung == null ? "" : Anschriftneu.Lieferbedingung.ToString());
            itemalt.SubItems[chVersandInfo.Index].Text = Anschriftneu.VersandInfo;
        }
        #endregion

        #region Dispose

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is released, and only on explicit disposal, not from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base dialog is always disposed, whether or not components exist.
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbLieferanschriften = new WindowsControlLibrary.FocusableGroupBox();
            this.lvLieferanschriften = new WindowsControlLibrary.SpecialControls.EditableListView();
            this.chNummer = new System.Windows.Forms.ColumnHeader();
            this.chAnsprechpartner = new System.Windows.Forms.ColumnHeader();
            this.chName = new System.Windows.Forms.ColumnHeader();
            this.chLiefertermin = new System.Windows.Forms.ColumnHeader();
            this.chVersandInfo = new System.Windows.Forms.ColumnHeader();
            this.chStraße = new System.Windows.Forms.ColumnHeader();
            this.chOrt = new System.Windows.Forms.ColumnHeader();
            this.chTransportdienst = new System.Windows.Forms.ColumnHeader();
            this.chTransportArt = new System.Windows.Forms.ColumnHeader();
            this.chLieferbedingungen = new System.Windows.Forms.ColumnHeader();
            this.gbLieferanschriften.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbLieferanschriften
            // 
            this.gbLieferanschriften.Controls.Add(this.lvLieferanschriften);
            this.gbLieferanschriften.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbLieferanschriften.ForeColor = System.Drawing.Color.Black;
            this.gbLieferanschriften.Location = new System.Drawing.Point(0, 0);
            this.gbLieferanschriften.Name = "gbLieferanschriften";
            this.gbLieferanschriften.Size = new System.Drawing.Size(917, 251);
            this.gbLieferanschriften.TabIndex = 1001;
            this.gbLieferanschriften.TabStop = false;
            this.gbLieferanschriften.Text = "Lieferanschriften";
            // 
            // lvLieferanschriften
            // 
            this.lvLieferanschriften.AllowColumnReorder = true;
            this.lvLieferanschriften.BackColor = System.Drawing.SystemColors.Window;
            this.lvLieferanschriften.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNummer,
            this.chAnsprechpartner,
            this.chName,
            this.chLiefertermin,
            this.chVersandInfo,
            this.chStraße,
            this.chOrt,
            this.chTransportdienst,
            this.chTransportArt,
            this.chLieferbedingungen});
            this.lvLieferanschriften.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvLieferanschriften.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvLieferanschriften.FullRowSelect = true;
            this.lvLieferanschriften.GridLines = true;
            this.lvLieferanschriften.HideSelection = false;
            this.lvLieferanschriften.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.DoppelKlick;
            this.lvLieferanschriften.Location = new System.Drawing.Point(3, 17);
            this.lvLieferanschriften.Name = "lvLieferanschriften";
            this.lvLieferanschriften.Protected = false;
            this.lvLieferanschriften.Size = new System.Drawing.Size(911, 231);
            this.lvLieferanschriften.TabIndex = 0;
            this.lvLieferanschriften.UseCompatibleStateImageBehavior = false;
            this.lvLieferanschriften.View = System.Windows.Forms.View.Details;
            // 
            // chNummer
            // 
            this.chNummer.Text = "Nr.";
            this.chNummer.Width = 30;
            // 
            // chAnsprechpartner
            // 
            this.chAnsprechpartner.Text = "Ansprechpartner";
            this.chAnsprechpartner.Width = 128;
            // 
            // chName
            // 
            this.chName.Text = "Firma";
            this.chName.Width = 95;
            // 
            // chLiefertermin
            // 
            this.chLiefertermin.Text = "Liefertermin";
            this.chLiefertermin.Width = 80;
            // 
            // chVersandInfo
            // 
            this.chVersandInfo.Text = "Versandinfo";
            this.chVersandInfo.Width = 103;
            // 
            // chStraße
            // 
            this.chStraße.Text = "Straße";
            this.chStraße.Width = 95;
            // 
            // chOrt
            // 
            this.chOrt.Text = "Ort";
            this.chOrt.Width = 71;
            // 
            // chTransportdienst
            // 
            this.chTransportdienst.Text = "Transportdienst";
            this.chTransportdienst.Width = 100;
            // 
            // chTransportArt
            // 
            this.chTransportArt.Text = "Transportart";
            this.chTransportArt.Width = 100;
            // 
            // chLieferbedingungen
            // 
            this.chLieferbedingungen.Text = "Lieferbedingung";
            this.chLieferbedingungen.Width = 105;
            // 
            // LieferanschriftAuswahlDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(917, 291);
            this.Controls.Add(this.gbLieferanschriften);
            this.Name = "LieferanschriftAuswahlDialog";
            this.Text = "Auswahl der Lieferanschrift";
            this.Controls.SetChildIndex(this.gbLieferanschriften, 0);
            this.gbLieferanschriften.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
