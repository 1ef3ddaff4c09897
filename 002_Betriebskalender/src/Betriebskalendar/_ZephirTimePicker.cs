/*
 * Date-entry control made of a text box plus a button that opens a month calendar in a borderless
 * popup form owned by the containing form. Value and ZephirValue parse the text on demand and
 * write dates back in CustomFormat. OnValidating checks the text against MinDate and MaxDate and
 * reports through the ErrorProvider. The popup is built on first use and hidden on Escape, on date
 * selection, on leaving the control or when the parent form moves. The button starts invisible,
 * but F3–F5 open the popup through the same click handler.
 */
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.BaseControls;
using System;
using System.Drawing;
using WindowsControlLibrary;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;

namespace Betriebskalender.Betriebskalendar
{
	public class _ZephirTimePicker : UserControl, IZephirControl, IProtectableControl, IContentchangeableControl, IValidatableControl
	{
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// These bounds drive validation and are passed to the calendar when it is first built.
		/// </summary>
		DateTime minDate = new DateTime(1900,1,1);
		DateTime maxDate = new DateTime(9999,1,1);
		
		private WindowsControlLibrary.BaseControls.ZephirTextBox textBox;
		private ErrorProvider errorProvider;
		private string customFormat = "dd.MM.yyyy";
		private System.Windows.Forms.Button buChoose;
		private System.Windows.Forms.DateTimePickerFormat format = DateTimePickerFormat.Short;
		private bool allowEmpty = true;
		
		public _ZephirTimePicker()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// For dd.MM.yyyy the limit is 10 characters; the CustomFormat setter keeps this in
			// step.
			textBox.MaxLength = customFormat.Length;
			
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(_ZephirTimePicker));
			this.buChoose = new System.Windows.Forms.Button();
			this.textBox = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// buChoose
			// 
			this.buChoose.Image = ((System.Drawing.Image)(resources.GetObject("buChoose.Image")));
			this.buChoose.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.buChoose.Location = new System.Drawing.Point(69, 0);
			this.buChoose.Name = "buChoose";
			this.buChoose.Size = new System.Drawing.Size(19, 20);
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
			this.textBox.Size = new System.Drawing.Size(69, 21);
			this.textBox.TabIndex = 2;
			this.textBox.TextChanged += new System.EventHandler(this.textBox_TextChanged);
			// 
			// errorProvider
			// 
			this.errorProvider.ContainerControl = this;
			this.errorProvider.DataMember = "";
			// 
			// _ZephirTimePicker
			// 
			this.Controls.Add(this.textBox);
			this.Controls.Add(this.buChoose);
			this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.Name = "_ZephirTimePicker";
			this.Size = new System.Drawing.Size(88, 20);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Raised from textBox_TextChanged on every text change, including changes made through the
		/// Value and ZephirValue setters.
		/// </summary>
		public event EventHandler ContentChanged = null;

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DateTime Value
		{
			get
			{
				// Any of these separators splits the text, and the first two or three tokens are
				// rejoined with dots before DateTime.Parse under the current culture; for example,
				// 3/4/2024 becomes 3.4.2024. Tokens beyond the third are ignored. Fewer than two
				// tokens, as with empty text, throw FormatException.
				string[] tokens = textBox.Text.Split(new char[]{'/', '\\','.',':','#','-','*',',',';'});
				if(tokens.Length < 2)
				{
					throw new FormatException();
				}
				string datestring = tokens[0] + "." + tokens[1];
				if(tokens.Length > 2)
				{
					datestring += "." + tokens[2];
				}
				return DateTime.Parse(datestring);
			}
			set
			{
				
				textBox.Text = value.ToString(customFormat, System.Globalization.DateTimeFormatInfo.CurrentInfo);
			}
		}


		[DefaultValue(null)]
		public ZephirDate ZephirValue
		{
			get
			{
				try
				{
					// Both empty and unparsable text yield null here instead of an exception.
					if(textBox.Text == "")
					{
						return null;
					}
					return new ZephirDate(Value);
				}
				catch
				{
					return null;
				}
			}
			set
			{
				if(value == null)
				{
					textBox.Text = "".Translate();
				}
				else
				{
					textBox.Text = value.Date.ToString(customFormat, System.Globalization.DateTimeFormatInfo.CurrentInfo);
				}
			}
		}
		
		[DefaultValue(true)]
		public bool AllowEmpty
		{
			get{return this.allowEmpty;}
			set{this.allowEmpty = value;}
		}

		[DefaultValue("dd.MM.yyyy")]
		public string CustomFormat
		{
			get
			{
				return this.customFormat;
			}
			set
			{
				// The text box accepts as many characters as the pattern string has.
				this.textBox.MaxLength = value.Length;
				this.customFormat = value;
			}
		}

		[DefaultValue(DateTimePickerFormat.Short)]
		public DateTimePickerFormat Format
		{
			get
			{
				return format;
			}
			set
			{
				this.format = value;
			}
		}

		private void ShowCalendar()
		{
			try
			{
				// If the text doesn't parse, the calendar keeps its previous selection and the
				// exception is only written to the console.
				this.monthCalendar.SelectionStart = this.Value;
			}
			catch(Exception ex) 
			{
				Console.WriteLine(ex);
			}
			
			form.Show();
			form.Size = monthCalendar.Size;
			// Places the popup directly below the control, in screen coordinates.
			form.Location = PointToScreen(new Point(0,Height));
			form.Focus();
		}

		public DateTime MinDate
		{
			get
			{
				return this.minDate;
			}
			set
			{
				this.minDate = value;
			}
		}
		
		public DateTime MaxDate
		{
			get
			{
				return this.maxDate;
			}
			set
			{
				this.maxDate = value;
			}
		}

		ZephirMonthCalendar monthCalendar;
		Form form;

		private void buChoose_Click(object sender, System.EventArgs e)
		{
			// The handler has three cases: a visible popup is hidden, a built but hidden one is
			// shown again, and on the first call the calendar and form are built.
			if(form != null && form.Visible)
			{
				form.Hide();
			}
			else if(form != null && !form.Visible)
			{
				ShowCalendar();
			}
			else
			{
				monthCalendar = new ZephirMonthCalendar();
				// A bound that the calendar rejects with ArgumentException is skipped, so the
				// calendar keeps its own limit.
				try
				{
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

				form = new Form();
				form.FormBorderStyle = FormBorderStyle.None;
				form.Controls.Add(monthCalendar);
				form.ShowInTaskbar = false;
				
				monthCalendar.KeyDown += new KeyEventHandler(FormKeyPressed);



				// FindForm must return a form here, so the control has to sit on a form before the
				// popup is first opened.
				this.FindForm().AddOwnedForm(form);
				
				
				monthCalendar.MaxSelectionCount = 1;
				monthCalendar.DateSelected +=new DateRangeEventHandler(monthCalendar_DateSelected);
				form.LostFocus+=new EventHandler(monthCalendar_LostFocus);
				
				
				
				this.FindForm().Move += new EventHandler(Parent_Moving);

				ShowCalendar();
			}

		}

		private void FormKeyPressed(object sender, KeyEventArgs e)
		{
			if(e.KeyData == Keys.Return)
			{
				// Return accepts the current calendar selection, just like picking a date.
				monthCalendar_DateSelected(null, null);
			}
			else if(e.KeyData == Keys.Escape)
			{
				form.Hide();
			}
		}

		private void monthCalendar_DateSelected(object sender, DateRangeEventArgs e)
		{
			form.Hide();
			// Goes through the Value setter, so the text is reformatted and ContentChanged fires.
			Value = monthCalendar.SelectionStart;
		}

		private void monthCalendar_LostFocus(object sender, EventArgs e)
		{
		}

		protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
		{
			base.OnValidating(e);
			// Skipped while protected, and for empty text when AllowEmpty is set; the error shown
			// earlier is cleared first.
			this.errorProvider.SetError(this, "");
			if(!isProtected && (!AllowEmpty || textBox.Text.Length != 0))
			{
				try
				{
				
					// Parsing and formatting the text again normalises it to CustomFormat; for
					// example, 3-4-2024 becomes 03.04.2024. Unparsable text throws FormatException
					// at this step.
					Value = Value;
					if(Value < MinDate || Value > MaxDate)
					{
						throw new ArgumentOutOfRangeException(null, "Das Datum muss zwischen {0} und {1} liegen.".Translate(MinDate.ToShortDateString(),MaxDate.ToShortDateString()));
					}
					this.errorProvider.SetError(this, "".Translate());
				 
				}
				catch(FormatException ) 
				{
					
					e.Cancel = true;
					this.errorProvider.SetError(this, "Das angegebene Datum ist ungültig");
				}
				catch(ArgumentOutOfRangeException aore) 
				{
					
					// This catch must stay ahead of the ArgumentException catch, which is its base
					// class; the reverse order does not compile.
					e.Cancel = true;
					this.errorProvider.SetError(this, aore.Message);
				}
				catch(ArgumentException ) 
				{
					
					e.Cancel = true;
					this.errorProvider.SetError(this, "Das angegebene Datum ist ungültig");
				}
			}
		}
		
		
		private void buChoose_Enter(object sender, EventArgs e)
		{

		}

		private void buChoose_GotFocus(object sender, EventArgs e)
		{

		}

		protected override void OnLeave(EventArgs e)
		{
			base.OnLeave (e);
			// The popup is hidden whenever focus leaves the control.
			if(form != null)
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

		protected override bool ProcessCmdKey (ref Message msg, Keys keyData)
		{
		
			// Escape is consumed only while the popup is visible; otherwise it passes to the base
			// handler.
			if(keyData == Keys.Escape)
			{
				if(form != null && form.Visible)
				{
					form.Hide();
					return true;
				}
			}
			else if(keyData == Keys.F3 || keyData ==  Keys.F4 || keyData == Keys.F5)
			{
				// F3–F5 are consumed even while protected, so they never reach the base handler.
				if(!isProtected)
					this.buChoose_Click(null,null);
				return true;
			}
			else if(keyData == Keys.Return || keyData == Keys.Down)
			{
				// Return and Down are always consumed and passed with this control to
				// Toolkit.Next; Shift+Return and Up go to Toolkit.Prev below.
				Toolkit.Next(this);
				return true;
			}
			else if(keyData == (Keys.Shift | Keys.Return) || keyData == Keys.Up)
			{	
				Toolkit.Prev(this);
				return true;
			}
			return base.ProcessCmdKey (ref msg, keyData);
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus (e);
			// Focus given to the composite control is handed straight on to the text box.
			textBox.Focus ();
		}

		private void textBox_TextChanged(object sender, System.EventArgs e)
		{
			if(ContentChanged != null)
			{
				ContentChanged(this, e);
			}
		}
		#region IProtectableControl Member

		private bool isProtected = false;

		public bool Protected
		{
			get
			{
				return isProtected;
			}
			set
			{
				isProtected = value;
				this.buChoose.Enabled = !value;
				this.textBox.Protected = value;

				// The children never take tab stops; only the control itself does, and only while
				// unprotected.
				buChoose.TabStop = false;
				textBox.TabStop = false;
				
				if(isProtected) {TabStop = false;}
				else
				{
					TabStop = true;}
			}
		}
		#endregion

		#region IValidatableControl Member

		public bool ValidateAndAcceptChanges()
		{
			// Runs the same checks as focus-driven validation. Returns true when no error
			// cancelled the event.
			CancelEventArgs cancleventargs = new CancelEventArgs() ;

			this.OnValidating(cancleventargs) ;
			return !cancleventargs.Cancel ;
		}

		#endregion
}
}
