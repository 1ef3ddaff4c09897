/*
 * Edits one packing plan assignment of an article. Laden takes a PackplanZuordnung, fills the
 * quantity box and preselects its stored plan in the PackplanPicker, and Save writes the picked
 * plan and quantity back. Choosing a plan raises AuswahlGeändert, whose handler rebuilds the
 * position list through UpdateLVI and appends the last position's article number to the unit
 * label. An OkButton of the host, when one is assigned, is enabled only while a plan is chosen.
 * Laden must run before any selection change, because the handler reads the assignment's article.
 */
using WindowsControlLibrary.ZephirEinrichtung;
using DatabaseLibrary;
using WaWi.Pakete;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Misc;
using ZephirEinrichtung = WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung;
using System.ComponentModel;

namespace WaWi.Artikel.Artikelstamm.Folgeverarbeitung
{
    public class PackplanControl : FolgeverarbeitungsControl
    {
        /// <summary>
        /// Assignment being edited; it is set only by Laden, and Save and the selection handler
        /// both read it.
        /// </summary>
        private    PackplanZuordnung                     ppz;
        /// <summary>
        /// Optional button of the host; every use checks it for null, so the control also works
        /// without one.
        /// </summary>
        public WindowsControlLibrary.BaseControls.ZephirButton OkButton;
        /// <summary>
        /// Number format built from the setup's decimal places for quantities, e.g. 3 places give
        /// "n3"; the quantity box and the Füllmenge column share it.
        /// </summary>
        private string nks;
        private System.ComponentModel.IContainer components;
        private WaWi.Pakete.PackplanPicker ucPackplan;
        private System.Windows.Forms.Label label;
        private System.Windows.Forms.Label label1;
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvPositionen;
        private System.Windows.Forms.ColumnHeader chPosNum;
        private System.Windows.Forms.ColumnHeader chPackmittel;
        private System.Windows.Forms.ColumnHeader chTyp;
        private System.Windows.Forms.ColumnHeader chMenge;
        private System.Windows.Forms.ColumnHeader chPackmittelBez;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labelMenge;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbMenge;

        public PackplanControl()
        {
            InitializeComponent();
            // Without a logged-in user the setup isn't read, so nks stays null and tbMenge keeps
            // its designer format.
            if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null) return;
            nks = "n" + ZephirEinrichtung.GetEinrichtung().MengenangabenNKS;
            tbMenge.Format = nks;
        }

        #region FolgeverarbeitungsControl Member

        public override void Laden(FolgeverarbeitungsObjekt fvobj)
        {
            if (fvobj is PackplanZuordnung)
                ppz = (PackplanZuordnung) fvobj;
            if (OkButton != null)
                OkButton.Enabled = false;
            labelMenge.Text = WindowsControlLibrary.Globalization.Sprachtools.TranslateVar(ppz.Artikel.BasisArtikel.VKEinheit);

            if (ppz != null)
            {
                try
                {
                    tbMenge.Value = ppz.Menge;
                    // A PackplanID of 0 means no plan yet, so the picker stays empty and OK stays
                    // disabled.
                    if (ppz.PackplanID > 0)
                    {
                        ucPackplan.Packplan = new WaWi.Pakete.Packplan(ppz.PackplanID);
                        if (OkButton != null)
                            OkButton.Enabled = true;
                    }
                }
                catch {}
            }
        }

        public override void Save()
        {
            if (ppz != null)
            {
                // Removes the row under the old PackplanID before the picked ID is set; ppz.Save
                // then deletes under the new ID and inserts, so switching plans doesn't leave the
                // old assignment in place.
                ppz.Delete();
                ppz.PackplanID = ucPackplan.DatensatzID;
                ppz.Menge = tbMenge.Value;

                try
                {
                    ppz.Save();
                }
                catch (Exception ex)
                {
                    // Rewraps any failure as ApplicationException with the same message and keeps
                    // the original as inner exception.
                    throw new ApplicationException(ex.Message, ex);
                }
            }
        }

        #endregion

        private void ucPackplan_AuswahlGeändert(object sender, EventArgs e)
        {
            lvPositionen.Items.Clear();
            if (OkButton != null)
                OkButton.Enabled = (ucPackplan.Packplan != null);
            // Resets the label to the bare sales unit before a suffix may be added below.
            labelMenge.Text    = ppz.Artikel.BasisArtikel.VKEinheit; //Menge bleibt gleich
            if (ucPackplan.Packplan != null)
            {
                // Ends up holding the last position of the plan, since each pass overwrites it.
                PackplanPosition verpackungsArtikel = null;
                foreach (PackplanPosition p in ucPackplan.Packplan.Positionen)
                {
                    // One empty string per column, so UpdateLVI can address every subitem by
                    // column index.
                    ListViewItem lvi = new ListViewItem(new string[lvPositionen.Columns.Count]);
                    UpdateLVI(lvi, p);
                    lvPositionen.Items.AddOptimiert(lvi);
                    verpackungsArtikel = p;
                }
                lvPositionen.Items.ShowAddedListViewItems();

                // Example: unit "Stück" and a last position with article "K-100" give "Stück pro
                // K-100"; without an article on that position the label keeps the bare unit.
                if (verpackungsArtikel != null && verpackungsArtikel.Artikel != null)
                    labelMenge.Text    += " pro " + verpackungsArtikel.Artikel.Artikelnummer;
            }
        }

        private void UpdateLVI(ListViewItem lvi, PackplanPosition p)
        {
            // Cells are found through each header's Index, so they follow the designer's column
            // order.
            lvi.Tag = p;
            lvi.SubItems[chPosNum.Index].Text = p.Position.ToString();
            lvi.SubItems[chMenge.Index].Text = p.Menge.ToString(nks);
            if (p.Artikel != null)
            {
                lvi.SubItems[chPackmittel.Index].Text = p.Artikel.Artikelnummer;
                lvi.SubItems[chPackmittelBez.Index].Text = p.Artikel.Bezeichnung;
            }

            // Packing aids show only the translated word and return before any label kind is read.
            if (p.IstPackhilfsmittel)
            {
                lvi.SubItems[chTyp.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Packhilfsmittel");
                return;
            }

            // Label kind Ohne gives "G", M gives "M" and any other value "S", followed by the
            // Bezeichnung of the matching Kennung, e.g. "M / " plus that name.
            string typ = "";
            Belege.Interfaces.EnumLabelkennung htyp = p.GetEnumLabelkennung();
            if (htyp == Belege.Interfaces.EnumLabelkennung.Ohne) typ = "G";
            else if (htyp == Belege.Interfaces.EnumLabelkennung.M) typ = "M";
            else typ = "S";
            lvi.SubItems[chTyp.Index].Text = typ + " / " + p.GetKennung(htyp).Bezeichnung;
        }

        #region Wird vom Komponenten-Designer-Code benötigt.

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
	
        #region Vom Komponenten-Designer generierter Code
		
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. Der Inhalt der Methode darf mit
        /// dem Code-Editor nicht geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.ucPackplan = new WaWi.Pakete.PackplanPicker();
            this.label = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lvPositionen = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chPosNum = new System.Windows.Forms.ColumnHeader();
            this.chPackmittel = new System.Windows.Forms.ColumnHeader();
            this.chTyp = new System.Windows.Forms.ColumnHeader();
            this.chMenge = new System.Windows.Forms.ColumnHeader();
            this.chPackmittelBez = new System.Windows.Forms.ColumnHeader();
            this.label2 = new System.Windows.Forms.Label();
            this.labelMenge = new System.Windows.Forms.Label();
            this.tbMenge = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.SuspendLayout();
            // 
            // ucPackplan
            // 
            this.ucPackplan.Location = new System.Drawing.Point(138, 4);
            this.ucPackplan.Name = "ucPackplan";
            this.ucPackplan.Packplan = null;
            this.ucPackplan.Size = new System.Drawing.Size(288, 21);
            this.ucPackplan.TabIndex = 1;
            this.ucPackplan.AuswahlGeändert += new System.EventHandler(this.ucPackplan_AuswahlGeändert);
            // 
            // label
            // 
            this.label.AutoSize = true;
            this.label.Location = new System.Drawing.Point(0, 8);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(58, 15);
            this.label.TabIndex = 2;
            this.label.Text = "Packplan";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(0, 68);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(115, 15);
            this.label1.TabIndex = 3;
            this.label1.Text = "Liste der Packmittel";
            // 
            // lvPositionen
            // 
            this.lvPositionen.AllowColumnReorder = true;
            this.lvPositionen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvPositionen.BackColor = System.Drawing.Color.Beige;
            this.lvPositionen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chPosNum,
            this.chPackmittel,
            this.chTyp,
            this.chMenge,
            this.chPackmittelBez});
            this.lvPositionen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvPositionen.FullRowSelect = true;
            this.lvPositionen.GridLines = true;
            this.lvPositionen.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvPositionen.HideSelection = false;
            this.lvPositionen.Location = new System.Drawing.Point(0, 88);
            this.lvPositionen.Name = "lvPositionen";
            this.lvPositionen.Protected = true;
            this.lvPositionen.Size = new System.Drawing.Size(450, 144);
            this.lvPositionen.SpalteAnpassen = true;
            this.lvPositionen.SpaltenGeschützt = new int[] {
        0,
        0,
        0,
        0,
        0};
            this.lvPositionen.TabIndex = 4;
            this.lvPositionen.UseCompatibleStateImageBehavior = false;
            this.lvPositionen.View = System.Windows.Forms.View.Details;
            // 
            // chPosNum
            // 
            this.chPosNum.Text = "Position";
            this.chPosNum.Width = 87;
            // 
            // chPackmittel
            // 
            this.chPackmittel.Text = "Packmittel";
            this.chPackmittel.Width = 115;
            // 
            // chTyp
            // 
            this.chTyp.Text = "Typ / Label";
            this.chTyp.Width = 118;
            // 
            // chMenge
            // 
            this.chMenge.Text = "Füllmenge";
            this.chMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chMenge.Width = 81;
            // 
            // chPackmittelBez
            // 
            this.chPackmittelBez.Text = "Bezeichnung";
            this.chPackmittelBez.Width = 100;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(0, 35);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(44, 15);
            this.label2.TabIndex = 5;
            this.label2.Text = "Menge";
            this.toolTip.SetToolTip(this.label2, "Menge des zu verpackenden Artikels in der letzten Verpackung");
            // 
            // labelMenge
            // 
            this.labelMenge.AutoSize = true;
            this.labelMenge.Location = new System.Drawing.Point(234, 35);
            this.labelMenge.Name = "labelMenge";
            this.labelMenge.Size = new System.Drawing.Size(58, 15);
            this.labelMenge.TabIndex = 6;
            this.labelMenge.Text = "<Menge>";
            this.toolTip.SetToolTip(this.labelMenge, "Menge des zu verpackenden Artikels in der letzten Verpackung");
            // 
            // tbMenge
            // 
            this.tbMenge.Location = new System.Drawing.Point(138, 32);
            this.tbMenge.MaxValue = new decimal(new int[] {
        1410065398,
        2,
        0,
        65536});
            this.tbMenge.MinValue = new decimal(new int[] {
        0,
        0,
        0,
        0});
            this.tbMenge.Name = "tbMenge";
            this.tbMenge.Size = new System.Drawing.Size(88, 21);
            this.tbMenge.TabIndex = 7;
            this.toolTip.SetToolTip(this.tbMenge, "Menge des zu verpackenden Artikels in der letzten Verpackung");
            this.tbMenge.Value = new decimal(new int[] {
        100,
        0,
        0,
        131072});
            // 
            // PackplanControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tbMenge);
            this.Controls.Add(this.labelMenge);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lvPositionen);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label);
            this.Controls.Add(this.ucPackplan);
            this.Name = "PackplanControl";
            this.Controls.SetChildIndex(this.ucPackplan, 0);
            this.Controls.SetChildIndex(this.label, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.lvPositionen, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.labelMenge, 0);
            this.Controls.SetChildIndex(this.tbMenge, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        #endregion
    }
}
