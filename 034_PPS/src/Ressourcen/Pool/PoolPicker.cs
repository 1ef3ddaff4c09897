using System;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Strukturen;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary.Base;

namespace PPS.Ressourcen.Pool
{
	/// <summary>
	/// Zusammenfassung für PoolPicker.
	/// </summary>
	public class PoolPicker : BasePicker
	{
		private PoolBase aktPool;
		private string poolnummer = "";

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Initialisiert eine neue Instanz der PoolPicker-Klasse.
		/// </summary>
		public PoolPicker() : base(true) //Option für Suche übergeben
		{
			// Erforderlich für die Unterstützung des Windows Form-Designers
			InitializeComponent();
		}

        public bool getFocus
        {
            get
            {
                return this.tbNummer.Focused;
            }
        }

        public void setFocus()
        {
            this.tbNummer.Focus();
        }

		#region Eigenschaften
        
        private PoolTyp pt;

		/// <summary>
		/// Legt den Pooltyp fest oder gibt ihn zurück, der für die Suche im PoolPicker ausschlaggebend ist.
		/// </summary>
		public PoolTyp PoolTyp
		{
			get { ; return pt; }
			set { pt = value; }
		}

		/// <summary>
		/// Gibt die Nummer des aktuellen Pools zurück bzw. setzt sie.
		/// </summary>
		public string PoolNummer
		{
			get
			{
				return tbNummer.Text;
			}
			set
			{
				// Setting the number loads the pool and shows its description; an empty or null
				// value clears the selection instead.
				try
				{
					// Poolressource aus der DB holen.
					poolnummer = value;
					if (value != null && value != "")
					{
						aktPool = PoolManager.CreatePool(poolnummer);
						// When no pool matches, the description is cleared and an ApplicationException is thrown.
						if (aktPool != null)
						{
							// Bezeichnung anzeigen
							tbBezeichnung.Text = aktPool.Bezeichnung;
						}
						else
						{
							tbBezeichnung.Text = "";
							throw new ApplicationException();
						}
					}
					else
					{
						tbBezeichnung.Text = "";
						aktPool = null;
					}
				}
				catch (Exception e)
				{
					// The typed text is put back before rethrowing so the input is kept while the
					// Validating handler marks the error.
					tbNummer.Text = value;
					throw e;
				}
				// Raised on every successful set, even if the pool did not change or was not
				// found.
				OnAuswahlGeändert();
			}
		}

		/// <summary>
		/// Gibt den aktuellen Pool bzw. setzt ihn.
		/// </summary>
		public PoolBase Pool
		{
			get
			{
				return aktPool;
			}
			set
			{
				// Null is ignored, so this setter cannot clear the selection; use an empty
				// PoolNummer for that.
				if (value != null)
				{
					try
					{
						aktPool = value;
                        tbNummer.Text = aktPool.Nummer;
						tbBezeichnung.Text = aktPool.Bezeichnung;
						OnAuswahlGeändert();
					}
					catch (ZephirRecordNotFoundException e)
					{
						// A missing record is reported as a notification instead of being thrown
						// to the caller.
						WindowsControlLibrary.Misc.ZephirEvents.Notification(e);
					}
				}
			}
		}

		#endregion

		#region Überschriebene Methoden

		/// <summary>
		/// Re-reading the typed number refreshes pool and description; any exception is handled by
		/// the Validating handler.
		/// </summary>
		protected override void PickerValidating()
		{
			// Alle Exceptions von Picker Klasse behandelt!
			PoolNummer = tbNummer.Text;
			return;
		}

		protected override bool Suchen()
		{
			// The search form opens with the current text and the pool type as its filter.
			using (ResPoolFormular r = new ResPoolFormular(true, this.tbNummer.Text, this.PoolTyp))
			{
				if (r.ShowDialog(this.FindForm() ?? ZephirBaseForm4.MainWindow) == DialogResult.OK)
				{
					// The pool from the search also updates the number and description boxes.
					Pool = r.GewaehlterPool;
					return true;
				}
				return false;
			}
		}

		public override string Text
		{
			get
			{
				return this.tbNummer.Text;
			}
			set
			{
                // Kann von Nummer auch Text vorhanden sein, trotzdem soll PoolNummer aufgerufen
                // werden, dass die Bezeichnung aktualisiert wird.
                    PoolNummer = value;
			}
		}

		#endregion

		/// <summary>
		/// Die duch den PoolManager ausgelösten Exceptions behandeln.
		/// </summary>
		private void ArbeitsplatzPicker_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				PickerValidating();
			}
			catch (ApplicationException)
			{
                // An invalid number clears pool and description so no stale pool stays selected.
                aktPool = null;
				tbBezeichnung.Text = "";
				error.SetError(this, Sprachtools.Translate("Geben Sie eine gültige Teamnummer ein."));
				// Cancelling keeps the focus in the picker until a valid team number is entered.
				e.Cancel = true;
			}
			catch (FormatException)
			{
				error.SetError(this, Sprachtools.Translate("Geben Sie eine gültige Teamnummer ein."));
				e.Cancel = true;
			}
			catch (ArgumentNullException)
			{
				error.SetError(this, Sprachtools.Translate("Geben Sie eine gültige Teamnummer ein."));
				e.Cancel = true;
			}
		}

		#region von VS generierter Code

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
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
		/// Erforderliche Methode für die Windows.Forms-Klassenkompositions-Unterstützung - 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
			this.SuspendLayout();
			// 
			// btSuchen
			// 
			this.buSuchen.Size = new System.Drawing.Size(19, 22);
			// 
			// tbBezeichnung
			// 
			this.tbBezeichnung.Size = new System.Drawing.Size(121, 21);
			// 
			// PoolPicker
			// 
			this.Name = "PoolPicker";
			this.Size = new System.Drawing.Size(240, 22);
			this.Validating += new System.ComponentModel.CancelEventHandler(this.ArbeitsplatzPicker_Validating);
			((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
