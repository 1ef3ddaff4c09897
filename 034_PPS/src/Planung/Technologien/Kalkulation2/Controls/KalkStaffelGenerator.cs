/*
 * Lets the user enter a from value, a to value and a step width and, when the dialog is closed
 * with OK, creates and saves one quantity tier per step for the given calculation. The Closing
 * handler checks the three inputs and cancels closing on the first failing rule. It then makes
 * sure the calculation has a tier collection and runs GenerateStaffeln. GenerateStaffeln shows a
 * progress dialog and hands it to ProgressStaffelGenerator, which creates the tiers as quantities
 * in pieces.
 */
using System;
using WindowsControlLibrary.Misc;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlClient;
using WindowsControlLibrary;
using PPS.Planung.Technologien;
using PPS.Planung.Technologien.Kalkulation;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;

namespace PPS.Planung.Technologien.Kalkulation2.Controls
{
	/// <summary>
	/// Zusammenfassung für KalkStaffelGenerator.
	/// </summary>
	public class KalkStaffelGenerator : WindowsControlLibrary.Base.ZephirDialog 
	{
		/// <summary>
		/// Calculation that receives the generated tiers; its KalkulationCollection is created on
		/// OK if it does not exist yet.
		/// </summary>
		private PPS.Planung.Technologien.Kalkulation.Kalkulation kalkulation;

		private System.ComponentModel.Container components;
		private System.Windows.Forms.GroupBox groupBox1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox dtbVon;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox dtbBis;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox dtbSW;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;

		public KalkStaffelGenerator(PPS.Planung.Technologien.Kalkulation.Kalkulation kalkulation)
		{
			InitializeComponent();
			this.kalkulation = kalkulation;
            dtbVon.Focus();
		}

		private void KalkStaffelGenerator_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
            // Cancel or any other result closes without checks or generation.
            if (DialogResult == DialogResult.OK)
            {
                // The rules are checked in this order, and setting e.Cancel keeps the dialog open
                // so the value can be corrected; e.g. von 5 and bis 5 fail the second rule.
                if (dtbVon.Value < 0.0M)
                {
                    ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Der 'von - Wert' muss größer oder gleich '0' sein!"));
                    e.Cancel = true;
                    return;
                }
                if (dtbVon.Value >= dtbBis.Value)
                {
                    ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Der 'bis - Wert' muss größer als der 'von - Wert' sein!"));
                    e.Cancel = true;
                    return;
                }
                if (dtbSW.Value <= 0.0M)
                {
                    ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Schrittweite muss größer als 0 sein!"));
                    e.Cancel = true;
                    return;
                }
                // Every new tier is built with this collection, so it must exist before
                // generating.
                if (kalkulation.KalkulationCollection == null)
                {
                    this.kalkulation.KalkulationCollection = new KalkulationCollection(kalkulation);
                }
                GenerateStaffeln();
            }
        }

        /// <summary>
        /// benutzt Progressdialog zum Anzeigen der Staffelgenerierung
        /// </summary>
		private void GenerateStaffeln()
		{
			// The cancel button is hidden, so generation runs until the end or until an exception.
			ProgressDialog3 pd = new ProgressDialog3();

			pd.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Kalkulationsmengenstaffeln werden generiert!");
			pd.ShowCancelButton = false;
			pd.Show();

			ProgressStaffelGenerator(pd);
		}
		
        /// <summary>
        /// generiert Mengenstafeln mit Berücksichtigung der Schrittweite
        /// </summary>
        /// <param name="pd">Progressdialog</param>
		private void ProgressStaffelGenerator(ProgressDialog3 pd)
		{
			try
			{
				// The progress maximum is the number of steps, e.g. von 0, bis 10 and step 2.5
				// give 10 / 2.5 = 4.
				pd.SetMaximum(Convert.ToInt32((dtbBis.Value - dtbVon.Value)/dtbSW.Value));

				decimal staffel = dtbVon.Value;

				// Visits von, von + step, and so on up to and including bis, and skips a value of
				// 0; with 0, 10 and 2.5 it visits 0, 2.5, 5, 7.5 and 10 and saves the last four,
				// matching the maximum of 4.
				while (staffel <= dtbBis.Value)
				{
					if (staffel > 0.0M)
					{
						KalkMengenStaffel kms = new KalkMengenStaffel(kalkulation.KalkulationCollection, kalkulation);
						kms.MengeAb = new WertEinheit(staffel, EinheitenTabelle.GetEinheitByID(Einheiten.EinheitenEnum.Stück));
						// Each tier is saved as soon as it is built; tiers saved before an
						// exception are not undone here.
						kms.Save();
	
						pd.Increment(1);
					}

					staffel += dtbSW.Value;
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
			finally
			{
				// Closes the progress dialog after success and after an exception.
				pd.CloseDialog(false);
			}
		}

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
		protected override void Dispose( bool disposing )
		{
			// Releases the component container only on an explicit Dispose, then lets the base
			// dialog clean up.
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Vom Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.dtbVon = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.dtbBis = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dtbSW = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.dtbSW,
																					this.label3,
																					this.label2,
																					this.label1,
																					this.dtbBis,
																					this.dtbVon});
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(394, 76);
			this.groupBox1.TabIndex = 1002;
			this.groupBox1.TabStop = false;
			// 
			// dtbVon
			// 
			this.dtbVon.Format = "n2";
			this.dtbVon.Location = new System.Drawing.Point(48, 16);
			this.dtbVon.MaxLength = 18;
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
			this.dtbVon.Text = "0,00";
			this.dtbVon.Value = new decimal(new int[] {
														  0,
														  0,
														  0,
														  0});
			// 
			// dtbBis
			// 
			this.dtbBis.Format = "n2";
			this.dtbBis.Location = new System.Drawing.Point(240, 16);
			this.dtbBis.MaxLength = 18;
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
			this.dtbBis.Text = "0,00";
			this.dtbBis.Value = new decimal(new int[] {
														  0,
														  0,
														  0,
														  0});
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(32, 24);
			this.label1.TabIndex = 2;
			this.label1.Text = "von";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(200, 16);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(32, 24);
			this.label2.TabIndex = 3;
			this.label2.Text = "bis";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
			// dtbSW
			// 
			this.dtbSW.Format = "n2";
			this.dtbSW.Location = new System.Drawing.Point(88, 48);
			this.dtbSW.MaxLength = 18;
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
			this.dtbSW.Text = "1,00";
			this.dtbSW.Value = new decimal(new int[] {
														 100,
														 0,
														 0,
														 131072});
			// 
			// KalkStaffelGenerator
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(394, 119);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.groupBox1});
			this.Name = "KalkStaffelGenerator";
			this.Text = "Kalkulationstaffelgenerator";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.KalkStaffelGenerator_Closing);
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
