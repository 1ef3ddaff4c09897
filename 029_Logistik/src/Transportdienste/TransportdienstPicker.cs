/*
 * Picker control for choosing a carrier and one of its transport methods. The selected
 * Transportart is the only stored state: the Transportdienst property derives from it, and its
 * setter only writes the carrier's match code and description into the text boxes. SetCombo
 * refills an attached ZephirComboBox with the current carrier's methods on each Transportart
 * change, and a selection in that combo updates the chosen method. A method is picked either
 * through the search dialog in Suchen or by typing a carrier match code, which PickerValidating
 * resolves.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using DatabaseLibrary.Base;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CallaTia;
using DatabaseLibrary;
using WindowsControlLibrary;
using Transportdienste;
namespace Logistik.Transportdienste
{
	public class TransportdienstPicker :BasePicker
	{
        #region Fields

		private System.ComponentModel.IContainer components;
        /// <summary>
        /// Set while SetCombo rebuilds the combo, so index changes caused by the refill are not
        /// taken as a user's choice.
        /// </summary>
        bool isLoading;

        private Transportart transportart;
        private ZephirComboBox combo;

        #endregion

        #region Dispose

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
        #endregion

        #region Designer-Fragmentaufruf

		///  <summary>
		///  Erforderliche Methode für die Designerunterstützung. 
		///  Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		///  </summary>
		private void InitializeComponent()
		{
            ((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
            this.SuspendLayout();
            // 
            // buSuchen
            // 
            this.buSuchen.Size = new System.Drawing.Size(19, 20);
            // 
            // tbBezeichnung
            // 
            this.tbBezeichnung.Size = new System.Drawing.Size(107, 21);
            // 
            // TransportdienstPicker
            // 
            this.Name = "TransportdienstPicker";
            this.Size = new System.Drawing.Size(224, 20);
            ((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
		}
		#endregion

		#region Konstruktoren

		public TransportdienstPicker() :base(true)
		{
			InitializeComponent();
		}
		#endregion

        #region Combobox

        private void SetCombo() {
            if (combo == null) return;
            isLoading = true;
            combo.Items.Clear();            
            // Without a method and its carrier, the combo is emptied and locked. Otherwise it is
            // unlocked unless the picker itself is protected.
            if (Transportart != null && Transportart.Transportdienst != null) {
                if (!Protected) combo.Protected = false;
                foreach (Transportart art in Transportart.Transportdienst.Transportarten) {
                    combo.Items.Add(art);
                }
                combo.Text = Transportart.Bezeichnung;
            } else {
                combo.Protected = true;
            }
            isLoading = false;
        }
        #endregion        
        #region Eigenschaften

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Transportart Transportart {
            get { return transportart; }
            set {
                // The field is set before SetCombo reads it, the text boxes follow, and listeners
                // are notified last, so a handler sees the combo already filled.
                transportart = value;
                SetCombo();

                if (value == null) {
                    Transportdienst = null;
                } else {
                    Transportdienst = value.Transportdienst;
                }

                OnAuswahlGeändert();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Transportdienst Transportdienst {
            get {
                // The carrier is always taken from the method, so there is no carrier without a
                // method.
                if (transportart == null) return null;
                return Transportart.Transportdienst;
            }
            set {
                if (value != null) {
                    tbNummer.Text = value.MatchCode;
                    tbBezeichnung.Text = value.Bezeichnung;
                } else {
                    tbNummer.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("");
                    tbBezeichnung.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("");
                }
            }
        }

        public ZephirComboBox ComboBox {
            get { return combo; }
            set {
                combo = value;
                if (combo != null) {
                    combo.SelectedIndexChanged += new EventHandler(combo_SelectedIndexChanged);
                }
            }
        }

      
        #endregion

        #region Methoden

        private void combo_SelectedIndexChanged(object sender, EventArgs e) {
            if (isLoading) return;
            // Writes the field directly, so a choice in the combo neither rebuilds the combo nor
            // raises AuswahlGeändert, and the form sees the new method only when it reads
            // Transportart.
            transportart = (Transportart)combo.SelectedItem;
        }
   
        protected override bool Suchen() {
            // Opens the search dialog preset with the typed match code and the combo's current
            // text, and only OK changes the selection.
            TransportdienstFormular td = new TransportdienstFormular(User, true, tbNummer.Text, 
                combo == null ? null : combo.Text);
            if (td.ShowDialog() == DialogResult.OK) {
                Transportart = td.GewählteTransportart;
                if (combo != null && td.GewählterTransportdienst != null) {
                    combo.Text = transportart.Bezeichnung;
                } else if (combo != null) {
                    combo.Text = "";
                }
                return true;
            }
            return false;
        }

        protected override void PickerValidating() {
            // An empty match code clears the selection. Otherwise the carrier is loaded by match
            // code, and an unknown code or a carrier without methods also clears it. For example,
            // a code whose carrier lists Standard then Express ends with Standard selected.
            if (tbNummer.Text == "") {
                Transportart = null;
                return;
            }
            Transportdienst td = Transportdienste.Transportdienst.LadenFromMatchcode(User, tbNummer.Text);
            if (td == null || td.Transportarten.Count == 0) {
                Transportart = null;
                return;
            } else {
                // Takes the carrier's first method.
                Transportart = td.Transportarten[0];
            }

        }
        #endregion
    }
}
