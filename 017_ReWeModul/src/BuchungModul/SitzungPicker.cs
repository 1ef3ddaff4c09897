/*
 * Picker control for choosing a Sitzung, with a period picker placed beside the inherited code
 * box, description box and search button. A session arrives through the search dialog (button or
 * F3), through a typed number that PickerValidating resolves with Sitzung.SitzungLaden, or through
 * SitzungID. Every path goes through the Sitzung property, which fills the display and raises the
 * selection-changed notification. The User property must be set first, because loading and the
 * dialog both use it.
 */
using WindowsControlLibrary.Base;
using System.Drawing;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Windows.Forms;
using FiBuModul;
using WindowsControlLibrary;
using DatabaseLibrary;

namespace BuchungModul
{
	public class SitzungPicker : BasePicker
	{
		private Sitzung sitzung;
		private Benutzerverwaltung.User user;
		private bool isProtected;

        private WindowsControlLibrary.BaseControls.ZephirLabel label1;
        private FiBuModul.BuchPeriodePicker ucBuchPeriode;
        private System.ComponentModel.IContainer components;

		public SitzungPicker() : base(false)
		{
			// Erforderlich für die Windows Form-Designerunterstützung
			InitializeComponent();
		}

		/// <summary>
		/// Setting a session fills code, description and period from it; null clears them and sets
		/// period ID -1. Either way OnAuswahlGeändert fires, even when the same value is set again.
		/// </summary>
		public Sitzung Sitzung
		{
            get
            {
                return sitzung;
            }
            set
            {
                sitzung = value;
                if (value != null)
                {
                    tbCode.Text = value.Nummer.Nummer;
                    tbBezeichnung.Text = sitzung.Bezeichnung;
                    ucBuchPeriode.BuchPeriode = sitzung.AktPeriode;
                }
                else
                {
                    tbCode.Text = "";
                    tbBezeichnung.Text = "";
                    ucBuchPeriode.PeriodeID = -1;
                }

                base.OnAuswahlGeändert();
            }
		}

		/// <summary>
		/// Only the code box and the search button follow the value; description and period stay
		/// read-only in every state.
		/// </summary>
		public override bool Protected
		{
			get { return isProtected; }
			set
			{
				isProtected = value;
				tbCode.Protected = isProtected;
				buSuchen.Enabled = (! isProtected);
				tbBezeichnung.Protected = true;
                ucBuchPeriode.Protected = true;
			}
		}

		/// <summary>
		/// Both 0 and -1 clear the selection. Any other value loads that session, which throws if
		/// no row exists.
		/// </summary>
		public int SitzungID
		{
			get 
			{ 
				if(sitzung != null) return sitzung.SitzungID;
				return -1;
			}
			set 
			{
				if (value != -1 && value != 0)
				{
					Sitzung = new Sitzung(user,value);
				}
				else
				{
					Sitzung = null;
				}
			}
		}


		public override Benutzerverwaltung.User User
		{
			set
			{
				user = value;
                ucBuchPeriode.User = value;
			}
		}

		public void setFocus()
		{
			tbCode.Focus();
		}

        /// <summary>
        /// Returns false when the picker is protected or the dialog ends without OK; only an OK
        /// result replaces the selection.
        /// </summary>
        protected override bool Suchen()
        {
            if (Protected)
                return false;

            using (SitzungFormular sitzungFormular = new SitzungFormular(user, true))
            {
                if (sitzungFormular.ShowDialog() == DialogResult.OK)
                {
                    Sitzung = sitzungFormular.GewählteSitzung;
                    return true;
                }
            }

            return false;
        }

        public bool SitzungSuchen()
        {
            return Suchen();
        }

		/// <summary>
		/// F3 is consumed even when the search is refused or cancelled.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			switch(keyData)
			{
				case Keys.F3:
					Suchen();
					return true;
			}
			return base.ProcessCmdKey (ref msg, keyData);
		}

		/// <summary>
		/// An empty code clears the selection. Otherwise the number in tbCode.Value is looked up
		/// among the active sessions this user may see.
		/// </summary>
		protected override void PickerValidating()
		{
			if(tbCode.Text != "")
			{
                Sitzung = Sitzung.SitzungLaden(user, tbCode.Value);
			}
			else
			{
				Sitzung = null;
			}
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

		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
        {
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucBuchPeriode = new FiBuModul.BuchPeriodePicker();
            ((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
            this.SuspendLayout();
            // 
            // toolTip
            // 
            this.toolTip.SetToolTip(this.buSuchen, "Suchen - F3");
            // 
            // tbBezeichnung
            // 
            this.tbBezeichnung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbBezeichnung.Dock = System.Windows.Forms.DockStyle.None;
            this.tbBezeichnung.Location = new System.Drawing.Point(66, 0);
            this.tbBezeichnung.Size = new System.Drawing.Size(109, 21);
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
		#endregion
	}
}
