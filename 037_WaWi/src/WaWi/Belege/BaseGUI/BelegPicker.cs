/*
 * A picker that selects a document by its number: a typed number is turned into a BelegID by a
 * query, loaded through BelegController and checked against the configured BelegTyp. The Text,
 * BelegNummer and DatensatzID setters all end in the Beleg setter, which writes the number into
 * tbNummer, stores the document and raises OnAuswahlGeändert. Suchen instead opens a purchase or
 * sales document list and adopts the chosen document. The constructor strips the base layout down
 * to the number box and search button.
 */
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WaWi.Belege.Base;
using WaWi.Belege.Interfaces;
using WaWi.Belege.Verkauf;
using WindowsControlLibrary.Globalization;
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Data.SqlClient;
using System.ComponentModel;
using WindowsControlLibrary;
using WindowsControlLibrary.Interfaces;
using WaWi.Belege.Einkauf;

namespace WaWi.Belege.BaseGUI
{
	// =============================================================================
	/// <summary>
	/// Zum Auswählen nach der Belegnummer. BelegNummer ist breiter als Bezeichnung.
	/// </summary>
	public class BelegPicker : BasePicker
	{
		private IBeleg beleg = null;
		private BelegTyp belegTyp;
		private bool isProtected;
		public LEFsuchmodus LefSuchmodus;			// nur in Kombination mit einem Kunden mit Debi.Lieferart==LEF anwendbar
		public bool BelegEditFormMDI = true;			// soll dieselbe Instanz eines FormularsBase-Objekts verwendet werden
		private string belegnummer= "";
		private System.ComponentModel.IContainer components;

		//------------------------------------------------------------------------
		public BelegPicker() : base(true)
		{
			this.InitializeComponent();
			base.SuspendLayout();
			// tbCode and tbBezeichnung are removed and not added back, so only tbNummer and
			// buSuchen remain visible.
			this.Controls.Remove(tbNummer);
			this.Controls.Remove(buSuchen);
			this.Controls.Remove(tbCode);
			this.Controls.Remove(tbBezeichnung);
			buSuchen.Dock = System.Windows.Forms.DockStyle.Right;
			tbNummer.Dock = System.Windows.Forms.DockStyle.Fill;
			// tbNummer is added before buSuchen so the right-docked button is laid out first and
			// the filling text box takes the remaining width.
			Controls.Add(tbNummer);
			this.Controls.Add(buSuchen);
			base.ResumeLayout(false);
			base.PerformLayout();
			this.tbBezeichnung.Visible = false;
		}

		//------------------------------------------------------------------------
		public WindowsControlLibrary.Belege.BelegTyp BelegTyp
		{
			[DebuggerStepThrough()]
			get { return belegTyp; }
			set { belegTyp = value; }
		}

		//------------------------------------------------------------------------
		/// <summary>
		/// wird vom Formular verwendet
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public string BelegNummer
		{
			get { return tbNummer.Text; }
			set
			{
				try
				{
					// Null or empty input clears the selection through the Beleg property, which
					// also empties the text box.
					if (value != null && value != "")
					{
						IBeleg Beleg = BelegController.BelegLaden( BelegIdErmitteln( value ) );
						// Unlike the Beleg setter, this check also applies when BelegTyp is None.
						if ( Beleg.BelegTyp != BelegTyp )
							throw new InvalidOperationException(Sprachtools.Translate("Falscher Belegtyp. Zulässig ist:{0}", BelegTypenEnum.GetByID((int)BelegTyp).Bezeichnung));

						// this. is needed because the local variable Beleg hides the property
						// here.
						this.Beleg = Beleg;
					}
					else
						Beleg = null;

					belegnummer = value;
				}
				catch (Exception ex)
				{
					// On any failure the field is cleared without the Beleg setter, the typed text
					// is kept in the box, listeners are notified and the exception is passed on.
					beleg = null;
					tbNummer.Text = value;
					OnAuswahlGeändert();
					throw ex;
				}
			}
		}

		//------------------------------------------------------------------------
		/// <summary>
		/// ermittelt die BelegID zur eingegebenen Belegnummer
		/// </summary>
		private int BelegIdErmitteln(string nummer)
		{
			int belegNr;
			// Input that is not a whole number becomes 0, so the query looks for BelegNummer 0; "
			// 1234 " is trimmed and parsed to 1234.
			if ( ! int.TryParse( nummer.Trim(), out belegNr ) )
				belegNr = 0;

			object result = User.Current.Datenbankverbindung.getScalar( "SELECT BelegID FROM einkaufbeleg WHERE BelegNummer=" + belegNr + " AND BelegTyp=" + (int)BelegTyp, new Parameter[0] );
			// No matching row gives 0.
			if ( result != null )
				return Convert.ToInt32( result );
			else
				return 0;
		}

		//------------------------------------------------------------------------
		public IBeleg Beleg
		{
			[DebuggerStepThrough()]
			get { return beleg; }
			set
			{
				if (value == null)
					tbNummer.Text = "";
				else
				{
					// A picker whose BelegTyp is None accepts documents of any type.
					if (BelegTyp != BelegTyp.None && value.BelegTyp != BelegTyp)
						throw new InvalidOperationException(Sprachtools.Translate("Falscher Belegtyp. Zulässig ist: {0}", BelegTypenEnum.GetByID((int)BelegTyp).Bezeichnung));

					tbNummer.Text = value.BelegNummer.ToString();
				}
				beleg = value;
				OnAuswahlGeändert();
			}
		}

		//------------------------------------------------------------------------
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public override int DatensatzID
		{
			get { return DatensatzToolkit.GetNullSafeID(Beleg); }
			set
			{
				if (value == 0)
					Beleg = null;
				else
				{
					IBeleg beleg = BelegController.BelegLaden(value);
					// Taking over the loaded document's type first lets the type check in the
					// Beleg setter pass, so assigning an ID also switches the picker's type; 0
					// clears the selection.
					belegTyp = beleg.BelegTyp;
					Beleg = beleg;
				}
			}
		}

		//------------------------------------------------------------------------
		[DefaultValue(false)]
		public override bool Protected
		{
			[DebuggerStepThrough()]
			get { return isProtected; }

			set
			{
				// Protecting locks the text box, disables searching and removes the control from
				// the tab order.
				isProtected = value;
				tbNummer.Protected = isProtected;
				buSuchen.Enabled = !isProtected;
				this.TabStop = !isProtected;
			}
		}

		//------------------------------------------------------------------------
		protected override void PickerValidating()
		{
			try
			{
				// Routes the typed text through BelegNummer so the number is loaded and checked;
				// an InvalidOperationException from a wrong type is not an ApplicationException
				// and passes by this catch, but the setter has already cleared beleg.
				BelegNummer = tbNummer.Text;
			}
			catch (ApplicationException)
			{
				beleg = null;
				throw;
			}
		}

		//------------------------------------------------------------------------
		public bool RechnungSuchen()
		{
			// Public access to the protected search.
			return Suchen();
		}

		//------------------------------------------------------------------------
		protected override bool Suchen()
		{
			// Purchase document types use the purchase list; every other type falls through to the
			// sales list.
			if (WindowsControlLibrary.Belege.BelegTypen.IsEinkaufbeleg(belegTyp))
			{
				// The list opens prefilled with the current text and type; only OK adopts its
				// Beleg, through the setter with its type check.
				using (EinkaufsBelegeFormular formular = new EinkaufsBelegeFormular(true, tbNummer.Text, belegTyp))
				{
					formular.BelegEditFormMDI = this.BelegEditFormMDI;
					if (formular.ShowDialog(this) == DialogResult.OK)
					{
						Beleg = formular.Beleg;
						return true;
					}
					else
						return false;
				}
			}
			// = BelegTypen.IsVerkaufBeleg(belegTyp)
			if (LefSuchmodus == LEFsuchmodus.keinLEF)
			{
				using (VerkaufsBelegeFormular formular2 = new VerkaufsBelegeFormular(true, tbNummer.Text, belegTyp, 1))
				{
					formular2.BelegEditFormMDI = this.BelegEditFormMDI;
					if (formular2.ShowDialog(this) == DialogResult.OK)
					{
						Beleg = formular2.Beleg;
						return true;
					}
					else
						return false;
				}
			}
			else
			{
				using (VerkaufsBelegeFormular formular2 = new VerkaufsBelegeFormular(true, tbNummer.Text, belegTyp, LefSuchmodus == LEFsuchmodus.IstLEF))
				{
					formular2.BelegEditFormMDI = this.BelegEditFormMDI;
					if (formular2.ShowDialog(this) == DialogResult.OK)
					{
						Beleg = formular2.Beleg;
						return true;
					}
					else
						return false;
				}
			}
		}

		//------------------------------------------------------------------------
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public override string Text
		{
			get { return tbNummer.Text; }
			// Setting Text loads the document and can throw like BelegNummer.
			set { BelegNummer = value; }
		}

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if(components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only repositions controls inherited from BasePicker; the constructor then docks them
        /// afresh.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
            base.SuspendLayout();
            // 
            // tbNummer
            // 
            this.tbNummer.Dock = System.Windows.Forms.DockStyle.None;
            this.tbNummer.Location = new System.Drawing.Point(3, 3);
            this.tbNummer.Size = new System.Drawing.Size(153, 21);
            // 
            // buSuchen
            // 
            this.buSuchen.Dock = System.Windows.Forms.DockStyle.None;
            this.buSuchen.Location = new System.Drawing.Point(159, 0);
            this.toolTip.SetToolTip(this.buSuchen, "Suchen - F3");
            // 
            // tbBezeichnung
            // 
            this.tbBezeichnung.Location = new System.Drawing.Point(50, 0);
            this.tbBezeichnung.Size = new System.Drawing.Size(182, 21);
            // 
            // BelegPicker
            // 
            this.BezeichnungVisible = false;
            this.Name = "BelegPicker";
            this.Size = new System.Drawing.Size(176, 21);
            ((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();

        }
	}
}
