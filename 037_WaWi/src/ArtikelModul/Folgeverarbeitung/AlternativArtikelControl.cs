/*
 * Edits one alternative-article record. Laden casts the passed object to Alternativartikel, keeps
 * it in folgeArtikel, and fills the controls from its range, article, quantity and three flag
 * bits. Save writes the control values back into that same object, so Laden must run before Save.
 * The two checkbox handlers keep the three conditions consistent while the user edits.
 */
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.BaseControls;
using System;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;
using FiBuModul.Base;
using DatabaseLibrary.Base;
using WindowsControlLibrary.SpecialControls;

namespace ArtikelModul.Folgeverarbeitung {
	public class AlternativArtikelControl : FolgeverarbeitungsControl {
		private System.ComponentModel.IContainer components;
		private ArtikelPicker ucArtikel;
		private ZephirLabel label3;
		private DecimalTextBox tbMenge;
		private ZephirLabel label1;
		private ZephirCheckBox cbImmerAnbieten;
		private ZephirCheckBox cbArtikelNurIndirektLieferbar;
		private ZephirCheckBox cbArtikelNichtLieferbar;
		private ZephirLabel lbAnbietenWenn;
		private ZephirComboBox cobGültigkeitsbereich;
		private ZephirLabel label6;
		/// <summary>
		/// Set by Laden and changed in place by Save; it is null until Laden has run.
		/// </summary>
		private Alternativartikel				folgeArtikel;
	
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if( components != null ) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region 'Vom Komponenten-Designer generierter Code'

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent(){
            this.ucArtikel = new ArtikelModul.ArtikelPicker();
            this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbMenge = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cbImmerAnbieten = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbArtikelNurIndirektLieferbar = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbArtikelNichtLieferbar = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.lbAnbietenWenn = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobGültigkeitsbereich = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.SuspendLayout();
            // 
            // ucArtikel
            // 
            this.ucArtikel.AllowEmpty = false;
            this.ucArtikel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ucArtikel.Artikel = null;
            this.ucArtikel.ArtikelNummer = "";
            this.ucArtikel.ArtikelValidieren = true;
            this.ucArtikel.Location = new System.Drawing.Point(96, 8);
            this.ucArtikel.Name = "ucArtikel";
            this.ucArtikel.Size = new System.Drawing.Size(232, 21);
            this.ucArtikel.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(0, 40);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(64, 23);
            this.label3.TabIndex = 2;
            this.label3.Text = "Menge";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbMenge
            // 
            this.tbMenge.AllowEmpty = false;
            this.tbMenge.AllowZero = false;
            this.tbMenge.BackColor = System.Drawing.SystemColors.Window;
            this.tbMenge.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbMenge.Location = new System.Drawing.Point(96, 40);
            this.tbMenge.MaxValue = new decimal(new int[] {
                                                              1316134902,
                                                              2328,
                                                              0,
                                                              65536});
            this.tbMenge.MinValue = new decimal(new int[] {
                                                              1316134902,
                                                              2328,
                                                              0,
                                                              -2147418112});
            this.tbMenge.Name = "tbMenge";
            this.tbMenge.Size = new System.Drawing.Size(104, 21);
            this.tbMenge.TabIndex = 3;
            this.tbMenge.Value = new decimal(new int[] {
                                                           0,
                                                           0,
                                                           0,
                                                           0});
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(0, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(64, 23);
            this.label1.TabIndex = 0;
            this.label1.Text = "Artikel";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbImmerAnbieten
            // 
            this.cbImmerAnbieten.Location = new System.Drawing.Point(96, 102);
            this.cbImmerAnbieten.Name = "cbImmerAnbieten";
            this.cbImmerAnbieten.Size = new System.Drawing.Size(160, 24);
            this.cbImmerAnbieten.TabIndex = 7;
            this.cbImmerAnbieten.Text = "Immer anbieten";
            this.cbImmerAnbieten.CheckedChanged += new System.EventHandler(this.cbImmerAnbieten_CheckedChanged);
            // 
            // cbArtikelNurIndirektLieferbar
            // 
            this.cbArtikelNurIndirektLieferbar.Location = new System.Drawing.Point(96, 150);
            this.cbArtikelNurIndirektLieferbar.Name = "cbArtikelNurIndirektLieferbar";
            this.cbArtikelNurIndirektLieferbar.Size = new System.Drawing.Size(160, 24);
            this.cbArtikelNurIndirektLieferbar.TabIndex = 9;
            this.cbArtikelNurIndirektLieferbar.Text = "Artikel indirekt verfügbar";
            this.cbArtikelNurIndirektLieferbar.CheckedChanged += new System.EventHandler(this.cbArtikelNurIndirektLieferbar_CheckedChanged);
            // 
            // cbArtikelNichtLieferbar
            // 
            this.cbArtikelNichtLieferbar.Location = new System.Drawing.Point(96, 126);
            this.cbArtikelNichtLieferbar.Name = "cbArtikelNichtLieferbar";
            this.cbArtikelNichtLieferbar.Size = new System.Drawing.Size(160, 24);
            this.cbArtikelNichtLieferbar.TabIndex = 8;
            this.cbArtikelNichtLieferbar.Text = "Artikel nicht verfügbar";
            // 
            // lbAnbietenWenn
            // 
            this.lbAnbietenWenn.Location = new System.Drawing.Point(0, 102);
            this.lbAnbietenWenn.Name = "lbAnbietenWenn";
            this.lbAnbietenWenn.Size = new System.Drawing.Size(95, 19);
            this.lbAnbietenWenn.TabIndex = 6;
            this.lbAnbietenWenn.Text = "Anbieten wenn:";
            this.lbAnbietenWenn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobGültigkeitsbereich
            // 
            this.cobGültigkeitsbereich.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobGültigkeitsbereich.Location = new System.Drawing.Point(96, 72);
            this.cobGültigkeitsbereich.Name = "cobGültigkeitsbereich";
            this.cobGültigkeitsbereich.Size = new System.Drawing.Size(121, 23);
            this.cobGültigkeitsbereich.TabIndex = 5;
            this.toolTip.SetToolTip(this.cobGültigkeitsbereich, "Gibt an ob der Artikel nur im Einkauf, Verkauf oder in beiden Bereichen berücksic" +
                    "htigt wird");
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(0, 72);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(72, 23);
            this.label6.TabIndex = 4;
            this.label6.Text = "Bereich";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // AlternativArtikelControl
            // 
            this.Controls.Add(this.cobGültigkeitsbereich);
            this.Controls.Add(this.ucArtikel);
            this.Controls.Add(this.cbImmerAnbieten);
            this.Controls.Add(this.cbArtikelNurIndirektLieferbar);
            this.Controls.Add(this.cbArtikelNichtLieferbar);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.lbAnbietenWenn);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tbMenge);
            this.Controls.Add(this.label1);
            this.Name = "AlternativArtikelControl";
            this.Size = new System.Drawing.Size(328, 188);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.tbMenge, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.lbAnbietenWenn, 0);
            this.Controls.SetChildIndex(this.label6, 0);
            this.Controls.SetChildIndex(this.cbArtikelNichtLieferbar, 0);
            this.Controls.SetChildIndex(this.cbArtikelNurIndirektLieferbar, 0);
            this.Controls.SetChildIndex(this.cbImmerAnbieten, 0);
            this.Controls.SetChildIndex(this.ucArtikel, 0);
            this.Controls.SetChildIndex(this.cobGültigkeitsbereich, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
		#endregion
		public AlternativArtikelControl() : base() {
			InitializeComponent();

			// The quantity format takes its decimal places from the configuration, so a setting of
			// 3 gives the format "n3".
			this.tbMenge.Format    = "n" + ZephirEinrichtung.GetEinrichtung().MengenangabenNKS;
			// The combo holds the WaWiBereich values themselves, so Laden can select by value and
			// Save can cast SelectedItem back.
			cobGültigkeitsbereich.Items.AddRange(WaWiBereich.GetValues());
		}

		public override void Laden( FolgeverarbeitungsObjekt fvobj ) {
			folgeArtikel = ( Alternativartikel ) fvobj;
			cobGültigkeitsbereich.SelectedItem	=	folgeArtikel.GültigkeitsBereich;
			ucArtikel.Artikel					=	folgeArtikel.FolgeArtikel;
			tbMenge.Value						=	folgeArtikel.Menge;
			// Each checkbox mirrors one bit. A value holding ImmerVorschlagen and
			// WennNichtLieferbar checks those two boxes and clears the indirect one.
			cbArtikelNichtLieferbar.Checked		=	( folgeArtikel.AlternativartikelAnwendung & AlternativartikelAnwendung.WennNichtLieferbar ) != 0;
			cbArtikelNurIndirektLieferbar.Checked	=	( folgeArtikel.AlternativartikelAnwendung & AlternativartikelAnwendung.WennNurIndirektLieferbar ) != 0;
			cbImmerAnbieten.Checked				=	( folgeArtikel.AlternativartikelAnwendung & AlternativartikelAnwendung.ImmerVorschlagen ) != 0;
		}

		public override void Save() {
			// Ausschluss des verarbeitungsartikels
			if ( DatensatzToolkit.Vergleich( ucArtikel.Artikel, folgeArtikel.ParentArtikel ) ) {
				throw new ApplicationException( 
					Sprachtools.Translate( "Ein Artikel darf nicht Folgeartikel für sich selbst sein" ) );
			}

			folgeArtikel.GültigkeitsBereich = ( WaWiBereich ) cobGültigkeitsbereich.SelectedItem;
			folgeArtikel.FolgeArtikel	=	ucArtikel.Artikel;
			folgeArtikel.Menge			=	tbMenge.Value;

			// Each bit is set or cleared on its own, so any other bits in
			// AlternativartikelAnwendung keep their loaded values.
			if ( cbArtikelNichtLieferbar.Checked ) {
				folgeArtikel.AlternativartikelAnwendung |= AlternativartikelAnwendung.WennNichtLieferbar;
			}
			else {
				folgeArtikel.AlternativartikelAnwendung &= ~AlternativartikelAnwendung.WennNichtLieferbar;
			}

			if ( cbArtikelNurIndirektLieferbar.Checked ) {
				folgeArtikel.AlternativartikelAnwendung |= AlternativartikelAnwendung.WennNurIndirektLieferbar;
			}
			else {
				folgeArtikel.AlternativartikelAnwendung &= ~AlternativartikelAnwendung.WennNurIndirektLieferbar;
			}

			if ( cbImmerAnbieten.Checked ) {
				folgeArtikel.AlternativartikelAnwendung |= AlternativartikelAnwendung.ImmerVorschlagen;
			}
			else {
				folgeArtikel.AlternativartikelAnwendung &= ~AlternativartikelAnwendung.ImmerVorschlagen;
			}
		}

		private void cbImmerAnbieten_CheckedChanged(object sender, System.EventArgs e) {
			bool check = cbImmerAnbieten.Checked;

			// Checking forces both conditions on and locks them. Unchecking leaves their check
			// state as it is and only unlocks them.
			if( check ) {
				this.cbArtikelNichtLieferbar.Checked = true;
				this.cbArtikelNurIndirektLieferbar.Checked = true;
			}

			cbArtikelNichtLieferbar.Protected		=	check;
			cbArtikelNurIndirektLieferbar.Protected	=	check;
		}

		private void cbArtikelNurIndirektLieferbar_CheckedChanged(object sender, System.EventArgs e) {
			// Indirect availability implies the not-deliverable condition. Unchecking this box
			// does not clear the other one.
			if ( cbArtikelNurIndirektLieferbar.Checked ) {
				this.cbArtikelNichtLieferbar.Checked = true;
			}
		}
	}
}
