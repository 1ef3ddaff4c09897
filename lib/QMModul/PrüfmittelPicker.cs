using System.Windows.Forms;

using DatabaseLibrary.Base;
using QMModul.OBRAVO;

namespace QMModul
{
	/// <summary>
	/// Picker eines Prüfmittels (gebaut wie der PrüfplanPicker): die Nummer wird beim Verlassen
	/// gesucht, "Suchen" öffnet das PrüfmittelFormular als Auswahldialog.
	/// </summary>
	public class PrüfmittelPicker : WindowsControlLibrary.Base.BasePicker
	{
		private Prüfmittel prüfmittel;
		private System.ComponentModel.IContainer components;

		public PrüfmittelPicker()
		{
			InitializeComponent();
		}

		#region Methoden

		public void UpdatePicker()
		{
			if (prüfmittel != null)
			{
				tbNummer.Text = prüfmittel.Nummer;
				tbBezeichnung.Text = prüfmittel.Bezeichnung;
			}
			else
			{
				ClearPicker();
			}
		}

		public void ClearPicker()
		{
			tbNummer.Text = "";
			tbBezeichnung.Text = "";
		}

		protected override bool Suchen()
		{
			using (PrüfmittelFormular frm = new PrüfmittelFormular(true))
			{
				if (frm.ShowDialog(this) == DialogResult.OK && frm.AktPrüfmittel != null)
				{
					this.Prüfmittel = frm.AktPrüfmittel;
					return true;
				}
			}
			return false;
		}

		protected override void PickerValidating()
		{
			try
			{
				prüfmittel = tbNummer.Text.Length > 0 ? QMModul.OBRAVO.Prüfmittel.Load(tbNummer.Text) : null;
			}
			catch (ZephirRecordNotFoundException)
			{
				prüfmittel = null;
			}
			finally
			{
				UpdatePicker();
			}
		}
		#endregion

		#region Properties

		public QMModul.OBRAVO.Prüfmittel Prüfmittel
		{
			get { return prüfmittel; }
			set
			{
				prüfmittel = value;
				UpdatePicker();
			}
		}
		#endregion

		#region Component Designer generated code
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
			this.SuspendLayout();
			// 
			// PrüfmittelPicker
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "PrüfmittelPicker";
			((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
