/*
 * Lets the user choose a value basis and fills in missing target values (SollWert) of a count
 * list's variants. Init lists every variant with a zero SollWert once per VariantenID and enables
 * OK only if one exists. After a confirmation, the OK handler sets the inventory's Wertbasis to
 * the chosen basis, has each such variant determine its value and then restores the old basis. The
 * determined values end up in the public ListVarID; cancelling or declining the confirmation
 * leaves it empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using FormularModul.Report;
using ProjektModul;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WObjects.Artikel.Gemeinsam;
using WObjects.Artikel.Stammdaten;

namespace WaWi.Artikel.Inventur
{
    public class SollwertDialog : Form
    {
        /// <summary>
        /// Set by Init; button1_Click reads and writes its variants, so Init must run before OK can
        /// be pressed.
        /// </summary>
        private Zählliste zählliste;
        private System.ComponentModel.IContainer components;
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvUmlagerungsListe;
        private System.Windows.Forms.ColumnHeader chULVariantenNummer;
        private System.Windows.Forms.ColumnHeader chULVariantenBez;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Button buOK;
        private System.Windows.Forms.Button buCancel;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        /// <summary>
        /// Result for the caller, mapping VariantenID to the determined SollWert. During Init the
        /// values are 0 and the keys only mark IDs already listed; button1_Click rebuilds the map.
        /// </summary>
        public SortedList<int, decimal> ListVarID =  new SortedList<int, decimal>();

        public SollwertDialog()
        {
            InitializeComponent();
            if (User.Current != null)
            {
                Sprachtools.ControlÜbersetzen(this);
                // Item order matters because button1_Click casts SelectedIndex + 1 to Wertbasis:
                // item 0 maps to value 1, item 5 to value 6. Without a current user the combo
                // stays empty.
                comboBox1.Items.AddRange(new object[] { Sprachtools.Translate("EKP manuell"), Sprachtools.Translate("Letzter EKP"), Sprachtools.Translate("Durchschnittlicher EKP"), Sprachtools.Translate("Niederstwertprinzip"), Sprachtools.Translate("Durchschnittlicher Lagerwert"), Sprachtools.Translate("Herstellungskosten") });
                
            }
        }

        public void Init(Zählliste Zählliste)
        {
            comboBox1.SelectedIndex = 0;
            zählliste = Zählliste;
            ListVarID.Clear();

            lvUmlagerungsListe.BeginUpdate();
            foreach (InventurVariante iv in zählliste.Inventurvarianten)
            {
                // Only a zero SollWert counts as missing; the key check puts a VariantenID that
                // occurs several times into a single row.
                if (iv.SollWert == 0 && !ListVarID.ContainsKey(iv.VariantenID))
                {
                    ListVarID.Add(iv.VariantenID, 0);
                    lvUmlagerungsListe.Items.Add(iv.VariantenNummer).SubItems.Add(iv.VarBezeichnung);
                }
            }
            lvUmlagerungsListe.EndUpdate();
            // Because OK stays disabled when nothing is missing, Inventurvarianten has an element
            // 0 whenever button1_Click runs.
            buOK.Enabled = ListVarID.Count > 0;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // No is the default button. buOK's DialogResult is OK, so after a refusal the form
            // still closes with OK, and the caller gets the ListVarID cleared below.
            if (MessageBox.Show(this, Sprachtools.Translate("Möchten sie die Inverturwerte wirklich mit der gewählen Methode initialisieren?"), Sprachtools.Translate("Sollwerte initialisieren"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                // The basis of the first variant's inventory header is changed for the
                // calculation; wb keeps the old value, which the finally block restores even if a
                // variant throws.
                Inventur iv_kopf = zählliste.Inventurvarianten[0].aktInventur;
                Wertbasis wb = iv_kopf.Wertbasis;
                try
                {
                    iv_kopf.Wertbasis = (Wertbasis)(comboBox1.SelectedIndex + 1);
                
                    ListVarID.Clear();
                    decimal db;
                    foreach (InventurVariante iv in zählliste.Inventurvarianten)
                    {
                        if (iv.SollWert == 0)
                        {
                            if (!ListVarID.ContainsKey(iv.VariantenID))
                            {
                           
                                // db is always 0 here, because only zero SollWert values reach
                                // this point. A value still unchanged after ErmittleWertbasis
                                // means nothing was determined, and decimal.MaxValue marks that
                                // ID.
                                db = iv.SollWert;
                                iv.ErmittleWertbasis(false);
                                if (db == iv.SollWert)
                                {
                                    ListVarID.Add(iv.VariantenID, decimal.MaxValue);
                                }
                                else
                                {
                                    ListVarID.Add(iv.VariantenID, iv.SollWert);
                                }
                            }
                            else
                            {
                                // A repeated VariantenID reuses the first result instead of
                                // calculating again. Example: IDs 5, 5, 7; the first 5 yields
                                // 12.50 and the second 5 is set to 12.50; 7 stays 0 and is stored
                                // as MaxValue.
                                db = ListVarID[iv.VariantenID];
                                if (db != decimal.MaxValue)
                                {
                                    iv.SollWert = db;
                                }
                            }
                        }
                    }
                    // The loop runs backwards so that RemoveAt does not shift entries not yet
                    // checked; afterwards only determined values remain, e.g. {5: 12.50}.
                    for (int i = ListVarID.Count - 1; i >= 0; i--)
                    {
                        if (ListVarID.Values[i] == decimal.MaxValue)
                        {
                            ListVarID.RemoveAt(i);
                        }
                    }
                }
                finally
                {
                    iv_kopf.Wertbasis = wb;
                }
            }
            else
            {
                ListVarID.Clear();
            }
        }

        /// <summary>
        /// Cancel discards any result, so the caller sees an empty ListVarID.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            ListVarID.Clear();
        }

        #region [...: Windows-Designer-Generierter Code :...]
        /// <summary>
        /// Verwendete Bereinigung, alle Ressourcen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SollwertDialog));
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.buOK = new System.Windows.Forms.Button();
            this.buCancel = new System.Windows.Forms.Button();
            this.lvUmlagerungsListe = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chULVariantenNummer = new System.Windows.Forms.ColumnHeader();
            this.chULVariantenBez = new System.Windows.Forms.ColumnHeader();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(7, 20);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(214, 23);
            this.comboBox1.TabIndex = 15;
            // 
            // buOK
            // 
            this.buOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buOK.Enabled = false;
            this.buOK.Location = new System.Drawing.Point(12, 427);
            this.buOK.Name = "buOK";
            this.buOK.Size = new System.Drawing.Size(128, 23);
            this.buOK.TabIndex = 17;
            this.buOK.Text = "Werte übernehmen";
            this.buOK.UseVisualStyleBackColor = true;
            this.buOK.Click += new System.EventHandler(this.button1_Click);
            // 
            // buCancel
            // 
            this.buCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buCancel.Location = new System.Drawing.Point(151, 427);
            this.buCancel.Name = "buCancel";
            this.buCancel.Size = new System.Drawing.Size(75, 23);
            this.buCancel.TabIndex = 18;
            this.buCancel.Text = "Abbrechen";
            this.buCancel.UseVisualStyleBackColor = true;
            this.buCancel.Click += new System.EventHandler(this.button2_Click);
            // 
            // lvUmlagerungsListe
            // 
            this.lvUmlagerungsListe.AllowColumnReorder = true;
            this.lvUmlagerungsListe.BackColor = System.Drawing.SystemColors.Window;
            this.lvUmlagerungsListe.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chULVariantenNummer,
            this.chULVariantenBez});
            this.lvUmlagerungsListe.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvUmlagerungsListe.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvUmlagerungsListe.FullRowSelect = true;
            this.lvUmlagerungsListe.GridLines = true;
            this.lvUmlagerungsListe.HideSelection = false;
            this.lvUmlagerungsListe.Location = new System.Drawing.Point(6, 20);
            this.lvUmlagerungsListe.Name = "lvUmlagerungsListe";
            this.lvUmlagerungsListe.Protected = false;
            this.lvUmlagerungsListe.Size = new System.Drawing.Size(592, 426);
            this.lvUmlagerungsListe.TabIndex = 14;
            this.lvUmlagerungsListe.UseCompatibleStateImageBehavior = false;
            this.lvUmlagerungsListe.View = System.Windows.Forms.View.Details;
            // 
            // chULVariantenNummer
            // 
            this.chULVariantenNummer.Text = "Artikelnummer";
            this.chULVariantenNummer.Width = 143;
            // 
            // chULVariantenBez
            // 
            this.chULVariantenBez.Text = "Artikelbezeichnung";
            this.chULVariantenBez.Width = 407;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.lvUmlagerungsListe);
            this.groupBox1.Location = new System.Drawing.Point(238, 5);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(6);
            this.groupBox1.Size = new System.Drawing.Size(604, 452);
            this.groupBox1.TabIndex = 20;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = " Artikelliste";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.comboBox1);
            this.groupBox2.Location = new System.Drawing.Point(5, 5);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(227, 56);
            this.groupBox2.TabIndex = 21;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Inventurwertbasis";
            // 
            // SollwertDialog
            // 
            this.AcceptButton = this.buOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buCancel;
            this.ClientSize = new System.Drawing.Size(847, 462);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buCancel);
            this.Controls.Add(this.buOK);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(863, 500);
            this.Name = "SollwertDialog";
            this.Text = "Fehlende Sollwert initialisieren";
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
