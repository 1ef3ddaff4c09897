/*
 * Two dialogs for a calculation. FremdwährungenAnzeigenDialog is a read-only list of currencies
 * with their rate at calculation time and their current rate, relative to the client's currency.
 * KalkStaffelGeneratorDialog reads a start value, an end value, a step and a factor, checks them
 * while the dialog closes with OK, and then saves one quantity tier per step into the
 * calculation's collection under a progress dialog.
 */
using WindowsControlLibrary;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WährungsModul;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;

namespace PPS.Planung.Technologien.Kalkulation.Controls {
	public class FremdwährungenAnzeigenDialog : ZephirDialog {
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.GroupBox groupBox;
		private ZephirListView lv;
		private System.Windows.Forms.ColumnHeader chWährung;
		private System.Windows.Forms.ColumnHeader chKurs1;
		private System.Windows.Forms.ColumnHeader chKurs2;
		public FremdwährungenAnzeigenDialog(IList<Währung> währungen) {
			//
			// Erforderlich für die Unterstützung des Windows Form-Designers
			//
			InitializeComponent();
			// With no current user the constructor stops here, because the title needs the
			// client's currency. The list then stays empty and its columns get no types.
			if(User.Current==null)
				return;
			// The array is sized from the column count and filled through each header's Index, so
			// the types follow the columns wherever they sit.
			ZephirColumnTypes[] columnTypes=new ZephirColumnTypes[lv.Columns.Count];
			columnTypes[chWährung.Index]=ZephirColumnTypes.Text;
			columnTypes[chKurs1.Index]=ZephirColumnTypes.Numeric;
			columnTypes[chKurs2.Index]=ZephirColumnTypes.Numeric;
			lv.SetColumnTypes(columnTypes);
			Text=Sprachtools.Translate("Fremdwährungen")+" - "+Sprachtools.Translate("Kurse zu Mandantenwährung {0}",User.Current.Mandant.Währung.Bezeichnung);
			// The OK button moves to the cancel button's spot and cancel is hidden, leaving one
			// button to close the dialog.
			OkButton.Location=AbbrechenButton.Location;
			AbbrechenButton.Visible=false;
			foreach(Währung w in währungen)
				lv.Items.Add(new System.Windows.Forms.ListViewItem(new string[]{w.Bezeichnung,((decimal)w.Tag).ToString("n4"),w.FremdwährungsKurs.ToString("n4")}));
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if(disposing) {
				if(components!=null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent() {
			this.groupBox = new System.Windows.Forms.GroupBox();
			this.lv = new ZephirListView();
			this.chWährung = new System.Windows.Forms.ColumnHeader();
			this.chKurs1 = new System.Windows.Forms.ColumnHeader();
			this.chKurs2 = new System.Windows.Forms.ColumnHeader();
			this.groupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox
			// 
			this.groupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox.Controls.Add(this.lv);
			this.groupBox.Location = new System.Drawing.Point(2, 0);
			this.groupBox.Name = "groupBox";
			this.groupBox.Size = new System.Drawing.Size(474, 244);
			this.groupBox.TabIndex = 1001;
			this.groupBox.TabStop = false;
			// 
			// lv
			// 
			this.lv.AllowColumnReorder = true;
			this.lv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lv.BackColor = System.Drawing.SystemColors.Window;
			this.lv.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																				 this.chWährung,
																				 this.chKurs1,
																				 this.chKurs2});
			this.lv.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lv.FullRowSelect = true;
			this.lv.GridLines = true;
			this.lv.HideSelection = false;
			this.lv.Location = new System.Drawing.Point(6, 12);
			this.lv.Name = "lv";
			this.lv.Protected = false;
			this.lv.Size = new System.Drawing.Size(462, 226);
			this.lv.TabIndex = 0;
			this.lv.UseCompatibleStateImageBehavior = false;
			this.lv.View = System.Windows.Forms.View.Details;
			// 
			// chWährung
			// 
			this.chWährung.Text = "Währung";
			this.chWährung.Width = 139;
			// 
			// chKurs1
			// 
			this.chKurs1.Text = "Kurs bei Kalkulation";
			this.chKurs1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chKurs1.Width = 150;
			// 
			// chKurs2
			// 
			this.chKurs2.Text = "aktueller Kurs";
			this.chKurs2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chKurs2.Width = 126;
			// 
			// FremdwährungenAnzeigenDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(478, 286);
			this.Controls.Add(this.groupBox);
			this.Name = "FremdwährungenAnzeigenDialog";
			this.Text = "Fremdwährungen";
			this.Controls.SetChildIndex(this.groupBox, 0);
			this.groupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
	/// <summary>
	/// Zusammenfassung für KalkStaffelGenerator.
	/// </summary>
	public class KalkStaffelGeneratorDialog : ZephirDialog {
		/// <summary>
		/// Receives the generated tiers through its KalkulationCollection, which the closing
		/// handler creates if it is missing.
		/// </summary>
		private Kalkulation kalkulation;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private GroupBox groupBox1;
		private ZephirLabel label1;
		private ZephirLabel label2;
		private DecimalTextBox dtbVon;
		private DecimalTextBox dtbBis;
		private DecimalTextBox dtbSW;
		private ZephirLabel label3;
		private DecimalTextBox tbFaktor;
		private ZephirLabel lFaktor;

		public KalkStaffelGeneratorDialog(Kalkulation kalkulation)	{
			//
			// Erforderlich für die Unterstützung des Windows Form-Designers
			//
			InitializeComponent();
			this.kalkulation = kalkulation;
			// Replaces the designer's start value of 0 with a factor of 1.
			tbFaktor.Value = 1m;
			dtbVon.Focus();
		}

		/// <summary>
		/// Checks run only for OK. Each failed check shows a message and sets Cancel, so the dialog
		/// stays open with the input intact and no tier is written.
		/// </summary>
		private void KalkStaffelGenerator_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
			if(this.DialogResult == DialogResult.OK){
				// The decimal here equals zero with one decimal place, so only negative start
				// values are rejected.
				if(dtbVon.Value<new decimal(0,0,0,false,1)){
					ZephirEvents.Notification(Sprachtools.Translate("Der 'von - Wert' muss größer oder gleich '0' sein!"));
					e.Cancel=true;
					return;
				}
				if(this.dtbVon.Value>=this.dtbBis.Value){
					ZephirEvents.Notification(Sprachtools.Translate("Der 'bis - Wert' muss größer als der 'von - Wert' sein!"));
					e.Cancel=true;
					return;
				}
				if(this.dtbSW.Value<=0){
					ZephirEvents.Notification(Sprachtools.Translate("Die Schrittweite muss größer als 0 sein!"));
					e.Cancel=true;
					return;
				}
				// The collection must exist before the loop, since every new tier is created
				// against it.
				if(kalkulation.KalkulationCollection==null)
					kalkulation.KalkulationCollection=new KalkulationCollection(kalkulation);
				this.GenerateStaffeln();
			}
		}
		private void GenerateStaffeln(){
			// The progress dialog is shown without blocking, and generation then runs straight
			// away on the same thread.
			ProgressDialog3 pd=new ProgressDialog3();
			pd.Text=Sprachtools.Translate("Kalkulationsmengenstaffeln werden generiert!");
			pd.ShowCancelButton=false;
			pd.Show(this);
			this.ProgressStaffelGenerator(pd);
		}
		private void ProgressStaffelGenerator(ProgressDialog3 pd){
			try{
				// The maximum is the real tier count: the whole steps that fit into the range, plus
				// the start tier unless it is zero. With von 1, bis 10 and step 2, tiers 1, 3, 5,
				// 7 and 9 make five increments.
				pd.SetMaximum(Convert.ToInt32(Math.Floor((dtbBis.Value-dtbVon.Value)/dtbSW.Value))+(dtbVon.Value>0?1:0));
				decimal mengeVon=this.dtbVon.Value;
				// Tiers go from von up to and including bis. With von 0, bis 3 and step 1, the
				// loop meets 0, 1, 2 and 3 but saves only 1, 2 and 3, because a zero quantity is
				// skipped.
				while(mengeVon<=this.dtbBis.Value){
					if(mengeVon>new decimal(0,0,0,false,1)){
						// Each tier is saved right away with the dialog's factor. If a later save
						// fails, the tiers already saved remain.
						new KalkMengenStaffel(kalkulation.KalkulationCollection,kalkulation){MengeAb=new WertEinheit(mengeVon,EinheitenTabelle.GetEinheitByID(32)),Faktor=this.tbFaktor.Value}.Save();
						pd.Increment(1);
					}
					mengeVon+=this.dtbSW.Value;
				}
			}
			catch(Exception ex){
				throw ex;
			}
			finally{pd.CloseDialog(false);}
		}

		private void buttonPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e) {
		}


		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )	{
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
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent() {
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.tbFaktor = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.lFaktor = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dtbSW = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dtbBis = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.dtbVon = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.buttonPanel.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(308, 11);
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(220, 11);
			// 
			// buttonPanel
			// 
			this.buttonPanel.Location = new System.Drawing.Point(0, 104);
			this.buttonPanel.Size = new System.Drawing.Size(394, 43);
			this.buttonPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.buttonPanel_Paint);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.tbFaktor);
			this.groupBox1.Controls.Add(this.lFaktor);
			this.groupBox1.Controls.Add(this.dtbSW);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.dtbBis);
			this.groupBox1.Controls.Add(this.dtbVon);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(394, 104);
			this.groupBox1.TabIndex = 1002;
			this.groupBox1.TabStop = false;
			// 
			// tbFaktor
			// 
			this.tbFaktor.Format = "n4";
			this.tbFaktor.Location = new System.Drawing.Point(88, 80);
			this.tbFaktor.MaxValue = new decimal(new int[] {
															   1410065398,
															   2,
															   0,
															   65536});
			this.tbFaktor.MinValue = new decimal(new int[] {
															   1,
															   0,
															   0,
															   262144});
			this.tbFaktor.Name = "tbFaktor";
			this.tbFaktor.Size = new System.Drawing.Size(100, 21);
			this.tbFaktor.TabIndex = 7;
			this.tbFaktor.Value = new decimal(new int[] {
															0,
															0,
															0,
															0});
			// 
			// lFaktor
			// 
			this.lFaktor.AutoSize = true;
			this.lFaktor.Location = new System.Drawing.Point(8, 80);
			this.lFaktor.Name = "lFaktor";
			this.lFaktor.Size = new System.Drawing.Size(41, 15);
			this.lFaktor.TabIndex = 6;
			this.lFaktor.Text = "Faktor";
			this.lFaktor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dtbSW
			// 
			this.dtbSW.Location = new System.Drawing.Point(88, 48);
			this.dtbSW.MaxValue = new decimal(new int[] {
															1316134902,
															2328,
															0,
															65536});
			this.dtbSW.MinValue = new decimal(new int[] {
															1,
															0,
															0,
															393216});
			this.dtbSW.Name = "dtbSW";
			this.dtbSW.Size = new System.Drawing.Size(128, 21);
			this.dtbSW.TabIndex = 5;
			this.dtbSW.Value = new decimal(new int[] {
														 100,
														 0,
														 0,
														 131072});
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 48);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(72, 24);
			this.label3.TabIndex = 4;
			this.label3.Text = "Schrittweite";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(182, 16);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(53, 24);
			this.label2.TabIndex = 3;
			this.label2.Text = "bis";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(41, 24);
			this.label1.TabIndex = 2;
			this.label1.Text = "von";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dtbBis
			// 
			this.dtbBis.Location = new System.Drawing.Point(240, 16);
			this.dtbBis.MaxValue = new decimal(new int[] {
															 1316134902,
															 2328,
															 0,
															 65536});
			this.dtbBis.MinValue = new decimal(new int[] {
															 0,
															 0,
															 0,
															 0});
			this.dtbBis.Name = "dtbBis";
			this.dtbBis.Size = new System.Drawing.Size(128, 21);
			this.dtbBis.TabIndex = 1;
			this.dtbBis.Value = new decimal(new int[] {
														  0,
														  0,
														  0,
														  0});
			// 
			// dtbVon
			// 
			this.dtbVon.Location = new System.Drawing.Point(51, 16);
			this.dtbVon.MaxValue = new decimal(new int[] {
															 1316134902,
															 2328,
															 0,
															 65536});
			this.dtbVon.MinValue = new decimal(new int[] {
															 0,
															 0,
															 0,
															 0});
			this.dtbVon.Name = "dtbVon";
			this.dtbVon.Size = new System.Drawing.Size(128, 21);
			this.dtbVon.TabIndex = 0;
			this.dtbVon.Value = new decimal(new int[] {
														  0,
														  0,
														  0,
														  0});
			// 
			// KalkStaffelGeneratorDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(394, 147);
			this.Controls.Add(this.groupBox1);
			this.Name = "KalkStaffelGeneratorDialog";
			this.Text = "Kalkulationstaffelgenerator";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.KalkStaffelGenerator_Closing);
			this.Controls.SetChildIndex(this.buttonPanel, 0);
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.buttonPanel.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
