/*
 * Date entry control made of a text box plus a hidden drop-down button that opens a month calendar
 * in a borderless owned form. Value turns free text into a DateTime by splitting on separator
 * characters and rejoining with dots; writing Value formats with CustomFormat. Validation checks
 * that the text parses and lies within MinDate and MaxDate, reporting through its own error
 * provider; ValidateAndAcceptChanges runs the same check from code. The calendar form is built on
 * the first button press and reused, and is hidden on selection, Escape, leaving the control or
 * moving the host form. F3 to F5 open it, and Return/Down and Shift+Return/Up move focus to the
 * next or previous control.
 */
using DatabaseLibrary;
using WindowsControlLibrary.Misc;
using System;
using System.Drawing;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;

namespace WindowsControlLibrary
{
	public class _FenvitoTimePicker : System.Windows.Forms.UserControl, IFenvitoControl, IProtectableControl, IContentchangeableControl, IValidatableControl
	{
		#region Felder
		private DateTime minDate = new DateTime(1900, 1, 1);
		private DateTime maxDate = new DateTime(9999, 1, 1);

		/// <summary>
		/// The format's length also sets the text box's MaxLength, e.g. 10 characters for the
		/// default.
		/// </summary>
		private string customFormat = "dd.MM.yyyy";
		private DateTimePickerFormat format = DateTimePickerFormat.Short;
		private bool allowEmpty = true;

		private System.ComponentModel.Container components = null;
		#endregion

		#region Constructor
		public _FenvitoTimePicker()
		{
			InitializeComponent();

			// Eingabelänge limitieren
			textBox.MaxLength = customFormat.Length;
		}
		#endregion

		#region Dispose
		protected override void Dispose( bool disposing )
		{
			if( disposing )
				if( components != null )
					components.Dispose();

			base.Dispose( disposing );
		}
		#endregion

		#region Vom Benutzer Eingegebenes Erhalten / Setzen
		public event EventHandler ContentChanged;

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public DateTime Value
		{
			get
			{
				// Any listed separator is accepted, e.g. "3-4-2024" becomes "3.4.2024" before
				// parsing; parts beyond the third are dropped, and text with fewer than two parts,
				// including empty text, throws FormatException.
				string[] strs = textBox.Text.Split(new char[]{'/', '\\', '.', ':', '#', '-', '*', ',', ';'});
				if(strs.Length < 2)
				{
					throw new FormatException();
				}
				string datum = strs[0] + "." + strs[1];
				if(strs.Length > 2)
				{
					datum += "." + strs[2];
				}
				// Parsing follows the current culture's rules, so "3.4" without a year is
				// completed by DateTime.Parse.
				return DateTime.Parse(datum);
			}
			set
			{
				textBox.Text = value.ToString(customFormat, DateTimeFormatInfo.CurrentInfo);
			}
		}

		[System.ComponentModel.DefaultValue(null)]
		public FenvitoDate FenvitoValue
		{
			get
			{
				try
				{
					// Empty text and any text that fails to parse both yield null rather than an
					// exception.
					if (textBox.Text == "")
					{
						return null;
					}
					return new FenvitoDate(this.Value);
				}
				catch (Exception)
				{
					return null;
				}
			}
			set
			{
				if (value == null)
				{
					textBox.Text = Sprachtools.Translate("");
				}
				else
				{
					textBox.Text = value.Date.ToString(customFormat, DateTimeFormatInfo.CurrentInfo);
				}
			}
		}

		[System.ComponentModel.DefaultValue(true)]
		public bool AllowEmpty
		{
			get
			{
				return allowEmpty;
			}
			set
			{
				allowEmpty = value;
			}
		}

		[System.ComponentModel.DefaultValue("dd.MM.yyyy")]
		public string CustomFormat
		{
			get
			{
				return customFormat;
			}
			set
			{
				// MaxLength is updated before the field, so a null format throws at Length and
				// leaves the old format in place.
				textBox.MaxLength = value.Length;
				customFormat = value;
			}
		}

		[System.ComponentModel.DefaultValue(DateTimePickerFormat.Short)]
		public DateTimePickerFormat Format
		{
			get
			{
				return format;
			}
			set
			{
				format = value;
			}
		}

		public DateTime MinDate
		{
			get
			{
				return minDate;
			}
			set
			{
				minDate = value;
			}
		}

		public DateTime MaxDate
		{
			get
			{
				return maxDate;
			}
			set
			{
				maxDate = value;
			}
		}
		#endregion

		#region Designer generierter Code
		private System.Windows.Forms.Button buChoose;
		private WindowsControlLibrary.FenvitoTextBox textBox;

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(_FenvitoTimePicker));
			this.buChoose = new System.Windows.Forms.Button();
			this.textBox = new WindowsControlLibrary.FenvitoTextBox();
			this.errorProvider = new System.Windows.Forms.ErrorProvider();
			this.SuspendLayout();
			// 
			// buChoose
			// 
			this.buChoose.Image = ((System.Drawing.Image)(resources.GetObject("buChoose.Image")));
			this.buChoose.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.buChoose.Location = new System.Drawing.Point(69, 0);
			this.buChoose.Name = "buChoose";
			this.buChoose.Size = new System.Drawing.Size(17, 20);
			this.buChoose.TabIndex = 1;
			this.buChoose.TabStop = false;
			this.buChoose.Visible = false;
			this.buChoose.Click += new System.EventHandler(this.buChoose_Click);
			// 
			// textBox
			// 
			this.textBox.BackColor = System.Drawing.SystemColors.Window;
			this.textBox.Dock = System.Windows.Forms.DockStyle.Left;
			this.textBox.ForeColor = System.Drawing.SystemColors.ControlText;
			this.textBox.Location = new System.Drawing.Point(0, 0);
			this.textBox.Name = "textBox";
			this.textBox.Protected = false;
			this.textBox.Size = new System.Drawing.Size(69, 21);
			this.textBox.TabForwardHandling = true;
			this.textBox.TabIndex = 2;
			this.textBox.Text = "";
			this.textBox.TextChanged += new System.EventHandler(this.textBox_TextChanged);
			// 
			// errorProvider
			// 
			this.errorProvider.ContainerControl = this;
			this.errorProvider.DataMember = "";
			// 
			// FenvitoTimePicker
			// 
			this.Controls.Add(this.textBox);
			this.Controls.Add(this.buChoose);
			this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.Name = "FenvitoTimePicker";
			this.Size = new System.Drawing.Size(86, 20);
			this.ResumeLayout(false);
		}
		#endregion

		#region MonthCalendar
		private void ShowCalendar()
		{
			try
			{
				// If the text does not parse, the exception is only written to the console and the
				// calendar keeps its previous selection.
				monthCalendar.SelectionStart = this.Value;
			}
			catch(Exception exc)
			{
				System.Console.WriteLine(exc);
			}
			form.Show();
			// Size and position are set after Show; the popup sits directly below the control in
			// screen coordinates.
			form.Size = monthCalendar.Size;
			form.Location = this.PointToScreen(new Point(0, this.Height));
			form.Focus();
		}

		private void buChoose_Click(object sender, System.EventArgs e)
		{
			// Toggles an existing popup; the final branch builds the calendar and form only on
			// first use.
			if (form != null && form.Visible)
			{
				form.Hide();
			}
			else if (form != null && !form.Visible)
			{
				ShowCalendar();
			}
			else
			{
				// MonthCalendar instanzieren
				monthCalendar = new FenvitoMonthCalendar();

				try 
				{
					// A bound the calendar rejects with ArgumentException is skipped, leaving the
					// calendar's own limit.
					monthCalendar.MinDate = MinDate;
				}
				catch(ArgumentException) {}

				try 
				{
					monthCalendar.MaxDate = MaxDate;
				}
				catch(ArgumentException) {}

				buChoose.Enter += new EventHandler(buChoose_Enter);
				buChoose.GotFocus += new EventHandler(buChoose_GotFocus);


				// Form instanzieren
				form = new Form();
				form.FormBorderStyle = FormBorderStyle.None;
				form.Controls.Add(monthCalendar);
				form.ShowInTaskbar = false;

				monthCalendar.KeyDown += new System.Windows.Forms.KeyEventHandler(FormKeyPressed);

				// Koppelung ins Hauptform
				this.FindForm().AddOwnedForm(form);


				// One-day selection makes SelectionStart the picked date.
				monthCalendar.MaxSelectionCount = 1;
				monthCalendar.DateSelected += new System.Windows.Forms.DateRangeEventHandler(monthCalendar_DateSelected);
				form.LostFocus += new EventHandler(monthCalendar_LostFocus);
				// FindForm must return the host form here, so the control has to sit on a form
				// before the first click; moving that form hides the popup because its screen
				// position is fixed at show time.
				this.FindForm().Move += new EventHandler(Parent_Moving);

			
				ShowCalendar();
			}
		}

		private void FormKeyPressed(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyData == Keys.Return)
			{
				// The handler ignores its arguments, so Return simply accepts the calendar's
				// current selection.
				monthCalendar_DateSelected(null, null);
			}
			else if(e.KeyData == Keys.Escape)
			{
				form.Hide();
			}
		}

		private void monthCalendar_DateSelected(object sender, System.Windows.Forms.DateRangeEventArgs e)
		{
			form.Hide();
			// Writing through Value reformats the text in CustomFormat and raises ContentChanged
			// via TextChanged.
			this.Value = monthCalendar.SelectionStart;
		}

		private void monthCalendar_LostFocus(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Empty text passes only when AllowEmpty is set; protected controls are never validated.
		/// The error shown earlier is cleared first.
		/// </summary>
		protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
		{
			base.OnValidating (e);
			this.errorProvider.SetError(this, "");
			if (!isProtected)
			{
				// Empty text with AllowEmpty off reaches Value and fails with FormatException,
				// showing the invalid-date message.
				if( !AllowEmpty || textBox.Text.Length != 0)
				{
					// The round trip on Value both tests parsing and rewrites the text in
					// CustomFormat, e.g. "3-4-2024" becomes "03.04.2024" under the default format.
					try
					{
						// Überprüft auf Wandelbarkeit in Date
						this.Value = this.Value;

						if (this.Value < this.MinDate || this.Value > this.MaxDate)
						{
							throw new System.ArgumentOutOfRangeException(null, Sprachtools.Translate("Das Datum muss zwischen {0} und {1} liegen." , MinDate.ToShortDateString(), MaxDate.ToShortDateString()));
						}
						else
						{
							this.errorProvider.SetError(this, Sprachtools.Translate(""));
						}
					}
					catch (System.FormatException)
					{
						e.Cancel = true;
						this.errorProvider.SetError(this, "Das angegebene Datum ist ungültig");
					}
					catch (System.ArgumentOutOfRangeException exc)
					{
						e.Cancel = true;
						this.errorProvider.SetError(this, exc.Message);
					}
					catch (System.ArgumentException)
					{
						e.Cancel = true;
						this.errorProvider.SetError(this, "Das angegebene Datum ist ungültig");
					}
				}
			}
		}

		private void buChoose_Enter(object sender, System.EventArgs e)
		{
		}

		private void buChoose_GotFocus(object sender, System.EventArgs e)
		{
		}

		protected override void OnLeave(EventArgs e)
		{
			base.OnLeave (e);
			if (form != null)
			{
				form.Hide();
			}
		}

		private void Parent_Moving(object sender, EventArgs e)
		{
			if(form != null)
			{
				form.Hide();
			}
		}

		/// <summary>
		/// Escape is consumed only while the popup is visible; F3 to F5 are always consumed, even
		/// when the control is protected and nothing opens.
		/// </summary>
		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData)
		{
			if (keyData == Keys.Escape)
			{
				if (form != null && form.Visible == true)
				{
					form.Hide();
					return true;
				}
			}
			else if (keyData == Keys.F3 || keyData == Keys.F4 || keyData == Keys.F5)
			{
				if (!isProtected)
					buChoose_Click(null, null);
				return true;
			}
			else if (keyData == Keys.Return || keyData == Keys.Down)
			{
				// Return and Down never reach the text box; they move focus through Toolkit
				// instead.
				Toolkit.Next(this);
				return true;
			}
			else if (keyData == (Keys.Return | Keys.Shift) || keyData == Keys.Up)
			{
				Toolkit.Prev(this);
				return true;
			}
			return base.ProcessCmdKey (ref msg, keyData);
		}
    
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus (e);
			// Focus on the container is forwarded to the inner text box so typing starts at once.
			textBox.Focus();
		}

		#endregion

		
		#region schützbar Implementierung
		private bool isProtected;
		public bool Protected
		{
			get
			{
				return isProtected;
			}
			set
			{
				isProtected = value;
				buChoose.Enabled = ! value;
				textBox.Protected = value;
				// Inner controls are never tab stops; the control itself is one only while
				// unprotected.
				buChoose.TabStop = false;
				textBox.TabStop = false;
				if(isProtected == true)
				{
					this.TabStop = false;
				}
				else 
				{
					this.TabStop = true;
				}
					
			}
		}
		#endregion

		private ErrorProvider errorProvider;

		private FenvitoMonthCalendar monthCalendar;
		private System.Windows.Forms.Form form;

		private void textBox_TextChanged(object sender, System.EventArgs e)
		{
			// Both typing and programmatic text changes raise ContentChanged.
			if(ContentChanged != null)
			{
				ContentChanged(this, e);
			}
		}

		/// <summary>
		/// Bestätigt die eingegebenen Änderungen
		/// </summary>
		/// <returns></returns>
		public bool ValidateAndAcceptChanges()
		{
			CancelEventArgs ev = new CancelEventArgs();
			
			// Runs the same checks as focus validation, including the Validating event raised by
			// the base method, and updates the error provider as a side effect; true means nothing
			// cancelled.
			this.OnValidating(ev);
			 
			return !ev.Cancel;
			 
		}
	}
}
