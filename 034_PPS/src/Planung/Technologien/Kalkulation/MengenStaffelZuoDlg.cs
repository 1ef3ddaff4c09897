/*
 * Dialog for creating or editing a quantity bracket of a calculation, made of a "quantity from"
 * value with a unit and a factor. Given an existing bracket, the constructor fills in its values
 * and labels the confirm button OK. Without one, the factor starts at 1 and the button reads
 * "Weiter". When the dialog closes with OK, it rejects quantities of zero or less and quantities
 * already used by another bracket of the calculation. It then creates the bracket if needed,
 * writes quantity and factor, and saves it. For a new bracket it can also prepare a matching
 * bracket in the calculation settings and hand it back through the sorted list.
 */
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;
using PPS.Planung.Technologien;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls.Einheiten;
using System.Collections.Generic;

namespace PPS.Planung.Technologien.Kalkulation
{
	/// <summary>
	/// Zusammenfassung für MengenStaffelZuoDlg.
	/// </summary>
	public class MengenStaffelZuoDlg : ZephirDialog
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private KalkMengenStaffel staffel;
		/// <summary>
		/// Counterpart of the edited bracket in the calculation settings; it is updated on edit but
		/// not saved by this dialog.
		/// </summary>
		private KalkMengenStaffel spezifischeStaffel;
		private Kalkulation kalkulation;
		private KalkulationsEinstellungen kalkeinstellungen;
		/// <summary>
		/// Receives each new settings bracket, keyed by the ID of the saved calculation bracket.
		/// </summary>
		private SortedList<int, KalkMengenStaffel> spezifischeMengenstaffeln;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucMenge;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbFaktor;
		private WindowsControlLibrary.BaseControls.ZephirLabel lFaktor;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public MengenStaffelZuoDlg()
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
			Init();
		}

		public MengenStaffelZuoDlg(KalkMengenStaffel staffel, KalkMengenStaffel spezifischeStaffel, Kalkulation kalkulation, KalkulationsEinstellungen kalkeinstellungen, SortedList<int, KalkMengenStaffel> spezifischeMengenstaffeln)
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
			this.staffel = staffel;
			this.spezifischeStaffel = spezifischeStaffel;
			this.kalkulation = kalkulation;
			this.kalkeinstellungen = kalkeinstellungen;
			this.spezifischeMengenstaffeln = spezifischeMengenstaffeln;
			// Init runs before the bracket values are filled in, so the unit is set before the
			// value is applied.
			Init();
			if(staffel != null)
			{
				ucMenge.WertEinheit = staffel.MengeAb;
				// A stored factor of 0 is shown as 1.
				tbFaktor.Value = this.staffel.Faktor == 0 ? 1 : this.staffel.Faktor;
				this.OkButton.Text = Sprachtools.Translate("OK");
			}
			else
			{
				tbFaktor.Value = 1;
				this.OkButton.Text = Sprachtools.Translate("Weiter");
			}
		}

		private void Init()
		{
			// Without a logged-in user the unit setup is skipped entirely.
			if(User.Current == null)
				return;
			if(kalkulation.Losgröße != null && kalkulation.Losgröße.AktEinheit != null)
				this.ucMenge.Einheit = kalkulation.Losgröße.AktEinheit;
			else
				this.ucMenge.Einheit = WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(32); //Stk
			// Locks the unit selection so that only the number can be entered.
			this.ucMenge.ComboboxProtected = true;
			// Controls initialisieren
			this.ucMenge.Focus();
		}

		private void MaskeLaden()  
		{
			if(staffel != null)
			{
				this.ucMenge.WertEinheit = this.staffel.MengeAb;
				tbFaktor.Value = staffel.Faktor;
			}
		}

		private bool KalkulationsMengeSchonVorhanden()
		{
			foreach(KalkMengenStaffel kalkStaffel in kalkulation.KalkulationCollection)
			{
				// Excludes the bracket being edited by ID, so saving an unchanged quantity is not
				// reported as a duplicate. For a new bracket (staffel null), every existing
				// bracket counts.
				if(kalkStaffel.MengeAb == this.ucMenge.WertEinheit && (staffel == null || kalkStaffel.ID != staffel.ID))
				{
					MessageBox.Show(this, Sprachtools.Translate("Es existiert bereits eine Staffel der größe {0}.", this.ucMenge.WertEinheit.ToString()), Sprachtools.Translate("Neue Staffel hinzufügen"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns false without checking when there are no settings or no settings collection.
		/// </summary>
		private bool SpezifischeStaffelmengeSchonVorhanden()
		{
			if(kalkeinstellungen == null || kalkeinstellungen.KalkulationCollection == null)
				return false;
			// Unlike the calculation check, this shows no message; its result only decides whether
			// a settings bracket is created.
			foreach(KalkMengenStaffel kalkStaffel in kalkeinstellungen.KalkulationCollection)
			{
				if(kalkStaffel.MengeAb == this.ucMenge.WertEinheit && (spezifischeStaffel == null || kalkStaffel.ID != spezifischeStaffel.ID))
				{
					return true;
				}
			}
			return false;
		}

		protected override void OnClosing(CancelEventArgs e)
		{			
			if(this.DialogResult ==  DialogResult.OK)
			{
				// Setting Cancel keeps the dialog open so the user can correct the quantity.
				if(this.ucMenge.Wert <= 0)
				{
					e.Cancel = true;
					MessageBox.Show(this, Sprachtools.Translate("Die zu kalkulierende Menge muss größer als '0' sein!"), Sprachtools.Translate("Neue Staffel hinzufügen"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					this.ucMenge.Focus();
					return;
				}
				// The collection must exist before the duplicate check, which iterates it.
				if(kalkulation.KalkulationCollection == null)
					kalkulation.KalkulationCollection = new KalkulationCollection(kalkulation);
				if(KalkulationsMengeSchonVorhanden())
				{
					e.Cancel = true;
					this.ucMenge.Focus();
					return ;
				}
				KalkMengenStaffel kalkeinstStaffel = null;
				if(staffel == null)
				{
					if(kalkulation.KalkulationCollection == null)
						kalkulation.KalkulationCollection = new KalkulationCollection(kalkulation);
					staffel =new KalkMengenStaffel(kalkulation.KalkulationCollection, kalkulation); 
					// A settings bracket is prepared only when settings were passed in and none of
					// their brackets already has this quantity.
					if(!SpezifischeStaffelmengeSchonVorhanden() && kalkeinstellungen != null)
					{
						if(kalkeinstellungen.KalkulationCollection == null)
							kalkeinstellungen.KalkulationCollection = new KalkulationCollection(kalkeinstellungen);
						// This bracket is bound to the calculation's current technology, not to
						// the calculation, and it is not saved here.
						kalkeinstStaffel = new KalkMengenStaffel(kalkeinstellungen.KalkulationCollection, kalkulation.AktuelleTechnologie);
						kalkeinstStaffel.MengeAb = this.ucMenge.WertEinheit;
						kalkeinstStaffel.Faktor = this.tbFaktor.Value;
					}
				}
				else                   
				{
					// When editing, the settings counterpart receives the same values so the two
					// stay in step.
					if(spezifischeStaffel != null)
					{
						spezifischeStaffel.MengeAb = this.ucMenge.WertEinheit;
						spezifischeStaffel.Faktor = tbFaktor.Value;
					}
				}
				staffel.MengeAb = this.ucMenge.WertEinheit;
				staffel.Faktor = tbFaktor.Value;
				// Save must come before the Add below, because the new ID is used as the list key.
				// SortedList.Add throws if that key is already present.
				staffel.Save();
                if(kalkeinstStaffel != null && spezifischeMengenstaffeln != null)
                {
					spezifischeMengenstaffeln.Add(staffel.ID, kalkeinstStaffel);
                }
                    
			}
			base.OnClosing (e);
		}

		/// <summary>
		/// Verwendete Ressourcen bereinigen.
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

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.tbFaktor = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.lFaktor = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucMenge = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.buttonPanel.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(316, 8);
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(228, 8);
			// 
			// buttonPanel
			// 
			this.buttonPanel.Location = new System.Drawing.Point(0, 70);
			this.buttonPanel.Size = new System.Drawing.Size(402, 40);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.tbFaktor);
			this.groupBox1.Controls.Add(this.lFaktor);
			this.groupBox1.Controls.Add(this.ucMenge);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Location = new System.Drawing.Point(2, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(398, 70);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			// 
			// tbFaktor
			// 
			this.tbFaktor.Format = "n4";
			this.tbFaktor.Location = new System.Drawing.Point(216, 41);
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
			this.tbFaktor.Size = new System.Drawing.Size(118, 21);
			this.tbFaktor.TabIndex = 3;
			this.tbFaktor.Value = new decimal(new int[] {
															0,
															0,
															0,
															0});
			// 
			// lFaktor
			// 
			this.lFaktor.AutoSize = true;
			this.lFaktor.Location = new System.Drawing.Point(10, 44);
			this.lFaktor.Name = "lFaktor";
			this.lFaktor.Size = new System.Drawing.Size(41, 15);
			this.lFaktor.TabIndex = 2;
			this.lFaktor.Text = "Faktor";
			this.lFaktor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucMenge
			// 
			this.ucMenge.ComboboxProtected = false;
			this.ucMenge.EinheitenListe = null;
			this.ucMenge.Location = new System.Drawing.Point(107, 16);
			this.ucMenge.Name = "ucMenge";
			this.ucMenge.Protected = false;
			this.ucMenge.Size = new System.Drawing.Size(287, 24);
			this.ucMenge.TabIndex = 1;
			this.ucMenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucMenge.TextboxProtected = false;
			this.ucMenge.TextboxProtectedSperre = false;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(10, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(91, 24);
			this.label1.TabIndex = 0;
			this.label1.Text = "Menge ab";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// MengenStaffelZuoDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(402, 110);
			this.Controls.Add(this.groupBox1);
			this.Name = "MengenStaffelZuoDlg";
			this.Text = "Neue Staffel hinzufügen";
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
