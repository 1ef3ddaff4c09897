using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace WindowsControlLibrary.BaseControls
{
	/// <summary>
	/// The date field of the program's masks. It can be empty (no date: ZephirValue null) and, with
	/// Uhrzeitmöglich, also holds a time of day (Uhrzeit). Read-only while Protected; user changes are
	/// reported through ContentChanged. ZephirValue (the date as ZephirDate) is in ZephirDatePicker.ZephirValue.cs.
	/// </summary>
	public partial class ZephirDatePicker : DateTimePicker, IProtectableControl, IContentchangeableControl, IValidatableControl, IEmptyableControl, IZephirControl
	{
		private const string LeerFormat = " ";

		private bool isProtected = false;
		private bool protectedSperre = false;
		private bool uhrzeitMöglich = false;
		private bool allowEmpty = true;
		// a new field shows no date until one is set or typed (the callers read ZephirValue null as "not set")
		private bool leer = true;
		private DateTime hiddenDate = DateTime.MinValue;
		private bool setzeIntern = false;
		// the digits and separators typed since the field was entered or another key was pressed
		private string getippt = "";

		public event EventHandler ContentChanged;

		/// <summary>
		/// Raised whenever the date of the field changed (also when it was emptied or set by the program).
		/// </summary>
		public event EventHandler AuswahlGeändert;

		private string protectedHelperMessage = null;
		private bool leftAllign = false;
		private bool topAllign = false;
		private ToolTip helperTip;

		public ZephirDatePicker()
		{
			this.Format = DateTimePickerFormat.Custom;
			this.UpdateFormat();
			MonthCalendar kalender = KalenderFeld != null ? KalenderFeld.GetValue(this) as MonthCalendar : null;
			if (kalender != null)
				kalender.DateSelected += this.Kalender_DateSelected;
		}

		/// <summary>Mono's drop-down calendar of the field (DateTimePicker.month_calendar, private; null on .NET).</summary>
		private static readonly System.Reflection.FieldInfo KalenderFeld = typeof(DateTimePicker).GetField("month_calendar",
			System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

		/// <summary>
		/// A date picked in the calendar is a change of the record, as a typed one is: Mono's field is not focused while its
		/// calendar is open (OnValueChanged does not report it). It fills an empty field, also the date it hides (today, or
		/// the date it showed before it was emptied): Mono raises ValueChanged only for another date.
		/// </summary>
		private void Kalender_DateSelected(object sender, DateRangeEventArgs e)
		{
			if (this.Protected)
				return;
			if (this.leer)
			{
				this.leer = false;
				this.UpdateFormat();
				this.OnAuswahlGeändert(EventArgs.Empty);
			}
			this.OnContentChanged(EventArgs.Empty);
		}

		/// <summary>
		/// The latest date that can be chosen; a later value (the masks' designer code sets 1 January 9999) stands for the
		/// latest date the control supports.
		/// </summary>
		public new DateTime MaxDate
		{
			get { return base.MaxDate; }
			set { base.MaxDate = value > DateTimePicker.MaximumDateTime ? DateTimePicker.MaximumDateTime : value; }
		}

		/// <summary>
		/// The earliest date that can be chosen; an earlier value (the set-up masks' designer code sets 1 December of
		/// year 1) stands for the earliest date the control supports.
		/// </summary>
		public new DateTime MinDate
		{
			get { return base.MinDate; }
			set { base.MinDate = value < DateTimePicker.MinimumDateTime ? DateTimePicker.MinimumDateTime : value; }
		}

		/// <summary>
		/// The date shown; DateTime.MinValue (no date) empties the field and is the value of an empty field.
		/// </summary>
		public new DateTime Value
		{
			get { return this.leer ? DateTime.MinValue : this.uhrzeitMöglich ? base.Value : base.Value.Date; }
			set
			{
				if (value == DateTime.MinValue)
				{
					this.Empty();
					return;
				}
				this.leer = false;
				base.Value = value;
				this.UpdateFormat();
			}
		}

		[DefaultValue(false)]
		public bool Protected
		{
			get { return this.isProtected || this.protectedSperre; }
			set
			{
				this.isProtected = value;
				this.UpdateProtection();
			}
		}

		[DefaultValue(false)]
		public bool ProtectedSperre
		{
			get { return this.protectedSperre; }
			set
			{
				this.protectedSperre = value;
				this.UpdateProtection();
			}
		}

		/// <summary>
		/// Text shown when the user tries to change the field while it is protected.
		/// </summary>
		[DefaultValue(null)]
		public string ProtectedHelperMessage
		{
			get { return this.protectedHelperMessage; }
			set { this.protectedHelperMessage = value; }
		}

		/// <summary>
		/// Layout flags of the date fields (kept for the masks that set them; the field itself has no
		/// separate button to place).
		/// </summary>
		[DefaultValue(false)]
		public bool LeftAllign
		{
			get { return this.leftAllign; }
			set { this.leftAllign = value; }
		}

		[DefaultValue(false)]
		public bool TopAllign
		{
			get { return this.topAllign; }
			set { this.topAllign = value; }
		}

		/// <summary>
		/// When set, the field also shows and takes a time of day.
		/// </summary>
		[DefaultValue(false)]
		public bool Uhrzeitmöglich
		{
			get { return this.uhrzeitMöglich; }
			set
			{
				this.uhrzeitMöglich = value;
				this.UpdateFormat();
			}
		}

		/// <summary>
		/// The time of day of the value (00:00 when the field takes no time).
		/// </summary>
		public TimeSpan Uhrzeit
		{
			get { return this.uhrzeitMöglich ? this.Value.TimeOfDay : TimeSpan.Zero; }
			set
			{
				if (!this.uhrzeitMöglich)
					return;
				this.SetzeWert(this.Value.Date + value);
			}
		}

		/// <summary>
		/// Whether the field may be left without a date.
		/// </summary>
		[DefaultValue(true)]
		public bool AllowEmpty
		{
			get { return this.allowEmpty; }
			set { this.allowEmpty = value; }
		}

		/// <summary>
		/// True while the field shows no date.
		/// </summary>
		[Browsable(false)]
		public bool IsEmpty
		{
			get { return this.leer; }
		}

		/// <summary>
		/// A date kept with the field that is not shown (e.g. the other end of a period).
		/// </summary>
		[Browsable(false)]
		public DateTime HiddenDate
		{
			get { return this.hiddenDate; }
			set { this.hiddenDate = value; }
		}

		/// <summary>
		/// The date shown, or null when the field is empty.
		/// </summary>
		[Browsable(false)]
		public DateTime? DateValue
		{
			get
			{
				if (this.leer)
					return null;
				return this.uhrzeitMöglich ? this.Value : this.Value.Date;
			}
			set
			{
				if (value.HasValue)
					this.SetzeWert(value.Value);
				else
					this.Empty();
			}
		}

		/// <summary>
		/// The date as the start of a period: its day at 00:00 (DateTime.MinValue when the field is empty).
		/// Setting it shows that day.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DateTime DateVon
		{
			get { return this.leer ? DateTime.MinValue : this.Value.Date; }
			set { this.SetzeWert(value.Date); }
		}

		/// <summary>
		/// The date as the end of a period: the last moment of its day (DateTime.MaxValue when the field is
		/// empty). Setting it shows that day.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DateTime DateBis
		{
			get { return this.leer ? DateTime.MaxValue : this.Value.Date.AddDays(1).AddTicks(-1); }
			set { this.SetzeWert(value.Date); }
		}

		/// <summary>
		/// Clears the field (shows no date).
		/// </summary>
		public void Empty()
		{
			bool warLeer = this.leer;
			this.leer = true;
			this.UpdateFormat();
			if (!warLeer)
				this.OnAuswahlGeändert(EventArgs.Empty);
		}

		protected virtual void OnAuswahlGeändert(EventArgs e)
		{
			if (this.AuswahlGeändert != null)
				this.AuswahlGeändert(this, e);
		}

		/// <summary>
		/// Checks the input as leaving the field would: an empty field is refused unless AllowEmpty. Validated,
		/// the masks' reaction to the user leaving the field (e.g. loading defaults), is not raised.
		/// </summary>
		public bool ValidateAndAcceptChanges()
		{
			CancelEventArgs e = new CancelEventArgs();
			this.OnValidating(e);
			return !e.Cancel;
		}

		private void SetzeWert(DateTime Wert)
		{
			if (Wert < this.MinDate)
				Wert = this.MinDate;
			if (Wert > this.MaxDate)
				Wert = this.MaxDate;
			this.setzeIntern = true;
			try
			{
				this.leer = false;
				this.Value = this.uhrzeitMöglich ? Wert : Wert.Date;
				this.UpdateFormat();
			}
			finally
			{
				this.setzeIntern = false;
			}
		}

		private void UpdateFormat()
		{
			this.Format = DateTimePickerFormat.Custom;
			if (this.leer)
				this.CustomFormat = LeerFormat;
			else
				this.CustomFormat = this.uhrzeitMöglich ? "dd.MM.yyyy HH:mm" : "dd.MM.yyyy";
			// Mono redraws the field on a new value, not on a new format
			this.Invalidate();
		}

		private void UpdateProtection()
		{
			// a DateTimePicker has no read-only mode: a protected field takes no focus and ignores input
			this.TabStop = !this.Protected;
		}

		protected void OnContentChanged()
		{
			this.OnContentChanged(EventArgs.Empty);
		}

		protected virtual void OnContentChanged(EventArgs e)
		{
			if (this.ContentChanged != null)
				this.ContentChanged(this, e);
		}

		protected override void OnValueChanged(EventArgs eventargs)
		{
			bool warLeer = this.leer;
			if (!this.setzeIntern && this.leer)
			{
				this.leer = false;
				this.UpdateFormat();
			}
			base.OnValueChanged(eventargs);
			this.OnAuswahlGeändert(EventArgs.Empty);
			if (!this.setzeIntern && (this.Focused || warLeer))
				this.OnContentChanged(EventArgs.Empty);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			// Mono focuses a clicked control only when its form's ActiveControl changes: the field that still is the
			// ActiveControl after a box (the box took the focus) got no focus, and the digits typed next went elsewhere
			if (!this.Focused)
				this.Focus();
			this.getippt = "";
			if (this.Protected && !string.IsNullOrEmpty(this.protectedHelperMessage))
			{
				if (this.helperTip == null)
					this.helperTip = new ToolTip();
				this.helperTip.Show(this.protectedHelperMessage, this, 0, this.Height, 4000);
			}
			base.OnMouseDown(e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.helperTip != null)
			{
				this.helperTip.Dispose();
				this.helperTip = null;
			}
			base.Dispose(disposing);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (this.Protected)
			{
				if (e.KeyCode != Keys.Tab)
				{
					e.Handled = true;
					e.SuppressKeyPress = true;
				}
				return;
			}
			bool ziffer = e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9 || e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9;
			bool trenner = e.KeyCode == Keys.OemPeriod || e.KeyCode == Keys.Decimal;
			if (trenner)
				this.getippt += ".";
			else if (!ziffer)
				this.getippt = "";
			if ((e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back) && this.allowEmpty)
			{
				e.Handled = true;
				e.SuppressKeyPress = true;
				if (!this.leer)
				{
					this.Empty();
					this.OnContentChanged(EventArgs.Empty);
				}
				return;
			}
			if (this.leer && ziffer)
			{
				// an empty field has no date parts to type into: it starts from today, its first part selected
				this.SetzeWert(DateTime.Today);
				this.OnContentChanged(EventArgs.Empty);
				base.OnKeyDown(new KeyEventArgs(Keys.Right));
			}
			if (trenner)
			{
				// a separator typed moves to the next part of the date, as on .NET: Mono's picker stays in the part and typed
				// "14.12.2026" into the day alone
				e.Handled = true;
				e.SuppressKeyPress = true;
				base.OnKeyDown(new KeyEventArgs(Keys.Right));
				return;
			}
			base.OnKeyDown(e);
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (e.KeyChar == ':')
			{
				// the time separator moves to the next part as the date separator does (a ':' that is no Shift+'.' on the keyboard)
				e.Handled = true;
				base.OnKeyDown(new KeyEventArgs(Keys.Right));
				return;
			}
			base.OnKeyPress(e);
			if (!char.IsDigit(e.KeyChar))
				return;
			// a date typed in full is taken as a whole, as on .NET: Mono's picker checks each part against the date shown, so
			// "31.10.2027" typed over 30.09.2027 lost its day 31 before the month was typed (30.10.2027)
			this.getippt += e.KeyChar;
			DateTime datum;
			if (DateTime.TryParseExact(this.getippt, "d.M.yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out datum) && datum != this.Value.Date)
			{
				this.SetzeWert(datum + this.Uhrzeit);
				this.OnContentChanged(EventArgs.Empty);
			}
		}

		protected override void OnEnter(EventArgs e)
		{
			this.getippt = "";
			base.OnEnter(e);
		}

		protected override void OnDropDown(EventArgs eventargs)
		{
			base.OnDropDown(eventargs);
			if (this.Protected)
				SendKeys.Send("{ESC}");
		}

		protected override void OnValidating(CancelEventArgs e)
		{
			if (this.leer && !this.allowEmpty && !this.Protected)
				e.Cancel = true;
			base.OnValidating(e);
		}
	}
}
