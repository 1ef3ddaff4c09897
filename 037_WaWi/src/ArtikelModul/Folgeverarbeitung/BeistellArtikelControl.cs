/*
 * Edits one Beistellartikel in a form. Laden copies the object's values into the controls, and
 * Save writes the controls back into that same object, so Laden must run before Save. The
 * read-only total-price box is recomputed as Einzelpreis times Menge whenever the text in either
 * box changes. The Listenpreis check box toggles protection of the unit-price box, and the three
 * radio buttons stand for the insertion mode.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using FormsExt=WindowsControlLibrary;
using WindowsControlLibrary.Globalization;

namespace ArtikelModul.Folgeverarbeitung
{
	public class BeistellArtikelControl : FolgeverarbeitungsControl
	{
		private ArtikelPicker ucArtikel;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbGesamtpreis;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbEinzelpreis;
		private WindowsControlLibrary.BaseControls.ZephirLabel lbEinzelpreis;
		private WindowsControlLibrary.BaseControls.ZephirLabel label5;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbMenge;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbSkontierbar;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobGültigkeitsbereich;
		private WindowsControlLibrary.BaseControls.ZephirLabel label6;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbMengeFixiert;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbListenpreis;
		private System.Windows.Forms.GroupBox groupBox;
		private WindowsControlLibrary.BaseControls.ZephirRadioButton rbManuell;
		private WindowsControlLibrary.BaseControls.ZephirRadioButton rbNachfrage;
		private WindowsControlLibrary.BaseControls.ZephirRadioButton rbImmer;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The object being edited; Laden sets it and Save writes into it, so Save depends on Laden
		/// having run first.
		/// </summary>
		Beistellartikel folgeArtikel;

		public BeistellArtikelControl()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// When the designer hosts the control, this skips the settings-based formatting, the
			// item list and the event wiring.
			if(DesignMode)
				return;
			WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung ze=WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung();
			// Decimal places come from the installation settings, e.g. MengenangabenNKS 3 gives
			// format "n3"; both price boxes use the selling-price setting.
			this.tbMenge.Format="n"+ze.MengenangabenNKS;
			this.tbEinzelpreis.Format="n"+ze.EinzelpreiseNKS_VK;
			this.tbGesamtpreis.Format="n"+ze.EinzelpreiseNKS_VK;
			cobGültigkeitsbereich.Items.AddRange(FiBuModul.Base.WaWiBereich.GetValues());

			// Both inputs share one handler, so a change to either the unit price or the quantity
			// refreshes the total.
			this.tbEinzelpreis.TextChanged+=new EventHandler(tbMenge_TextChanged);
			this.tbMenge.TextChanged+=new EventHandler(tbMenge_TextChanged);
			// Runs both handlers once so that the protection and the total match the initial
			// control values before any edit.
			cbListenpreis_CheckedChanged(this,EventArgs.Empty);
			tbMenge_TextChanged(this,EventArgs.Empty);
		}

		/// <summary> 
		/// Clean up any resources being used.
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

		#region Vom Komponenten-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.ucArtikel = new ArtikelModul.Folgeverarbeitung.ArtikelPicker();
			this.tbGesamtpreis = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbEinzelpreis = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.lbEinzelpreis = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbMenge = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.cbSkontierbar = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobGültigkeitsbereich = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cbMengeFixiert = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbListenpreis = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.groupBox = new System.Windows.Forms.GroupBox();
			this.rbImmer = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.rbNachfrage = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.rbManuell = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.rbImmer = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.groupBox.SuspendLayout();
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
			this.ucArtikel.Size = new System.Drawing.Size(288, 21);
			this.ucArtikel.TabIndex = 1;
			// 
			// tbGesamtpreis
			// 
			this.tbGesamtpreis.BackColor = System.Drawing.Color.Beige;
			this.tbGesamtpreis.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbGesamtpreis.Location = new System.Drawing.Point(96, 104);
			this.tbGesamtpreis.MaxValue = new decimal(new int[] {
																	1316134902,
																	2328,
																	0,
																	65536});
			this.tbGesamtpreis.MinValue = new decimal(new int[] {
																	1316134902,
																	2328,
																	0,
																	-2147418112});
			this.tbGesamtpreis.Name = "tbGesamtpreis";
			this.tbGesamtpreis.Protected = true;
			this.tbGesamtpreis.ReadOnly = true;
			this.tbGesamtpreis.Size = new System.Drawing.Size(100, 21);
			this.tbGesamtpreis.TabIndex = 11;
			this.tbGesamtpreis.TabStop = false;
			this.toolTip.SetToolTip(this.tbGesamtpreis, "Der Gesamtpreis der sich aus Menge und Einzelpreis ergibt");
			this.tbGesamtpreis.Value = new decimal(new int[] {
																 0,
																 0,
																 0,
																 131072});
			// 
			// tbEinzelpreis
			// 
			this.tbEinzelpreis.BackColor = System.Drawing.Color.Beige;
			this.tbEinzelpreis.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbEinzelpreis.Location = new System.Drawing.Point(96, 72);
			this.tbEinzelpreis.MaxValue = new decimal(new int[] {
																	1316134902,
																	2328,
																	0,
																	65536});
			this.tbEinzelpreis.MinValue = new decimal(new int[] {
																	1316134902,
																	2328,
																	0,
																	-2147418112});
			this.tbEinzelpreis.Name = "tbEinzelpreis";
			this.tbEinzelpreis.Protected = false;
			this.tbEinzelpreis.ReadOnly = true;
			this.tbEinzelpreis.Size = new System.Drawing.Size(100, 21);
			this.tbEinzelpreis.TabIndex = 10;
			this.tbEinzelpreis.TabStop = false;
			this.tbEinzelpreis.Value = new decimal(new int[] {
																 0,
																 0,
																 0,
																 131072});
			// 
			// lbEinzelpreis
			// 
			this.lbEinzelpreis.Location = new System.Drawing.Point(0, 72);
			this.lbEinzelpreis.Name = "lbEinzelpreis";
			this.lbEinzelpreis.Size = new System.Drawing.Size(72, 23);
			this.lbEinzelpreis.TabIndex = 5;
			this.lbEinzelpreis.Text = "Einzelpreis";
			this.lbEinzelpreis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(0, 104);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(80, 23);
			this.label5.TabIndex = 8;
			this.label5.Text = "Gesamtpreis";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
			this.tbMenge.BackColor = System.Drawing.Color.Beige;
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
			this.tbMenge.Protected = false;
			this.tbMenge.ReadOnly = false;
			this.tbMenge.Size = new System.Drawing.Size(100, 21);
			this.tbMenge.TabIndex = 7;
			this.tbMenge.TabStop = true;
			this.tbMenge.Value = new decimal(new int[] {
														   0,
														   0,
														   0,
														   131072});
			// 
			// cbSkontierbar
			// 
			this.cbSkontierbar.AutoSize = true;
			this.cbSkontierbar.Location = new System.Drawing.Point(96, 136);
			this.cbSkontierbar.Name = "cbSkontierbar";
			this.cbSkontierbar.Size = new System.Drawing.Size(89, 19);
			this.cbSkontierbar.TabIndex = 20;
			this.cbSkontierbar.Text = "Skontierbar";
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
			// cobGültigkeitsbereich
			// 
			this.cobGültigkeitsbereich.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobGültigkeitsbereich.Location = new System.Drawing.Point(96, 160);
			this.cobGültigkeitsbereich.Name = "cobGültigkeitsbereich";
			this.cobGültigkeitsbereich.Size = new System.Drawing.Size(121, 23);
			this.cobGültigkeitsbereich.TabIndex = 12;
			this.toolTip.SetToolTip(this.cobGültigkeitsbereich, "Gibt an ob der Artikel nur im Einkauf, Verkauf oder in beiden Bereichen berücksich" +
				"tigt wird");
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(0, 160);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(72, 23);
			this.label6.TabIndex = 11;
			this.label6.Text = "Bereich";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbMengeFixiert
			// 
			this.cbMengeFixiert.AutoSize = true;
			this.cbMengeFixiert.Location = new System.Drawing.Point(192, 136);
			this.cbMengeFixiert.Name = "cbMengeFixiert";
			this.cbMengeFixiert.Size = new System.Drawing.Size(58, 19);
			this.cbMengeFixiert.TabIndex = 30;
			this.cbMengeFixiert.Text = "Menge fix";
			this.toolTip.SetToolTip(this.cbMengeFixiert, "Wenn aktiviert wird immer die angegebene Menge verwendet, ansonsten wird die Menge" +
				" mit der Menge in der Belegposition multipliziert");
			// 
			// cbListenpreis
			// 
			this.cbListenpreis.AutoSize = true;
			this.cbListenpreis.Location = new System.Drawing.Point(284, 136);
			this.cbListenpreis.Name = "cbListenpreis";
			this.cbListenpreis.Size = new System.Drawing.Size(88, 19);
			this.cbListenpreis.TabIndex = 31;
			this.cbListenpreis.Text = "Listenpreis";
			this.toolTip.SetToolTip(this.cbListenpreis, "Wenn aktiviert wird der Listenpreis der Artikels gezogen, ansonsten kann ein abwe" +
				"ichender Preis eingegeben werden");
			this.cbListenpreis.CheckedChanged += new System.EventHandler(this.cbListenpreis_CheckedChanged);
			// 
			// groupBox
			// 
			this.groupBox.Controls.Add(this.rbManuell);
			this.groupBox.Controls.Add(this.rbNachfrage);
			this.groupBox.Controls.Add(this.rbImmer);
			this.groupBox.Location = new System.Drawing.Point(208, 32);
			this.groupBox.Name = "groupBox";
			this.groupBox.Size = new System.Drawing.Size(176, 96);
			this.groupBox.TabIndex = 13;
			this.groupBox.TabStop = false;
			this.groupBox.Text = "Einfügemodus";
			// 
			// rbImmer
			// 
			this.rbImmer.AutoSize = true;
			this.rbImmer.Checked = true;
			this.rbImmer.Location = new System.Drawing.Point(8, 22);
			this.rbImmer.Name = "rbImmer";
			this.rbImmer.Size = new System.Drawing.Size(133, 19);
			this.rbImmer.TabIndex = 1;
			this.rbImmer.TabStop = true;
			this.rbImmer.Text = "immer";
			this.rbImmer.UseVisualStyleBackColor = true;
			// 
			// rbNachfrage
			// 
			this.rbNachfrage.AutoSize = true;
			this.rbNachfrage.Location = new System.Drawing.Point(8, 46);
			this.rbNachfrage.Name = "rbNachfrage";
			this.rbNachfrage.Size = new System.Drawing.Size(133, 19);
			this.rbNachfrage.TabIndex = 2;
			this.rbNachfrage.TabStop = true;
			this.rbNachfrage.Text = "auf Nachfrage";
			this.rbNachfrage.UseVisualStyleBackColor = true;
			// 
			// rbManuell
			// 
			this.rbManuell.AutoSize = true;
			this.rbManuell.Location = new System.Drawing.Point(8, 70);
			this.rbManuell.Name = "rbManuell";
			this.rbManuell.Size = new System.Drawing.Size(133, 19);
			this.rbManuell.TabIndex = 3;
			this.rbManuell.TabStop = true;
			this.rbManuell.Text = "manuell";
			this.rbManuell.UseVisualStyleBackColor = true;
			// 
			// BeistellArtikelControl
			// 
			this.Controls.Add(this.groupBox);
			this.Controls.Add(this.cbMengeFixiert);
			this.Controls.Add(this.cbListenpreis);
			this.Controls.Add(this.cobGültigkeitsbereich);
			this.Controls.Add(this.ucArtikel);
			this.Controls.Add(this.tbGesamtpreis);
			this.Controls.Add(this.tbEinzelpreis);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.lbEinzelpreis);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.tbMenge);
			this.Controls.Add(this.cbSkontierbar);
			this.Controls.Add(this.label1);
			this.Name = "BeistellArtikelControl";
			this.Size = new System.Drawing.Size(384, 200);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.cbSkontierbar, 0);
			this.Controls.SetChildIndex(this.tbMenge, 0);
			this.Controls.SetChildIndex(this.label3, 0);
			this.Controls.SetChildIndex(this.label5, 0);
			this.Controls.SetChildIndex(this.lbEinzelpreis, 0);
			this.Controls.SetChildIndex(this.label6, 0);
			this.Controls.SetChildIndex(this.tbEinzelpreis, 0);
			this.Controls.SetChildIndex(this.tbGesamtpreis, 0);
			this.Controls.SetChildIndex(this.ucArtikel, 0);
			this.Controls.SetChildIndex(this.cobGültigkeitsbereich, 0);
			this.Controls.SetChildIndex(this.cbListenpreis, 0);
			this.Controls.SetChildIndex(this.cbMengeFixiert, 0);
			this.Controls.SetChildIndex(this.groupBox, 0);
			this.groupBox.ResumeLayout(false);
			this.groupBox.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void cbListenpreis_CheckedChanged(object sender, System.EventArgs e)
		{
			// A checked list price protects the unit-price box; unchecked, the box is open for a
			// differing price.
			this.tbEinzelpreis.Protected=cbListenpreis.Checked;
		}

	

		public override void Laden(FolgeverarbeitungsObjekt fvobj)
		{
			this.folgeArtikel=(Beistellartikel)fvobj;
			this.cobGültigkeitsbereich.SelectedItem=folgeArtikel.GültigkeitsBereich;
			cbMengeFixiert.Checked=folgeArtikel.MengeFixiert;
			this.ucArtikel.Artikel=folgeArtikel.FolgeArtikel;
			this.tbEinzelpreis.Value=folgeArtikel.Einzelpreis;
			this.tbMenge.Value=folgeArtikel.Menge;
			// The total is also set directly here, e.g. Menge 3 and Einzelpreis 2.50 give 7.50.
			tbGesamtpreis.Value=folgeArtikel.Menge*folgeArtikel.Einzelpreis;
			cbSkontierbar.Checked=folgeArtikel.Skontierbar;
			// Assigning a different value raises CheckedChanged, which updates the unit-price
			// protection.
			cbListenpreis.Checked=folgeArtikel.Listenpreis;
			switch(folgeArtikel.FolgeBeistellArtikelAnwendung)
			{
				case FolgeBeistellArtikelAnwendung.ImmerVerwenden:
					this.rbImmer.Checked=true;
					break;
				case FolgeBeistellArtikelAnwendung.NieVorschlagen:
					this.rbManuell.Checked=true;
					break;
				// Any other value, ImmerVorschlagen or a combined flag value, selects auf
				// Nachfrage.
				default:
					this.rbNachfrage.Checked=true;
					break;
			}
		}

		public override void Save()
		{
			// Rejects a follow-up article equal to the parent before anything is copied, so the
			// object stays unchanged when this error is thrown.
			if(WindowsControlLibrary.DatensatzToolkit.Vergleich(ucArtikel.Artikel,folgeArtikel.ParentArtikel))
				throw new System.ApplicationException(Sprachtools.Translate("Ein Artikel darf nicht Folgeartikel für sich selbst sein"));
			folgeArtikel.GültigkeitsBereich=(FormsExt.WaWiBereich)this.cobGültigkeitsbereich.SelectedItem;
			folgeArtikel.FolgeArtikel=this.ucArtikel.Artikel;
			folgeArtikel.Einzelpreis=this.tbEinzelpreis.Value;
			folgeArtikel.Menge=this.tbMenge.Value;
			folgeArtikel.Skontierbar=cbSkontierbar.Checked;
			folgeArtikel.MengeFixiert=cbMengeFixiert.Checked;
			folgeArtikel.Listenpreis=cbListenpreis.Checked;
			// Reverses the mapping in Laden: immer gives ImmerVerwenden, manuell gives
			// NieVorschlagen, and auf Nachfrage gives ImmerVorschlagen.
			if(rbImmer.Checked)
				folgeArtikel.FolgeBeistellArtikelAnwendung=FolgeBeistellArtikelAnwendung.ImmerVerwenden;
			else if(rbManuell.Checked)
				folgeArtikel.FolgeBeistellArtikelAnwendung=FolgeBeistellArtikelAnwendung.NieVorschlagen;
			else
				folgeArtikel.FolgeBeistellArtikelAnwendung=FolgeBeistellArtikelAnwendung.ImmerVorschlagen;
		}

		private void tbMenge_TextChanged(object sender, System.EventArgs e)
		{
			// Recomputes the total from the current box values, e.g. Einzelpreis 2.50 and Menge 4
			// give 10.00.
			tbGesamtpreis.Value=tbEinzelpreis.Value*tbMenge.Value;
		}


	}
}
