/*
 * Combines a combobox of sales and purchase document types with a BelegPicker: choosing a type
 * hands it to the picker and unlocks it, while no selection keeps the picker protected.
 * DatensatzID passes through to the picker and then sets the combobox to the type of the loaded
 * document.
 */
using DatabaseLibrary;
using WaWi.Belege.Interfaces;
using WindowsControlLibrary.Base;
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace WaWi.Belege.BaseGUI
{
	public class BelegPickerMitAuswahl : WindowsControlLibrary.Base.ZephirUserControl,
			WindowsControlLibrary.Interfaces.IBasePicker
	{
        private System.ComponentModel.IContainer components;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobBelegtyp;
        private BelegPicker ucBelegPicker;

		public BelegPickerMitAuswahl()
		{
			InitializeComponent();

			cobBelegtyp.Items.AddRange(WindowsControlLibrary.Belege.BelegTypenEnum.GetVKBelege());
			cobBelegtyp.Items.AddRange(WindowsControlLibrary.Belege.BelegTypenEnum.GetEKBelege());

			// Called once by hand while nothing is selected, so the picker starts protected.
			cobBelegtyp_SelectedIndexChanged(this, new EventArgs());
		}

		public int DatensatzID
		{
			get { return ucBelegPicker.DatensatzID; }
			set 
			{
				ucBelegPicker.DatensatzID = value;
				// The picker took over the loaded document's type; selecting it here fires
				// SelectedIndexChanged, which writes the same type back and unprotects the picker.
				cobBelegtyp.SelectedItem = WindowsControlLibrary.Belege.BelegTypenEnum.GetByID((int)ucBelegPicker.BelegTyp);
			}
		}

		/// <summary>
		/// Returns the selected type's text, not a document description.
		/// </summary>
		public string Bezeichnung { get { return cobBelegtyp.Text; } }

		private void cobBelegtyp_SelectedIndexChanged(object sender, EventArgs e)
		{
			ucBelegPicker.Protected = cobBelegtyp.SelectedItem == null;
			if ( cobBelegtyp.SelectedItem != null )
				ucBelegPicker.BelegTyp = (cobBelegtyp.SelectedItem as WindowsControlLibrary.Belege.BelegTypenEnum).BelegTyp;
		}

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        private void InitializeComponent()
        {
            this.cobBelegtyp = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.ucBelegPicker = new WaWi.Belege.BaseGUI.BelegPicker();
            this.SuspendLayout();
            // 
            // cobBelegtyp
            // 
            this.cobBelegtyp.Dock = System.Windows.Forms.DockStyle.Left;
            this.cobBelegtyp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobBelegtyp.Location = new System.Drawing.Point(0, 0);
            this.cobBelegtyp.Name = "cobBelegtyp";
            this.cobBelegtyp.Size = new System.Drawing.Size(120, 23);
            this.cobBelegtyp.TabIndex = 1;
            this.cobBelegtyp.SelectedIndexChanged += new System.EventHandler(this.cobBelegtyp_SelectedIndexChanged);
            // 
            // ucBelegPicker
            // 
            this.ucBelegPicker.Beleg = null;
            this.ucBelegPicker.BelegTyp = WindowsControlLibrary.Belege.BelegTyp.None;
            this.ucBelegPicker.BezeichnungVisible = false;
            this.ucBelegPicker.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucBelegPicker.Location = new System.Drawing.Point(120, 0);
            this.ucBelegPicker.Name = "ucBelegPicker";
            this.ucBelegPicker.Size = new System.Drawing.Size(280, 22);
            this.ucBelegPicker.TabIndex = 2;
            // 
            // BelegPickerMitAuswahl
            // 
            this.Controls.Add(this.ucBelegPicker);
            this.Controls.Add(this.cobBelegtyp);
            this.Name = "BelegPickerMitAuswahl";
            this.Size = new System.Drawing.Size(400, 22);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion

    }
}
