/*
 * Provides a dialog that moves resource headers to another plant area. The full constructor fills
 * the combo box with every area except the current one and hooks the OK button; the parameterless
 * constructor does neither. On OK with a selection, each header's WerkBereichID is set to the
 * chosen area, and the matching list view items are removed from their list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.BaseControls;
using PPS.Organisationseinheiten;
using PPS.Betriebsmittel;

namespace PPS.Organisationseinheiten
{
    public class Werkbereichsverschiebung : ZephirDialog
    {
        private WindowsControlLibrary.Benutzerverwaltung.User user;
        private DatabaseLibrary.DB_Connection dbconn;
        /// <summary>
        /// Boxed int IDs of the resource headers to move; InitVerschieben casts each element back
        /// to int.
        /// </summary>
        private ArrayList aktressheaderids;
        private ListViewItem[] aktliste;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cbWerkbereich;
        private WindowsControlLibrary.BaseControls.ZephirLabel lbWerkbereich;
        private System.ComponentModel.Container components = null;

        public Werkbereichsverschiebung()
        {
            InitializeComponent();
            if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null) return;
            user = WindowsControlLibrary.Benutzerverwaltung.User.Current;
            dbconn = user.Datenbankverbindung;
        }

        public Werkbereichsverschiebung(ArrayList ressHeaderIDs, ListViewItem[] liste, int aktwerkbereichID)
        {
            InitializeComponent();
            cbWerkbereich.DropDownStyle = ComboBoxStyle.DropDownList;
            // Without a current user the constructor stops here, which leaves the list empty and
            // the OK button unhooked.
            if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null) return;
            user = WindowsControlLibrary.Benutzerverwaltung.User.Current;
            dbconn = user.Datenbankverbindung;
            LadeWerkbereiche(aktwerkbereichID);
            this.aktressheaderids = ressHeaderIDs;
            OkButton.Click += new EventHandler(buOk_Click);
            this.aktliste = liste;
        }

        private void LadeWerkbereiche(int aktwerkbereichid)
        {
            List<Werkbereich> werke = Werkbereich.GetAlleWerkbereiche(aktwerkbereichid);
            for (int i = 0; i < werke.Count; i++)
            {
                cbWerkbereich.Items.Add(werke[i]);
            }
        }

        private void InitVerschieben()
        {
            if (aktressheaderids != null)
            {
                // Each header is updated in its own transaction. Example: with three IDs, if the
                // second update throws ZephirIllegalOperationException, the first stays moved, the
                // second is rolled back, the third is not tried and no list item is removed.
                for (int i = 0; i < aktressheaderids.Count; i++)
                {
                    try
                    {
                        dbconn.BeginTransaction();
                        dbconn.nonquery("UPDATE ressourcenheader SET WerkBereichID=" + ((Werkbereich)cbWerkbereich.SelectedItem).ID.ToString() + " WHERE RessourcenHeaderID=" + ((int)aktressheaderids[i]).ToString());
                        dbconn.Commit();
                    }
                    catch (ZephirIllegalOperationException ex)
                    {
                        dbconn.Rollback();
                        throw new ApplicationException(ex.Message);
                    }
                }
                // Items are removed only after every update ran without an exception, which keeps
                // the view in step with the database.
                foreach (ListViewItem itm in aktliste)
                {
                    itm.Remove();
                }
            }
        }

        private void buOk_Click(object sender, EventArgs e)
        {
            if (cbWerkbereich.SelectedIndex == -1) return; //if not an option is selected exit the method
            InitVerschieben();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lbWerkbereich = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cbWerkbereich = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.SuspendLayout();
            // 
            // lbWerkbereich
            // 
            this.lbWerkbereich.Location = new System.Drawing.Point(19, 17);
            this.lbWerkbereich.Name = "lbWerkbereich";
            this.lbWerkbereich.Size = new System.Drawing.Size(109, 17);
            this.lbWerkbereich.TabIndex = 1;
            this.lbWerkbereich.Text = "Verschieben in";
            this.lbWerkbereich.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbWerkbereich
            // 
            this.cbWerkbereich.Location = new System.Drawing.Point(120, 16);
            this.cbWerkbereich.Name = "cbWerkbereich";
            this.cbWerkbereich.Size = new System.Drawing.Size(336, 23);
            this.cbWerkbereich.TabIndex = 2;
            // 
            // Werkbereichsverschiebung
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(480, 95);
            this.Controls.Add(this.cbWerkbereich);
            this.Controls.Add(this.lbWerkbereich);
            this.Name = "Werkbereichsverschiebung";
            this.Text = "Werkbereichsverschiebung";
            this.Controls.SetChildIndex(this.lbWerkbereich, 0);
            this.Controls.SetChildIndex(this.cbWerkbereich, 0);
            this.ResumeLayout(false);

        }
    }
}
