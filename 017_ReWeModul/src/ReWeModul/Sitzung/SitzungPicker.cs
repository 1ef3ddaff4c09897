/*
 * A WinForms picker control for choosing a session by typing its code, pressing F3 or using the
 * search button; it shows the session's number, description and current booking period. Every
 * source of a selection (the search dialog, the validated code box, SitzungID, or direct
 * assignment) goes through the Sitzung setter, which fills the boxes and the period picker and
 * then raises the selection-changed notification. The User setter has to run before any search or
 * load, because both use the stored user.
 */
#define TRACE
using System;
using System.Drawing;
using System.Windows.Forms;

using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

using FormularModul;
//######################## SitzungPicker.cs ############################

namespace ReWeModul.Sitzung
{
	public class SitzungPicker : BasePicker
	{
		private User user;
		private Sitzung sitzung;
		private bool bp_protected;
		/// <summary>
		/// Set only by Protected; while it is true, BP_Protected cannot unlock the period picker.
		/// </summary>
		private bool isProtected;
		private ZephirLabel label1;
		private FiBuModul.Buchungsperiode.BuchPeriodePicker ucBuchPeriode;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SitzungPicker() : base(false)
		{
			InitializeComponent();

			User us = User.Current;
		}

		/// <summary>
		/// Gets or sets the Sitzung.
		/// </summary>
		/// <Value>The current Sitzung.</Value>
		/// <returns>The current Sitzung.</returns>
		public Sitzung Sitzung
		{
			get
			{
				return sitzung;
			}
			set
			{
				sitzung = value;
				if(value != null)
				{
					tbCode.Text = value.Nummer.Nummer;
					tbBezeichnung.Text = value.Bezeichnung;
					// The period picker follows the session's current period.
					ucBuchPeriode.BuchPeriode = sitzung.AktPeriode;
				}
				else
				{
					tbCode.Text = "";
					tbBezeichnung.Text = "";
					// -1 is the same "no selection" value that SitzungID returns.
					ucBuchPeriode.PeriodeID = -1;
				}
				// Raised on every assignment, including null and re-assigning the same session.
				this.OnAuswahlGeändert();
			}
		}

		public override User User
		{
			set
			{
				user = value;
				ucBuchPeriode.User = value;
			}
		}

		/// <summary>
		/// Returns whether BuchPeriodePicker is protected
		/// </summary>
		public bool BP_Protected
		{
			get
			{
				// True if the whole picker is protected or the period picker is locked on its own.
				return isProtected || ucBuchPeriode.Protected;
			}
      set
      {
        if(value == true)
        {
          bp_protected = true;
          ucBuchPeriode.Protected = true;
        }
        else
        {
          // A request to unlock is ignored while the whole picker is protected.
          if(isProtected == false)
          {
            bp_protected = false;
            ucBuchPeriode.Protected = false;
          }
        }

      }
    }

    public override bool Protected
		{
			get
			{
				return isProtected;
			}
			set
			{
				isProtected = value;
        tbCode.Protected = isProtected;
        buSuchen.Enabled = !isProtected;
        // Both lines lock regardless of value, so Protected = false leaves the period picker
        // locked until BP_Protected = false unlocks it.
        tbBezeichnung.Protected = true;
        ucBuchPeriode.Protected = true;
			}
		}

		/// <summary>
		/// Gets or sets the SitzungID.
		/// </summary>
		/// <Value>The current SitzungID.</Value>
		/// <returns>The current SitzungID.</returns>
		public int SitzungID
		{
			get
			{
				if (sitzung != null)
					return sitzung.SitzungID;
				return -1;
			}
			set
			{
				// Both 0 and -1 are treated as "no session".
				if (value ==-1 || value == 0)
				{
					Sitzung = null;
					return;
				}
				Sitzung = new Sitzung(user,value);
			}
		}

		public void setFocus()
		{
			tbCode.Focus();
		}

		public bool SitzungSuchen()
		{
			return Suchen();
		}

		/// <summary>
		/// Fenster zur Sitzungssuche wird geöffnet und die Sitzung geladen.
		/// </summary>
		/// <returns>true falls eine Sitzung aufgerufen wurde.</returns>
		protected override bool Suchen()
		{
			// A protected picker returns false without opening the dialog.
			if(this.Protected)
				return false;

			using (SitzungFormular dlg = new SitzungFormular(user, true))
			{

                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    Sitzung = dlg.GewählteSitzung;
                    // Warnung bei anderen Benutzern
                    if (Sitzung != null && !user.DefaultAdminUser && Sitzung.AnfangBearbeiterID != user.ID)
                    {
                        MessageBox.Show(this, Sprachtools.Translate("Es wird gebucht in Sitzung {0} vom Bearbeiter {1}.", Sitzung.Bezeichnung, Sitzung.AnfangUser.VollName), Sprachtools.Translate("Buchen in anderen Sitzungen"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    // Returns true after OK even if the dialog chose no session.
                    return true;
                }
            }
            return false;
		}

        /// <summary>
        /// Lädt die Sitzung zum eingegebenen Code.
        /// </summary>
        protected override void PickerValidating()
        {
            // An empty code clears the selection; otherwise the session is loaded by its code.
            if (tbCode.Text != "")
                Sitzung = Sitzung.SitzungLaden(user, tbCode.Value);
            else
                Sitzung = null;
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
        private void InitializeComponent()
        {
      this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.ucBuchPeriode = new FiBuModul.Buchungsperiode.BuchPeriodePicker();
      ((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
      this.SuspendLayout();
      // 
      // buSuchen
      // 
      this.toolTip.SetToolTip(this.buSuchen, "Suchen - F3");
      // 
      // tbBezeichnung
      // 
      this.tbBezeichnung.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
      this.tbBezeichnung.Dock = System.Windows.Forms.DockStyle.None;
      this.tbBezeichnung.Location = new System.Drawing.Point(68, 0);
      this.tbBezeichnung.Size = new System.Drawing.Size(107, 21);
      // 
      // label1
      // 
      this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.label1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
      this.label1.Location = new System.Drawing.Point(181, 0);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(50, 21);
      this.label1.TabIndex = 5;
      this.label1.Text = "Periode";
      this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // ucBuchPeriode
      // 
      this.ucBuchPeriode.BuchPeriode = null;
      this.ucBuchPeriode.Dock = System.Windows.Forms.DockStyle.Right;
      this.ucBuchPeriode.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
      this.ucBuchPeriode.Location = new System.Drawing.Point(233, 0);
      this.ucBuchPeriode.Name = "ucBuchPeriode";
      this.ucBuchPeriode.PeriodeID = 0;
      this.ucBuchPeriode.Protected = false;
      this.ucBuchPeriode.Size = new System.Drawing.Size(233, 21);
      this.ucBuchPeriode.TabIndex = 3;
      this.ucBuchPeriode.TabStop = false;
      // 
      // SitzungPicker
      // 
      this.Controls.Add(this.ucBuchPeriode);
      this.Controls.Add(this.label1);
      this.Name = "SitzungPicker";
      this.Size = new System.Drawing.Size(466, 21);
      this.Controls.SetChildIndex(this.label1, 0);
      this.Controls.SetChildIndex(this.ucBuchPeriode, 0);
      this.Controls.SetChildIndex(this.tbCode, 0);
      this.Controls.SetChildIndex(this.buSuchen, 0);
      this.Controls.SetChildIndex(this.tbBezeichnung, 0);
      ((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
        }

        /// <summary>
        /// Die Action Keys.F3 
        /// </summary>
        /// <param name="msg">Message Object</param>
        /// <param name="keyData">Keys F3</param>
        /// <returns></returns>
		protected override bool ProcessCmdKey(ref Message msg,Keys keyData)
		{
			// F3 is caught before the child controls see it and is always consumed, even when the
			// picker is protected and the search does nothing.
			if (keyData == Keys.F3)
			{
				this.Suchen();
				return true;
			}
			return base.ProcessCmdKey (ref msg, keyData);
		}
	}//Ende SitzungPicker
}//End of namespace ReWeModul.Sitzung
