/*
 * Lets the user pick a saved report by opening the report generator dialog, and shows the chosen
 * report's description in a read-only text box. The Bericht setter keeps the report, its ID and
 * the text box in step and raises the selection-changed notification. On validation the report is
 * reloaded from the stored ID.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using CallaTia;

using WaWi.Berichtsgenerator;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Berichtsgenerator;
using WindowsControlLibrary.BaseControls;
using static WindowsControlLibrary.Globalization.Sprachtools;


namespace WaWi.Aktionen
{
	public class BerichtePicker : BasePicker
	{
        private BenutzerReport suchevoreinstellung;
        /// <summary>
        /// ID of the selected report, 0 when none. PickerValidating rebuilds the report from it.
        /// </summary>
        private int id;
        private System.ComponentModel.IContainer components;

        public BenutzerReport Bericht
        {
            get { return suchevoreinstellung; }
            // Every assignment, including null or the same report, raises OnAuswahlGeändert after
            // the fields are updated.
            set
            {
                if (value != null)
                {
                    id = value.ID;
                    tbNummer.Text = value.Bezeichnung;
                }
                else
                {
                    id = 0;
                    tbNummer.Text = string.Empty;
                    tbBezeichnung.Text = string.Empty;
                }
                suchevoreinstellung = value;
                OnAuswahlGeändert();
            }
        }

        private WindowsControlLibrary.Berichtsgenerator.Modul modul;

        public WindowsControlLibrary.Berichtsgenerator.Modul Modul
		{
			get{ return modul; }
			set{ modul=value; }
		}
       
        public ZephirTextBox BerichtePickerTextfeld
        {
            get{ return tbNummer; }
        }
	
		public BerichtePicker() : base(true)
		{
			InitializeComponent ();
		}

        /// <summary>
        /// Without a Modul no dialog opens and the search reports failure. The dialog is disposed
        /// when it closes, and only an OK result stores its report through Bericht and returns
        /// true.
        /// </summary>
        protected override Boolean Suchen()
        {
            if (modul == null)
                return false;

            using (var searchForm = new WaWi.Berichtsgenerator.BerichtsgeneratorForm(Modul, true, LizenzTyp.Aktionen, "1E", "Aktionen"))
            {
                if (searchForm.ShowDialog(this) == DialogResult.OK)
                {
                    Bericht = searchForm.BenutzerReport;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Assigns the field directly, so neither the text box nor the change notification is
        /// touched. An ApplicationException while loading the report by ID leaves no report
        /// selected.
        /// </summary>
        protected override void PickerValidating()
        {
            try
            {
                if (id == 0)
                    suchevoreinstellung = null;
                else
                    suchevoreinstellung = new Berichtsgenerator.BenutzerReport(id);
            }
            catch (ApplicationException)
            {
                suchevoreinstellung = null;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
		#region Komponenten-Designer-generierter Code
		private void InitializeComponent ()
		{
			((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
			this.SuspendLayout();
			// 
			// tbNummer
			// 
			this.tbNummer.BackColor = System.Drawing.Color.Beige;
			this.tbNummer.Protected = true;
			this.tbNummer.ReadOnly = true;
			this.tbNummer.Size = new System.Drawing.Size(229, 21);
			this.tbNummer.TabStop = false;
			// 
			// buSuchen
			// 
			// at the base picker's width (248): the button keeps to the right edge once the description is hidden
			this.buSuchen.Location = new System.Drawing.Point(229, 0);
			this.buSuchen.Size = new System.Drawing.Size(19, 21);
			this.toolTip.SetToolTip(this.buSuchen, "Suchen - F3");
			// 
			// tbBezeichnung
			// 
			this.tbBezeichnung.Location = new System.Drawing.Point(368, 0);
			this.tbBezeichnung.Size = new System.Drawing.Size(0, 21);
			// The description box is hidden and given zero width. The report's description shows
			// in tbNummer instead.
			this.BezeichnungVisible = false;
            // 
            // BerichtePicker
            // 
            this.Name = "BerichtePicker";
			this.Size = new System.Drawing.Size(318, 21);
			((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
