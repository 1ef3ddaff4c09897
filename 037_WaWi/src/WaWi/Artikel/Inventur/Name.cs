/*
 * Dialog that asks for a name for a selection preset of the parent InventurFormular. On OK, the
 * name is checked against existing selections of the kind that matches the current inventory's
 * Art. When an existing name's overwrite is confirmed, it also sets Loesche. The caller reads
 * OKFlag, Loesche and nameVorgabe after the dialog closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;

using DatabaseLibrary;

using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WindowsControlLibrary.LaufendeNummern;
using WindowsControlLibrary.Benutzerverwaltung;

using Fenvito.Dal;
using Fenvito.Dal.Schema;
using WaWi.Artikel;
using WaWi.Stammdaten;

namespace WaWi.Artikel.Inventur
{
	/// <summary>
	/// Summary description for Name.
	/// </summary>
    public class Name : FenvitoBaseDialog
    {
        #region Fields (9) 

        /// <summary>
        /// The parent's aktInventur decides which name check runs; for Art.Inventur the accepted
        /// name is also written into the parent.
        /// </summary>
        private InventurFormular inventurformular; // Verweis auf Elterformular mit den Infos beim Aufruf
        /// <summary>
        /// True only after a name was accepted; cancelling leaves it false.
        /// </summary>
        public bool OKFlag;
        /// <summary>
        /// Set only when the user agreed to overwrite an existing selection with the same name.
        /// </summary>
        public bool Loesche;
        public string nameVorgabe;

        private IContainer components;
        private FenvitoLabel label1;
        private FenvitoTextBox tbNameVorgabe;
        private Button buOK;
        private Button buAbbrechen;

        #endregion Fields 

        #region Constructors (1) 

        public Name(InventurFormular inventurformular)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            this.inventurformular = inventurformular;

        }

        #endregion Constructors 

        #region Methods (3) 

        // Private Methods (2) 

        private void buOK_Click(object sender, System.EventArgs e)
        {
            // An Art other than Inventur or Lagerbuchung matches no case, so OK does nothing and
            // the dialog stays open.
            switch (inventurformular.aktInventur.Art.ID)
            {
                case (int)Art.Inventur:
                    // A true result means the name is free and is accepted at once; false leads to
                    // the overwrite question.
                    if (SelektionsVorgabe.NamePruefen(inventurformular.aktInventur.user, tbNameVorgabe.Text))
                    {
                        inventurformular.nameVorgabe = tbNameVorgabe.Text;
                        this.nameVorgabe = tbNameVorgabe.Text;
                        OKFlag = true;
                        Close();
                        break;
                    }

                    // Answering No leaves the dialog open so a different name can be entered.
                    if (MessageBox.Show(this, Sprachtools.Translate("Dieser Selektion ist bereits vorhanden. Wollen Sie sie überschreiben?"),
                                              Sprachtools.S_Achtung, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        inventurformular.nameVorgabe = tbNameVorgabe.Text;
                        this.nameVorgabe = tbNameVorgabe.Text;
                        Loesche = true;
                        OKFlag = true;
                        Close();
                    }

                    break;

                // Unlike the Inventur branch, this one does not write the name into the parent
                // form.
                case (int)Art.Lagerbuchung:
                    if (Lagerbuchungselektion.NamePruefen(inventurformular.aktInventur.user, tbNameVorgabe.Text))
                    {
                        this.nameVorgabe = tbNameVorgabe.Text;
                        OKFlag = true;
                        Close();
                        break;
                    }

                    if (MessageBox.Show(this, Sprachtools.Translate("Dieser Selektion ist bereits vorhanden. Wollen Sie sie überschreiben?"),
                                                Sprachtools.S_Achtung, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        this.nameVorgabe = tbNameVorgabe.Text;
                        Loesche = true;
                        OKFlag = true;
                        Close();
                    }

                    break;
            }
        }

        /// <summary>
        /// Closes with OKFlag still false, so the caller can tell a cancel from an accepted name.
        /// </summary>
        private void buAbbrechen_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) { if (components != null) { components.Dispose(); } }
            base.Dispose(disposing);
        }

        #endregion Methods 

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new WindowsControlLibrary.FenvitoLabel();
            this.tbNameVorgabe = new WindowsControlLibrary.FenvitoTextBox();
            this.buOK = new System.Windows.Forms.Button();
            this.buAbbrechen = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(10, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(230, 26);
            this.label1.TabIndex = 0;
            this.label1.Text = "Geben Sie ihrer Vorgabe einen Namen:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbNameVorgabe
            // 
            this.tbNameVorgabe.BackColor = System.Drawing.SystemColors.Window;
            this.tbNameVorgabe.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbNameVorgabe.Location = new System.Drawing.Point(240, 8);
            this.tbNameVorgabe.Name = "tbNameVorgabe";
            this.tbNameVorgabe.Size = new System.Drawing.Size(249, 21);
            this.tbNameVorgabe.TabIndex = 1;
            this.tbNameVorgabe.Text = "Name eingeben";
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(296, 48);
            this.buOK.Name = "buOK";
            this.buOK.Size = new System.Drawing.Size(90, 25);
            this.buOK.TabIndex = 2;
            this.buOK.Text = "OK";
            this.buOK.Click += new System.EventHandler(this.buOK_Click);
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(400, 48);
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Size = new System.Drawing.Size(90, 25);
            this.buAbbrechen.TabIndex = 3;
            this.buAbbrechen.Text = "Abbrechen";
            this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
            // 
            // Name
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(498, 79);
            this.Controls.Add(this.buAbbrechen);
            this.Controls.Add(this.buOK);
            this.Controls.Add(this.tbNameVorgabe);
            this.Controls.Add(this.label1);
            this.Name = "Name";
            this.Text = "Name";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
