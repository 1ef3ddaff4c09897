using System;
using System.ComponentModel;
using System.Windows.Forms;

using DatabaseLibrary.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WaWi.Artikel.Serials;

namespace PPS.Planung.Technologien
{
	/// <summary>
	/// Control zur Auswahl einer Technologie
	/// </summary>
	public class TechnologiePicker : BasePicker, ITechnologiePicker
	{
		/// <summary>
		/// This is passed to the search form as it is, and it has no effect on typed numbers or IDs
		/// that are set directly.
		/// </summary>
		public bool NurZertifizierteAnzeigen;

		/// <summary>
		/// Aktuelle Technologie
		/// </summary>
		Technologie aktTechnologie;

		/// <summary>
		/// Aktuelle Technologie
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Technologie Technologie
		{
			get { return aktTechnologie; }
			set {
                if (value != null)
                {
                    tbNummer.Text = value.TechnologieNummer;
                    tbBezeichnung.Text = value.Bezeichnung;
                }
                else
                {
                    tbNummer.Text = "";
                    tbBezeichnung.Text = "";
                }
				aktTechnologie = value;
				
				// Fires on every assignment, including null and a repeat of the same value.
				OnAuswahlGeändert();
			}
		}
		/// <summary>
		/// ID der aktuell gewählten Technologie
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int TechnologieID
		{
			get {
				if (aktTechnologie == null) return 0;
				return aktTechnologie.ID;
			}
			set
			{
				// Any error while loading, for example an unknown ID, clears the selection and is
				// not passed on.
				try
				{
					if (value != 0)
					{
						Technologie = new Technologie(value);
					}
					else
					{
						Technologie = null;
					}
				}
				catch
				{
					Technologie = null;
				}
			}
		}
		/// <summary>
		/// Nummer der aktuell gewählten Technologie
		/// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string TechnologieNummer
		{
			get {
				if (aktTechnologie == null) return "";
				return Technologie.TechnologieNummer;
			}
			set
			{
				if (value != null && value != "") {
					try {
						Technologie = new Technologie(value);
                        // A routing without a base article counts as not found and clears the
                        // selection.
                        if (Technologie.BasisArtikel == null)
                            Technologie = null;
					}
					catch (Exception) {
						Technologie = null;
					}
				}
				else {
					Technologie = null;
				}
			}
		}

		/// <summary>
		/// Standardkonstruktor
		/// </summary>
		public TechnologiePicker() : base(true)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			//TextBoxen etwas kleiner machen
			this.SetTextboxNummerSize(96);
		}
		/// <summary>
		/// Implementierung der abstrakten Methode
		/// </summary>
		protected override bool Suchen()
		{
            string nummertext = "";
            if ((tbNummer != null))
            {
                nummertext = tbNummer.Text;
            }
            using (TechnologieFormular technologieForm = new TechnologieFormular(true,nummertext,NurZertifizierteAnzeigen))
			{
				// If the picker is not on a form yet, the main window is used as the owner.
				if (technologieForm.ShowDialog(FindForm() ?? ZephirBaseForm4.MainWindow) == DialogResult.OK)
				{
					this.Technologie = technologieForm.GewaehlteTechnologie;
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Implementierung der abstrakten Methode
		/// </summary>
		protected override void PickerValidating()
		{
            // Leaving the control re-resolves the typed number, so an unknown number silently
            // clears the selection.
            TechnologieNummer = tbNummer.Text;
		}

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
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

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
            this.SuspendLayout();
            // 
            // TechnologiePicker
            // 
            this.Name = "TechnologiePicker";
            ((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
	}
}
