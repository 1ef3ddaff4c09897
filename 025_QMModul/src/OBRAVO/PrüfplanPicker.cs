/*
 * A picker control that holds at most one Prüfplan and shows its number and description in two
 * text boxes. Assigning through the Prüfplan property admits only plans with status Freigegeben;
 * any other plan shows a message box and clears the selection. A plan arrives from the search
 * dialog in Suchen, from the typed number in PickerValidating, or by ID through
 * LoadPlanIntoPicker. LoadPlanIntoPicker sets the field directly and skips the status check.
 * PrüflingPlanZuordnen writes the current plan's ID back to a record.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

using WaWi.Artikel.Artikelstamm;
using WindowsControlLibrary.Base;
using IPrüfplanPickerWaWiExt = WaWi.Artikel.Artikelstamm.IPrüfplanPickerWaWiExt;

namespace QMModul.OBRAVO
{
	/// <summary>
	/// Summary description for PrüfplanPicker.
	/// </summary>
	public class PrüfplanPicker : WindowsControlLibrary.Base.BasePicker , IPrüfplanPickerWaWiExt
	{
		private Prüfplan prüfplan;
		private System.ComponentModel.IContainer components;

		public PrüfplanPicker()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		#region Methoden

		/// <summary>
		/// A null plan clears both boxes, so the boxes always mirror the field after this call.
		/// </summary>
		public void UpdatePicker()
		{
			if (prüfplan != null)
			{
				tbNummer.Text = prüfplan.Nummer;
				tbBezeichnung.Text = prüfplan.Bezeichnung;
			}
			else
			{
				ClearPicker();
			}
		}

		public void ClearPicker ()
		{
			tbNummer.Text = "";
			tbBezeichnung.Text = "";
		}

		protected override bool Suchen()
		{
			using (PrüfplanFormular frmPrüfplan = new PrüfplanFormular(PlanFensterModus.Dialog))
			{
				if (frmPrüfplan.ShowDialog(this) == DialogResult.OK)
				{
					// The setter may reject the chosen plan and set the field to null, so the
					// field is tested again instead of trusting the dialog result.
					this.Prüfplan = frmPrüfplan.AktPrüfplan;
					if (prüfplan != null)
					{
						tbNummer.Text = prüfplan.Nummer;
						tbBezeichnung.Text = prüfplan.Bezeichnung;
						return true;
					}
				}
			}
			return false;
		}

		protected override void PickerValidating()
		{
			string nummer = tbNummer.Text ;
			try
			{
				// An unknown number sets the plan to null. The finally block refreshes the boxes
				// in every case, so a number that matches no released plan is cleared from the
				// box.
				this.Prüfplan = QMModul.OBRAVO.Prüfplan.Load(nummer);
			}
			catch (ZephirRecordNotFoundException)
			{
				prüfplan = null;
			}
			finally
			{
				UpdatePicker();
			}
		}
		#endregion

		#region Properties

		public QMModul.OBRAVO.Prüfplan Prüfplan
		{
			get
			{
				return prüfplan;
			}
			set
			{
				// A rejected plan replaces the previous selection with null rather than keeping
				// it.
				if (value != null)
				{
					if (value.Status == PrüfplanStatus.Freigegeben)
					{
						prüfplan = value;
					}
					else
					{
						MessageBox.Show(this, Sprachtools.Translate("Der gewählte Prüfplan ist nicht zur Verwendung freigegeben!"), Sprachtools.Translate("Achtung!"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						prüfplan = null;
					}
				}
				else
				{
					prüfplan = null;
				}
				UpdatePicker();
			}
		}
		#endregion

		#region IPrüfplanPickerWaWiExt Members

		public void PrüflingPlanZuordnen(WindowsControlLibrary.Misc.IPrüfling datensatz)
		{
			if (prüfplan != null)
			{
				// With no plan selected, the record's PrüfplanID is set to 0.
				datensatz.PrüfplanID = prüfplan.ID;
			}
			else
			{
				datensatz.PrüfplanID = 0;
			}
		}

		public void LoadPlanIntoPicker(int planID)
		{
			string nummer, bezeichnung;
			// Number and description come from a separate lookup by ID, so the boxes are filled
			// even when constructing the Prüfplan fails and the field stays null.
			QMModul.OBRAVO.Prüfplan.GetNrUndBezAusDB(planID, out nummer, out bezeichnung);
			try
			{
				prüfplan = new QMModul.OBRAVO.Prüfplan(planID);
			}
			catch (ZephirRecordNotFoundException)
			{
				prüfplan = null;
			}
			tbNummer.Text = nummer;
			tbBezeichnung.Text = bezeichnung;
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
			this.SuspendLayout();
			// 
			// PrüfplanPicker
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "PrüfplanPicker";
			((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
