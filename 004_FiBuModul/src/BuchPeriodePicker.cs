/*
 * A WinForms user control for picking a booking period, made of month and year integer boxes, a
 * description box and a search button. Assigning BuchPeriode fills the boxes and raises
 * AuswahlGeändert. When the user types in a focused month or year box, the control is marked
 * modified, and OnValidating then builds a BuchungPeriode from month and year, clears it if either
 * box is empty, or cancels and shows an error if construction throws. The search button and the
 * Locate key open BuchPeriodeSuchDialog and take its selection. Protected locks the inputs and
 * skips validation.
 */
namespace FiBuModul
{
	using System;
	using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using WindowsControlLibrary;
using FiBuModul.Base;
	using WindowsControlLibrary.Benutzerverwaltung;

	public class BuchPeriodePicker : System.Windows.Forms.UserControl, IProtectableControl, IValidatableControl, IContentchangeableControl
	{

		#region Windows Forms Controls
		private WindowsControlLibrary.FenvitoTextBox tbPeriodeArt;
		protected WindowsControlLibrary.FenvitoButton buSuchen;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbBuchMonat;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbBuchJahr;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		#endregion


		#region Constructors and Deconstructors
		public BuchPeriodePicker()
		{
			InitializeComponent();
			tbBuchJahr.ErrorProviderHost = this;
		}

		public BuchPeriodePicker(User user)
		{
			InitializeComponent();
			this.user = user;
			tbBuchJahr.ErrorProviderHost = this;
		}
		#endregion


		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null){
					components.Dispose();	}	}
			base.Dispose(disposing);	}
		#endregion


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BuchPeriodePicker));
			this.tbBuchJahr = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.tbBuchMonat = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.tbPeriodeArt = new WindowsControlLibrary.FenvitoTextBox();
			this.buSuchen = new WindowsControlLibrary.FenvitoButton();
			this.error = new System.Windows.Forms.ErrorProvider(this.components);
			((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
			this.SuspendLayout();
			// 
			// tbBuchJahr
			// 
			this.tbBuchJahr.BackColor = System.Drawing.SystemColors.Window;
			this.tbBuchJahr.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBuchJahr.Location = new System.Drawing.Point(24, 0);
			this.tbBuchJahr.MaxLength = 11;
			this.tbBuchJahr.Name = "tbBuchJahr";
			this.tbBuchJahr.Size = new System.Drawing.Size(40, 21);
			this.tbBuchJahr.TabIndex = 1;
			this.tbBuchJahr.Value = 2003;
			this.tbBuchJahr.TextChanged += new System.EventHandler(this.OnContentChanged);
			// 
			// tbBuchMonat
			// 
			this.tbBuchMonat.BackColor = System.Drawing.SystemColors.Window;
			this.tbBuchMonat.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBuchMonat.Location = new System.Drawing.Point(0, 0);
			this.tbBuchMonat.MaxLength = 11;
			this.tbBuchMonat.Name = "tbBuchMonat";
			this.tbBuchMonat.Size = new System.Drawing.Size(24, 21);
			this.tbBuchMonat.TabIndex = 0;
			this.tbBuchMonat.Value = 12;
			this.tbBuchMonat.TextChanged += new System.EventHandler(this.OnContentChanged);
			// 
			// tbPeriodeArt
			// 
			this.tbPeriodeArt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.tbPeriodeArt.BackColor = System.Drawing.SystemColors.Window;
			this.tbPeriodeArt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbPeriodeArt.Location = new System.Drawing.Point(80, 0);
			this.tbPeriodeArt.Name = "tbPeriodeArt";
			this.tbPeriodeArt.Size = new System.Drawing.Size(192, 21);
			this.tbPeriodeArt.TabIndex = 3;
			// 
			// buSuchen
			// 
			this.buSuchen.CausesValidation = false;
			this.buSuchen.Image = ((System.Drawing.Image)(resources.GetObject("buSuchen.Image")));
			this.buSuchen.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.buSuchen.Location = new System.Drawing.Point(64, 0);
			this.buSuchen.Name = "buSuchen";
			this.buSuchen.Size = new System.Drawing.Size(19, 21);
			this.buSuchen.TabIndex = 2;
			this.buSuchen.TabStop = false;
			this.buSuchen.Click += new System.EventHandler(this.buSuchen_Click);
			// 
			// error
			// 
			this.error.ContainerControl = this;
			// 
			// BuchPeriodePicker
			// 
			this.Controls.Add(this.buSuchen);
			this.Controls.Add(this.tbPeriodeArt);
			this.Controls.Add(this.tbBuchJahr);
			this.Controls.Add(this.tbBuchMonat);
			this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.Name = "BuchPeriodePicker";
			this.Size = new System.Drawing.Size(272, 24);
			((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Events

		#region AuswahlGeändert
		public event System.EventHandler AuswahlGeändert;



		#endregion


		#region ContentChanged
		public event System.EventHandler ContentChanged;
		#endregion

		#endregion


		#region Properties

		#region User
		/// <summary>
		/// Current database user
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public User User
		{
			get
			{
				// Falls back to User.Current whenever no user was passed to the constructor or
				// setter.
				return user ?? User.Current;
			}
			set
			{
				user = value;
			}
		}

		private User user;
		#endregion


		#region Periode
		public BuchungPeriode BuchPeriode
		{
			set
			{
				// Clears any error left by a failed validation before showing the new value.
				error.SetError(this, "");
				buchPeriode = value;

				if (value != null)
				{
					// The first matching branch below picks a prefix, e.g. a locked Aktuell period
					// gives "Akt.Periode Gesperrt"; the final else drops the lock text.
					string zusatz		= (value.Gesperrt) ? "Gesperrt" : "";
					
					if		(value.PeriodeStatus == BPStatus.Folgeperiode)					{	zusatz = "Folgeperiode " + zusatz;
					}else if(value.PeriodeStatus == BPStatus.Aktuell)						{	zusatz = "Akt.Periode " + zusatz;
					}else if(value.Jahresabschluss == Jahresabschluss.Vorläufig)			{	zusatz = "Vorjahr " + zusatz;
					}else if(value.PeriodeStatus == BPStatus.Vorperiode)					{	zusatz = "Vorperiode " + zusatz;
					}else if(value.PeriodeStatus == BPStatus.LtzMonVorjahr)					{	zusatz = "Ltz.Monat Vorjahr " + zusatz; 
					}else{																		zusatz = "Abgeschl.Periode ";}

					tbBuchMonat.Value = value.Monat;
					tbBuchJahr.Value = value.Jahr;
					// The description combines the period number and the status text through the
					// "{0}/{1}" pattern.
					tbPeriodeArt.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0}/{1}",value.PeriodeNr,zusatz);
				}
				else
				{
					// A null period empties all three boxes.
					tbBuchMonat.Text	= "";
					tbBuchJahr.Text	= "";
					tbPeriodeArt.Text	= "";
				}

				// Raised on every assignment, including null and an unchanged period.
				OnAuswahlGeändert();
			}
			get
			{
				return buchPeriode;
			}
		}

		private BuchungPeriode buchPeriode;
		#endregion


		#region Protected
		/// <summary>
		/// Ist dieses Steuerelement geschützt (also unbeschreibbar)?
		/// </summary>
		public bool Protected
		{
			get
			{
				return isProtected;
			}
			set
			{
				isProtected		= value;
				this.tbBuchMonat.Protected	= isProtected;
				this.tbBuchJahr.Protected	= isProtected;
				this.buSuchen.Protected	= isProtected;
				// The description box stays read-only whatever value is given.
				this.tbPeriodeArt.Protected= true;
				this.TabStop		= !isProtected;
			}
		}

		private bool isProtected = false;
		#endregion


		public int PeriodeID
		{
			set
			{
				error.SetError(this, "");

				BuchungPeriode obj = null;

				// An invalid ID yields null, which clears the selection; loading uses User.Current
				// rather than the User property.
				if (DatabaseLibrary.Base.DatensatzToolkit.IsValidID(value))
				{
					obj = new BuchungPeriode(User.Current, value);
				}

				this.BuchPeriode = obj;
			}
			get
			{
				// Returns 0 when no period is selected.
				if(buchPeriode != null)	return buchPeriode.ID;
					else				return 0; 
			}
		}

		private ErrorProvider error = new ErrorProvider();

		#endregion


		#region Event Handlers
		protected void OnContentChanged(object sender, EventArgs e)
		{
			// Only edits in a focused box count as user input, so the Value and Text writes in the
			// BuchPeriode setter do not set modified; ContentChanged still fires for every change.
			if( ((System.Windows.Forms.Control)sender).Focused && !Protected)
			{
				modified = true;
			}

			if (ContentChanged != null)
			{
				ContentChanged(this, new System.EventArgs());
			}
		}

		protected void OnAuswahlGeändert()
		{
			if (AuswahlGeändert != null)
			{
				AuswahlGeändert(this, new System.EventArgs());
			}
		}

		protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
		{
			// Returning before the try means base.OnValidating is not called, so Validating
			// handlers do not run while protected.
			if(isProtected) return;

			try
			{
				if (modified)
				{
					if (tbBuchMonat.Text == "" || tbBuchJahr.Text == "")
					{
						this.BuchPeriode = null;
					}
					else
					{
						// Any exception from this lookup is caught below and turned into a
						// cancelled validation.
						this.BuchPeriode = new BuchungPeriode(Benutzerverwaltung.User.Current, tbBuchMonat.Value, tbBuchJahr.Value);
					}

					error.SetError(this, "");
					// Reset only on success, so rejected input is checked again on the next
					// validation.
					modified = false;
				}
			}
			catch (Exception)
			{
				// Cancelling the Validating event keeps focus in the control until a valid period
				// is entered.
				e.Cancel = true;
				error.SetError(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Geben Sie eine gültige Buchungsperiode ein."));
			}
			finally
			{
				base.OnValidating(e);
			}
		}
		#endregion


		#region IValidatableControl Members

		private bool isValidating			= false;
		private bool modified				= false;

		
		public bool ValidateAndAcceptChanges()
		{
			// Guards against reentry; a nested call reports success without validating again.
			if(isValidating)return true;
			isValidating = true;

			System.ComponentModel.CancelEventArgs e = new CancelEventArgs();
			// Runs the same check as focus-driven validation and reports its result through
			// e.Cancel.
			OnValidating(e);

			isValidating = false;

			return !e.Cancel;
		}
		#endregion


		#region buSuchen_Click
		private void buSuchen_Click(object sender, System.EventArgs e)
		{
			Suchen();
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.Locate)) 
			{
				Suchen();
				// When protected, it returns false without calling the base handler.
				return !Protected;
			}
			else
				return base.ProcessCmdKey(ref msg, keyData);
		}

		private bool Suchen()
		{
			bool tf;
			if(Protected)
			{
				tf = false;
			}
			else
			{
				// The dialog is disposed after closing, and its selection is applied only on OK.
				using (BuchPeriodeSuchDialog s = new BuchPeriodeSuchDialog())
				{
					if (s.ShowDialog() == DialogResult.OK)
					{
						this.BuchPeriode	= s.AusgewähltePeriode;
						tf = true;
					}
					else
						tf			= false;
				}
			}
			// True only when a period was chosen in the dialog.
			return tf;
		}
		#endregion
	}
}
